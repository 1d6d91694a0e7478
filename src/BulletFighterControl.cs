using UnityEngine;

/// <summary>
/// The fighter's curved beam (see Bezil on the same object). While enabled it is
/// SystemControl.PlayerFigher, which deals AttackPowerSecond per second to the aimed enemy.
/// </summary>
public class BulletFighterControl : ObjectControl
{
	public float AttackPowerSecond;//每秒伤害
	
	void OnEnable()
	{
		SystemControl.instance.PlayerFigher = this;
	}
	
	void OnDisable()
	{
		if (SystemControl.instance != null && SystemControl.instance.PlayerFigher == this)
		{
			SystemControl.instance.PlayerFigher = null;
		}
	}
	
	public override void Reset()
	{
		AttackPower = 0;
	}
}
