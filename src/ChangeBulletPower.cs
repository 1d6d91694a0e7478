/*
 * Sets bullet attack power for the selected plane type. Start first writes fixed base values into
 * every BulletControl, then multiplies only the current type's bullets by the plane-level factor
 * from PlaneLevelControl.
 */
using UnityEngine;
using System.Collections.Generic;

	/// <summary>
	/// 根据等级更改子弹威力
	/// </summary>
public class ChangeBulletPower : MonoBehaviour 
{
	public List<GameObject> ShuDan;
	public List<GameObject> SanDan;
	
	/// <summary>
	/// Base powers are matched by list index, so ShuDan and SanDan each need at least seven
	/// entries, each with a BulletControl, or InitPower fails.
	/// </summary>
	int[] ShuDanOriginPower = new int[]{
		4,
		3,
		3,
		5,
		4,
		3,
		4
	};
	int[] SanDanOriginPower = new int[]{
		8,
		3,
		8,
		2,
		8,
		1,
		5
	};
	
	public void Start()
	{
		InitPower();
		SetBulletPower();
	}
	
	public void InitPower()
	{
		for(int i = 0; i < ShuDanOriginPower.Length; ++i)
		{
			ShuDan[i].GetComponent<BulletControl>().AttackPower = ShuDanOriginPower[i];
		}
		for(int i = 0; i < SanDanOriginPower.Length; ++i)
		{
			SanDan[i].GetComponent<BulletControl>().AttackPower = SanDanOriginPower[i];
		}
	}
	
	public void SetBulletPower()
	{
		if(DataManager.GetInt("Key_CurrentPlaneType") == (int)PlayerData.PlaneType.ZHIDAN)
		{
			foreach(var item in ShuDan)
			{
				// Multiplies in place, so it must follow InitPower; a second call without it
				// compounds, e.g. base 4 with factor 2 gives 8, then 16.
				item.GetComponent<BulletControl>().AttackPower *= PlaneLevelControl.Instance().SetPlaneLevel(PlaneLevelControl.Instance().FirstPlaneLevel).FirstPlaneBulletPower;
			}
			Debug.Log("成功设置直弹威力等级" + PlaneLevelControl.Instance().FirstPlaneLevel);
		}
		if(DataManager.GetInt("Key_CurrentPlaneType") == (int)PlayerData.PlaneType.SANDAN)
		{
			foreach(var item in SanDan)
			{
				item.GetComponent<BulletControl>().AttackPower *= PlaneLevelControl.Instance().SetPlaneLevel(PlaneLevelControl.Instance().SecondPlaneLevel).SecondPlaneBulletPower;
			}	
			Debug.Log("成功设置散弹威力等级" + PlaneLevelControl.Instance().SecondPlaneLevel);
		}
	}
}
