/*
 * Drops props for an object that has a BossControl, based on how much health it has lost. It reads
 * full health once in Start; after that, MaxHPPoint is the divisor for every health-fraction
 * check. Each frame it fires each PropDropOut whose threshold has been reached and that has not
 * dropped yet. When a PropDropByTime is set, it also drops on a repeating timer. DropPropAfterDead
 * drops the dieToDrop list at a given position.
 */
using UnityEngine;
using System.Collections.Generic;

public class PropDropOutControl : MonoBehaviour 
{
	
	public List<PropDropOut> propDropOutEvent = new List<PropDropOut> ();
	
	public List<Prop> dieToDrop = new List<Prop> ();

	public PropDropByTime dropByTime;
	
	float time;
	
	float MaxHPPoint;
	
	public void Start() {
		BossControl bc = gameObject.GetComponent<BossControl> ();
		MaxHPPoint = bc.HealthPoint;
		ReSetTime ();
	}
	
	public void Update() {
		dropOut ();
		if (dropByTime != null) {
			time -= Time.deltaTime;
			if (time <= 0) {
				DropByTime ();
				ReSetTime ();
			}
		}
	}
	
	public void dropOut() {
		BossControl bc = gameObject.GetComponent<BossControl> ();
		// Health is read again on every call. Example: 300 of 1200 HP gives 0.25, so every event
		// with appearancePoint 0.25 or higher and not yet dropped fires this frame.
		float percent = bc.HealthPoint / MaxHPPoint;
		
		if (propDropOutEvent != null && propDropOutEvent.Count > 0) {
			foreach (PropDropOut p in propDropOutEvent) {
				if (percent <= p.appearancePoint && p.IsDroped() == false) {
					p.DropOutProp (gameObject.transform);
				}
			}
		}
	}
	
	public void DropPropAfterDead(Transform trans) {
		int level = Global.GetLevel ();
		if (dieToDrop.Count > 0) {
			foreach (Prop pro in dieToDrop) {
				pro.Appear (trans.position, level);
			}
		}
	}
	
	public void DropByTime() {
		dropByTime.dropPropByTime (gameObject.transform);
	}
	
	/// <summary>
	/// With no dropByTime the countdown is left as it was, and Update skips the timer entirely.
	/// </summary>
	public void ReSetTime() {
		if (dropByTime != null) {
			time = dropByTime.interval;
		}
	}
	
}
