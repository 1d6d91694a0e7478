using UnityEngine;

/// <summary>
/// A defence satellite (WeiXing) around the player: while enabled it is in
/// SystemControl.Protectors and stops the enemy bullets it touches without being hurt. It flies
/// only when the run has the WeiXing attribute.
/// </summary>
public class ProtectorControl : ObjectControl
{
	void Start()
	{
		if (!DataConfigs.WeiXingAttribute)
		{
			gameObject.SetActive(false);
		}
	}
	
	void OnEnable()
	{
		if (!SystemControl.instance.Protectors.Contains(this))
		{
			SystemControl.instance.Protectors.Add(this);
		}
	}
	
	void OnDisable()
	{
		if (SystemControl.instance != null)
		{
			SystemControl.instance.Protectors.Remove(this);
		}
	}
	
	//子弹撞上后被消灭（由子弹的InCollision扣血），卫星本身不掉血
	public override void InCollision(ObjectControl other)
	{
	}
	
	public override int CheckHealthPoint()
	{
		return 0;
	}
	
	public override void AutoDestroy()
	{
	}
	
	public override void GetDestroy()
	{
	}
	
	public override void Reset()
	{
	}
}
