using UnityEngine;

/// <summary>
/// Carrier billing answer for the product codes of AdroidBuyProps: grants what was paid for when
/// the payment succeeded, nothing when it failed.
/// </summary>
public class AndroidPay : Operator.PayCallback
{
	private static AndroidPay mIns = null;

	public static AndroidPay Instance()
	{
		if (mIns == null)
		{
			mIns = new AndroidPay();
		}
		return mIns;
	}

	public void payCallback(string id, bool isSucess, string args)
	{
		if (!isSucess)
		{
			Debug.Log("Pay Fail: " + id);
			return;
		}
		Debug.Log("Pay Success: " + id);
		switch (id)
		{
			// Coin_2/4/6: 2, 4 or 6 yuan at the store's 500 crystals a yuan (RMB_6 = 3000)
			case "1":
				AddGold(1000);
				break;
			case "2":
				AddGold(2000);
				break;
			case "3":
				AddGold(3000);
				break;
			// Fighter_2/4/6: planes 1-3
			case "4":
				UnlockPlane(1);
				break;
			case "5":
				UnlockPlane(2);
				break;
			case "6":
				UnlockPlane(3);
				break;
			case "7":
				DataManager.IsGetCiTie = true;
				break;
			case "8":
				ReviveUIControl.instance.Revive();
				break;
			case "9":
				DataManager.BoomCount += 3;
				break;
			case "10":
				DataManager.Shield += 3;
				break;
			case "11":
				DataManager.HealthPots += 3;
				break;
			case "12":
				// Super-fire is a weapon of the running level
				if (SystemControl.instance)
				{
					SystemControl.instance.Player.GetComponent<PlayerFireControl>().m_StorageBulletType = Random.Range(0, 4);
				}
				break;
		}
		UpdateItemLabels();
	}

	void AddGold(int count)
	{
		DataManager.GetInstance().AddGold(count);
		MainUIControl.UpdateGold();
	}

	void UnlockPlane(int planeIndex)
	{
		HangarControl.m_CurrentPlaneIndex = planeIndex;
		HangarControl.instance.BuyPlane();
		MainUIControl.instance.ShowUnlockPlaneSuccessWindow(planeIndex);
	}

	// 刷新道具数量显示
	void UpdateItemLabels()
	{
		if (GameUIControl.instance)
		{
			LeftButtonControl left = GameUIControl.instance.Leftbutton;
			left.UpdateBoomLable();
			left.UpdateShildLable();
			left.UpdateHealthpotsLable();
			left.UpdateStorageBulletIcon();
		}
		if (AttributeItems.Instance)
		{
			AttributeItems.Instance.UpdatePropCount();
		}
	}
}
