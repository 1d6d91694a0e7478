using UnityEngine;

/// <summary>
/// The wingman (僚机). Its guns are one PlayerFirePowerControl per BulletType (0..2, cycled by
/// PlayerFireControl on each weapon change); it fires only when a wingman is equipped.
/// </summary>
public class PlayerLiaoJiControl : MonoBehaviour
{
	public PlayerFirePowerControl[] FirePower = new PlayerFirePowerControl[0];
	
	public int BulletType;
	
	public int BulletPower;
	
	private bool fire;
	
	private int fireType;
	
	void Update()
	{
		//换武器后切换僚机子弹
		if (fire && fireType != BulletType)
		{
			FirePower[fireType].SetFire(false);
			fireType = BulletType;
			FirePower[fireType].SetFire(true);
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
		FirePower[fireType].SetFire(true);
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
