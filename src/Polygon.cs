using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Collision outline on the x/z plane: the nodes in order, and their bounds (Max_Y/Min_Y are the
/// z bounds).
/// </summary>
[System.Serializable]
public class Polygon
{
	public List<Vector3> nodes = new List<Vector3>();
	
	public int nodeCount;
	
	public float Max_X;
	
	public float Min_X;
	
	public float Max_Y;
	
	public float Min_Y;
}
