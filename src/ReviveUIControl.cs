using UnityEngine;

/// <summary>
/// The revive window shown when the player dies: Revive brings the player back (after paying with
/// crystals or the carrier), NotRevive gives up and ends the level with the fail window.
/// </summary>
public class ReviveUIControl : MonoBehaviour
{
	public static ReviveUIControl instance;

	void Awake()
	{
		instance = this;
	}

	//复活
	public void Revive()
	{
		gameObject.SetActive(false);
		DataConfigs.BuyReviveNum++;
		TalkingDataManager.ReviveEvent();
		SystemControl.instance.playerControl.Revived();
	}

	//放弃复活
	public void NotRevive()
	{
		gameObject.SetActive(false);
		GameUIControl.NotReviveAfterDead = true;
		PlayerAccounts.GetIntance().NotRevive();
		SystemControl.instance.GameFail();
	}
}
