/*
 * On every enable, sets each laser's per-second attack power to a fixed base times
 * UniBulletPowerPercent for the third plane's level, across five groups of lasers.
 */
using UnityEngine;

public class LaserPowerControl : MonoBehaviour 
{
	public BulletLaserControl[] Power_1;
	public BulletLaserControl[] Power_2;
	public BulletLaserControl[] Power_3;
	public BulletLaserControl[] Power_4;
	public BulletLaserControl[] Power_5;
	
	/// <summary>
	/// Base values are matched to Power_N by index, so Power_1 may hold at most one laser, Power_2
	/// two, and Power_3 to Power_5 three; more throws IndexOutOfRangeException.
	/// </summary>
	float[] OriginPower_1 = new float[]{
		80,
	};
	float[] OriginPower_2 = new float[]{
		60,
		60,
	};
	float[] OriginPower_3 = new float[]{
		55,
		60,//前方的是60
		55,
	};
	float[] OriginPower_4 = new float[]{
		70,
		80,//80
		70,
	};
	float[] OriginPower_5 = new float[]{
		90,
		100,//100
		90,
	};
	void OnEnable()
	{
		float UbPowerPercent = PlaneLevelControl.Instance().SetPlaneLevel(PlaneLevelControl.Instance().ThirdPlaneLevel).UniBulletPowerPercent;
		for(int i = 0; i < Power_1.Length; ++i)
		{
			// Writing the base before multiplying keeps repeated enables from compounding; a
			// factor of 1.5 turns 80 into 120 every time.
			Power_1[i].AttackPowerSecond = OriginPower_1[i];
			Power_1[i].AttackPowerSecond *= UbPowerPercent;
		}
		for(int i = 0; i < Power_2.Length; ++i)
		{
			Power_2[i].AttackPowerSecond = OriginPower_2[i];
			Power_2[i].AttackPowerSecond *= UbPowerPercent;
		}
		for(int i = 0; i < Power_3.Length; ++i)
		{
			Power_3[i].AttackPowerSecond = OriginPower_3[i];
			Power_3[i].AttackPowerSecond *= UbPowerPercent;
		}
		for(int i = 0; i < Power_4.Length; ++i)
		{
			Power_4[i].AttackPowerSecond = OriginPower_4[i];
			Power_4[i].AttackPowerSecond *= UbPowerPercent;
		}
		for(int i = 0; i < Power_5.Length; ++i)
		{
			Power_5[i].AttackPowerSecond = OriginPower_5[i];
			Power_5[i].AttackPowerSecond *= UbPowerPercent;
		}
		
	}
}
