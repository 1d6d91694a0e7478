/*
 * Gives a camera object that requires an Animation a public Comleted method that revives the
 * player through its PlayerControl.
 */
using UnityEngine;

/// <summary>
/// 出场动画完毕
/// </summary>
[RequireComponent(typeof(Animation))]
public class CameraAnimationCompleted : MonoBehaviour 
{
	void Start () 
	{

	}
	
	public void Comleted()
	{
		SystemControl.instance.Player.GetComponent<PlayerControl>().Revived();
	}

	void OnPreRender() 
	{

	}
	
	void OnPostRender()
	{

	}
}
