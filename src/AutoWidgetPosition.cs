/*
 * Once, 0.1 s after Start, centres the object vertically between Top and Bottom and scales it
 * uniformly by the parent panel's clip height divided by 600.
 */
using UnityEngine;

public class AutoWidgetPosition : MonoBehaviour {
	public	Transform Top;
	public	Transform Bottom;
	
	public	Vector3	NormalPosition;
	
	UIPanel panel;
	// Use this for initialization
	void Start () 
    {
		//根据panel的高度自动设置每个列表widget的高度，使整个列表变的均匀，并且居中
		panel = transform.parent.GetComponent<UIPanel>();
		Invoke("SetWidget",0.1f);
	}
	void SetWidget()
	{
		Vector3 pos = transform.position;
		
		pos.y = (Top.position.y + Bottom.position.y)/2.0f;
		
		transform.position = pos;
		
		// For example, a clip height of 300 gives a scale of 0.5.
		float scale = panel.clipRange.w/600.0f;		
		transform.localScale = new Vector3(scale, scale, scale);
	}
}
