using UnityEngine;
using System.Xml.XPath;

public class AutoSetMiddleFrameHeight : MonoBehaviour {
	public UISprite sprite;
	public	GameObject  Bottom;
	
	// Use this for initialization
	void Start () 
    {
        // Height in a 480-wide UI space minus 300: an 800x480 screen gives 500.
        sprite.height = (int)((float)Screen.height / (float)Screen.width * 480 - 300);
        Vector3 pos = Bottom.transform.localPosition;
        // Integer arithmetic: at 800 high the offset is 35, at 1280 it is 56.
        pos.y = -sprite.height + 35* Screen.height / 800; ;
        Bottom.transform.localPosition = pos;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
