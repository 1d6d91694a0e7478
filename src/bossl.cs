/*
 * Positions and orients a UV-animated line effect between startpos and endpos when DrawNewLine is
 * called, keeping it hidden until then. The line is centred between the two points, rotated about
 * Y to face endpos, and tiled once per intervaldistance of length. speed3 receives speed split
 * along the same direction.
 */
using UnityEngine;
using System.Collections.Generic;
public class bossl : MonoBehaviour {
    public bool DrawLine;
    public NcUvAnimation line;
    public float intervaldistance;
    public float speed;
    public Vector3 speed3;
    public Vector3 startpos=new Vector3();
    public Vector3 endpos=new Vector3();
    public Vector3 angle = new Vector3();
    float distance;
    int tileCount;
    List<GameObject> list = new List<GameObject>();
	// Use this for initialization
	void Start () {
        this.line.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {

	}
    public void DrawNewLine()
    {
        this.line.gameObject.SetActive(true);
        distance = Vector3.Distance(startpos, endpos);
        // Example: points 10 apart with intervaldistance 3 give 3 tiles; the remainder is dropped,
        // and coincident points give 0 tiles.
        tileCount = Mathf.FloorToInt(distance / intervaldistance);
        Vector3 direction;
        direction = endpos - startpos;
        angle.x = 0;
        // Atan2(x, z) measures the yaw from +Z toward +X, e.g. a direction of (1,0,1) gives 45
        // degrees.
        angle.y = Mathf.Atan2(direction.x, direction.z)*Mathf.Rad2Deg;
        angle.z = 0;
        // Cos and Sin of Atan2(z, x) form the unit direction in the XZ plane, so speed3 has length
        // speed. For (1,0,1) and a speed of 2, each component is about 1.41.
        speed3.x = Mathf.Cos(Mathf.Atan2(direction.z, direction.x)) * (speed);
        speed3.y = 0;
        speed3.z = Mathf.Sin(Mathf.Atan2(direction.z, direction.x)) * (speed);
        line.transform.position = (startpos+ endpos) / 2;
        line.transform.eulerAngles = angle;
        line.m_fTilingY = tileCount;
    }
}
