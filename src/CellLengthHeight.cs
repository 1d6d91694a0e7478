/*
 * Holds a width and a height set in the Inspector; it has no behaviour of its own.
 */
using UnityEngine;
using System.Xml.XPath;

public class CellLengthHeight : MonoBehaviour {
	public float Width;
	public float Height;
}
