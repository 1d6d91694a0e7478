/*
 * Keeps an NGUI panel's clip rectangle sized to the gap between StartPos and a Top marker. Each
 * frame the object moves to Top, and the clip height and vertical centre are taken from its local
 * y. AutoSet instead applies a fixed height scaled by screen aspect.
 */
using UnityEngine;
using System.Xml.XPath;

public class AutoSetScrollHeight : MonoBehaviour {
	public UIPanel panel;
	public	GameObject Top;
	
	public	Vector3	StartPos;
	
	void OnEnable()
	{
	}
	
	
	// Use this for initialization
	void Start ()
    {
    }
	
	//设置位置..
	void Update()
	{
		this.transform.position = Top.transform.position;
		Vector4 value= panel.clipRange;
		value.w = this.transform.localPosition.y-StartPos.y -30;
        value.y = -value.w /2.0f - 10 * Screen.width / Screen.height;
		panel.clipRange = value;
	}
	
	public void AutoSet()
	{
		Vector4 value= panel.clipRange;
        // Screen sizes are ints, so these ratios truncate: at 480×800, 466*480/800 = 279 and
        // 20*480/800 = 12, giving a height of 267.
        value.w= 466 * Screen.width / Screen.height - 20 * Screen.width / Screen.height;
        value.y = -value.w / 2.0f - 10 * Screen.width / Screen.height;
		panel.clipRange = value;
		
		Vector3 pos = panel.transform.localPosition;
		pos.y = value.w + 53*Screen.width / Screen.height;
		panel.transform.localPosition = pos;
	}
}
