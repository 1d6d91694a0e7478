using UnityEngine;

/// <summary>
/// The wingman (僚机). Its guns are one PlayerFireTypeControl per BulletType (0..2, cycled by
/// PlayerFireControl on each weapon change), each with a power level per wingman level: BulletPower
/// 1..2, handed over by PlayerFireControl from the save, fires level BulletPower - 1. It fires only
/// when a wingman is equipped.
/// </summary>
public class PlayerLiaoJiControl : MonoBehaviour
{
	public PlayerFireTypeControl[] FirePower = new PlayerFireTypeControl[0];
	
	public int BulletType;
	
	public int BulletPower = 1;
	
	private bool fire;
	
	private int fireType;
	
	void Update()
	{
		//换武器后切换僚机子弹
		if (fire && fireType != BulletType)
		{
			FirePower[fireType].SetFire(false);
			fireType = BulletType;
			FirePower[fireType].SetFire(true, BulletPower - 1);
		}
	}
	
	public void FireOn()
	{
		if (PlayerData.GetCurrentLiaojiType() == PlayerData.LiaojiType.None)
		{
			return;
		}
		fire = true;
		fireType = BulletType;
		FirePower[fireType].SetFire(true, BulletPower - 1);
	}
	
	public void FireOff()
	{
		fire = false;
		for (int i = 0; i < FirePower.Length; i++)
		{
			FirePower[i].SetFire(false);
		}
	}
}
