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
}
