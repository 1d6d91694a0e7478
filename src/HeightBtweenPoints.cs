/*
 * Keeps this object lined up with TopPoint each frame: bottom copies TopPoint's y, left copies its
 * x, and startbottom moves it to TopPoint's height once in Start.
 */
using UnityEngine;

public class HeightBtweenPoints : MonoBehaviour {

	public Transform TopPoint;
	public Transform BottomPoint;
	public bool left;
	public bool bottom;
	public bool startbottom;
	// Use this for initialization
	void Start () {
		if (startbottom) {
			Vector3 pos = transform.position;
			pos.y = TopPoint.position.y;
			
			transform.position = pos;
		}

	}

	// Update is called once per frame
	void Update () {	
		Vector3 pos = transform.position;
		if(bottom){
			pos.y = TopPoint.position.y;
		}
		if(left){
			pos.x = TopPoint.position.x;
		}

		transform.position = pos;
	}

	void OnEnable(){
	}
}
