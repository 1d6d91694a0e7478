using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Props a boss drops every interval seconds while it lives.
/// </summary>
[System.Serializable]
public class PropDropByTime {
	public float interval;
	public List<Prop> props = new List<Prop>();

	public void dropPropByTime(Transform trans) {
		foreach (Prop prop in props) {
			prop.Appear(trans.position, Global.GetLevel());
		}
	}
}
