/*
 * Scales this object in Start by Screen.width / suitableUI_width on all three axes; for example a
 * 960-wide screen with suitableUI_width 480 doubles it.
 */
using UnityEngine;

public class ModelUIAnchor : MonoBehaviour {
	
	public float suitableUI_width;	//UI在此宽度下模型相关节点无需放大缩小，其他分辨率按比例缩放
	public float suitableUI_height;	//UI在此高度下模型相关节点无需放大缩小，其他分辨率按比例缩放
	
	// Use this for initialization
	void Start () {
		 Vector3 scale = transform.localScale;
        scale.x = Screen.width / suitableUI_width * scale.x;
        scale.y = Screen.width / suitableUI_width * scale.y;
        scale.z = Screen.width / suitableUI_width * scale.z;
        transform.localScale = scale;
	}
}
