using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One HP mark of a boss: once the boss's HP share falls to appearancePoint (0.5 = half), its
/// props appear at the boss, once.
/// </summary>
[System.Serializable]
public class PropDropOut {
	public float appearancePoint;
	public List<Prop> props = new List<Prop>();
	private bool droped;

	public bool IsDroped() {
		return droped;
	}

	public void DropOutProp(Transform trans) {
		droped = true;
		foreach (Prop prop in props) {
			prop.Appear(trans.position, Global.GetLevel());
		}
	}
}
