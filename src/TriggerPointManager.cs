using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the level's spawn points (each adds itself at Start) and starts a point's enemies once
/// the scrolled distance reaches the point's Distance.
/// </summary>
public class TriggerPointManager : MonoBehaviour
{
	public static TriggerPointManager instance;
	
	public List<TriggerPoint> points = new List<TriggerPoint>();
	
	void Awake()
	{
		instance = this;
	}
	
	void Update()
	{
		float distance = SystemControl.instance.Distance;
		for (int i = 0; i < points.Count; i++)
		{
			TriggerPoint point = points[i];
			if (!point.Created && point.Distance <= distance)
			{
				point.Created = true;
				point.CreateEnemys();
			}
		}
	}
}
