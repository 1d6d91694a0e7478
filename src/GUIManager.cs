/*
 * Debug overlay that draws four buttons each frame: one sets the player's health to 1E+08, one
 * switches bullet type, one cycles bullet power, and one adds 1000 gold. The fire control is
 * looked up in Start, so the two bullet buttons depend on Start having run.
 */
using System;
using UnityEngine;

public class GUIManager : MonoBehaviour
{
	public static GUIManager instance;

	private PlayerFireControl fireControl;

	private PlayerControl player;

	private void Awake()
	{
		UnityEngine.Object.Destroy(base.gameObject);
		instance = this;
		base.enabled = false;
	}

	private void Start()
	{
		UnityEngine.Object.Destroy(base.gameObject);
		fireControl = SystemControl.instance.Player.GetComponent<PlayerFireControl>();
	}

	private void OnGUI()
	{
		// Every coordinate scales with Screen.width alone, so the layout keeps its proportions. At
		// 960 px wide this button sits at (100, 10) and is 300 by 80.
		if (GUI.Button(new Rect(0.104166664f * Screen.width, 0.010416667f * Screen.width, 0.3125f * Screen.width, 0.083333336f * Screen.width), "无敌状态"))
		{
			SystemControl.instance.playerControl.HealthPoint = 1E+08f;
		}
		if (GUI.Button(new Rect(0.4375f * Screen.width, 0.010416667f * Screen.width, 0.3125f * Screen.width, 0.083333336f * Screen.width), "bulletType"))
		{
			fireControl.NextBulletType();
		}
		if (GUI.Button(new Rect(0.104166664f * Screen.width, 0.104166664f * Screen.width, 0.3125f * Screen.width, 0.083333336f * Screen.width), "bulletPower"))
		{
			fireControl.PowerupLoop();
		}
		if (GUI.Button(new Rect(0.4375f * Screen.width, 0.104166664f * Screen.width, 0.3125f * Screen.width, 0.083333336f * Screen.width), "AddGold1000"))
		{
			DataManager.GetInstance().Value_Gold_Count += 1000;
		}
	}
}
