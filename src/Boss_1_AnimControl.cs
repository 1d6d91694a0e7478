/*
 * Public methods that play named clips on the body transform and show or hide the trail renderers
 * in LineList.
 */
using System.Collections.Generic;
using UnityEngine;

public class Boss_1_AnimControl : MonoBehaviour
{
	public Transform body;
	public float fanZhuanSpeed;
	public float youZouEnemySpeed;
	public List<TrailRenderer> LineList = new List<TrailRenderer>();

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Stop halts every clip on body first; a speed field of zero leaves the clip's current speed
	/// unchanged.
	/// </summary>
	public void AnimFanZhuan()
	{
		body.animation.Stop();
		if (fanZhuanSpeed != 0f)
		{
			body.animation["fanzhuan"].speed = fanZhuanSpeed;
		}
		body.animation.Play("fanzhuan");
	}

	public void AnimYouzou()
	{
		body.animation.Stop();
		if (youZouEnemySpeed != 0f)
		{
			body.animation["youzouEnemy"].speed = youZouEnemySpeed;
		}
		body.animation.Play("youzouEnemy");
	}

	public void LineShow()
	{
		for (int i = 0; i < LineList.Count; i++)
		{
			LineList[i].gameObject.SetActive(value: true);
		}
	}

	public void LineOff()
	{
		for (int i = 0; i < LineList.Count; i++)
		{
			LineList[i].gameObject.SetActive(value: false);
		}
	}
}
