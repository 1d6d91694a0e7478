/*
 * While enable is set, draws four corner points as a closed outline of editor gizmos: rightdown to
 * rightup to leftup to leftdown and back.
 */
using UnityEngine;

public class DrawScreenLine : MonoBehaviour
{
	public  bool enable;
	
	public Vector3 rightdown;
	
	public Vector3 rightup;
	
	public Vector3 leftdown;
	
	public Vector3 leftup;
	
	void OnDrawGizmos()
	{
		
		if (enable)
		{
			Gizmos.DrawLine(rightdown, rightup);      //绘制线      
			Gizmos.DrawLine(rightdown, leftdown);      //绘制线      
			Gizmos.DrawLine(rightup, leftup);      //绘制线      
			Gizmos.DrawLine(leftdown, leftup);      //绘制线      
		}
	}
}
