/*
 * Pulses the mesh's vertex alpha over time, keeping the colour white.
 */
using UnityEngine;
using System.Collections;

public class ColorChanger : MonoBehaviour {

	Mesh mesh;
	Color[] meshColors;
	public float speed;
	public float delay;
	
	void Start () 
	{
		mesh = GetComponent<MeshFilter>().mesh;	
		meshColors = new Color[mesh.vertices.Length];	
	}
	
	
	void Update () 
	{		
		StartCoroutine(DelayTime(delay));
		
		// Phase offset from distance to the world origin, so objects at different distances pulse
		// out of step; at distance 3 it is 1.
		float d = transform.position.magnitude/3;

		float r = Mathf.Abs (Mathf.Sin ( speed * Time.timeSinceLevelLoad *1.2f + d ) );
		Color c = new Color (1, 1, 1, (r));
		for(int i = 0; i < meshColors.Length; ++i)
		{			
			meshColors[i] = c;
		}
		
		mesh.colors = meshColors;
	}
	
	IEnumerator DelayTime(float delay)
    {
        yield return new WaitForSeconds(delay);
    }
}
