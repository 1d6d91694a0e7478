using UnityEngine;
using System.Xml.XPath;

/// <summary>
/// Has no behaviour; only its presence on an object counts.
/// </summary>
public class AutoSetDraggable : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
