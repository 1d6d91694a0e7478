using UnityEngine;

/// <summary>
/// One group of a boss's fire points (a gun, a laser, a rocket rack) switched on and off together.
/// </summary>
public class BossFireControl : MonoBehaviour {
	public FireControl[] firePoint;

	public void SetFire(bool value) {
		for (int i = 0; i < firePoint.Length; i++) {
			firePoint[i].IsFire = value;
			if (value) {
				firePoint[i].BeginFire();
			} else {
				firePoint[i].EndFire();
			}
		}
	}
}
