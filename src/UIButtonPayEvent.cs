/*
 * Pay-and-act button. A click either charges at once and runs the onClick delegates, or checks the
 * saved balance and opens a confirm or not-enough window. The second path applies to a positive
 * price with ShowConfirmWindow set, and a successful check leaves this instance in the static
 * current. Send runs the delegates only when Pay succeeds, after refreshing the gold display.
 */
using UnityEngine;
using System.Collections.Generic;



public class UIButtonPayEvent : MonoBehaviour
{

    public static UIButtonPayEvent current;
    public MoneyType m_Type;
    public int m_PayCount;

    public AudioClip m_PayScucessSound;
    public AudioClip m_PayFailSound;

    public float LastTime;

	[HideInInspector]
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
		// With delay set, clicks within 0.5 s of the last one are dropped. LastTime updates before
		// the enabled check, so a click on a disabled component still restarts that window.
		if(this.delay  && Time.time-LastTime<=0.5f)return;
		LastTime = Time.time;
		if (!enabled)
			return;

        // Free items (price 0 or less) and buttons without confirmation skip the balance check. If
        // Pay then refuses, nothing runs, though the success sound has already played.
        if (m_PayCount <= 0 || !ShowConfirmWindow)
        {
            NGUITools.PlaySound(m_PayScucessSound);
            Send();
        }
        else
        {
            bool isEnough = CanPay();
            if (isEnough)
            {
                NGUITools.PlaySound(m_PayScucessSound);
                current = this;
                MainUIControl.instance.ShowConfirmWindow();
            }
            else
            {
                MainUIControl.instance.ShowGoldNotEnoughWindow();
                NGUITools.PlaySound(m_PayFailSound);
            }
        }
    }

    public void Send()
    {
        if (!Pay())
            return;
        MainUIControl.UpdateGold();
        EventDelegate.Execute(onClick);

    }

    public bool Pay()
    {
        // Deducts through DataManager according to currency. None is free, and any other value
        // fails.
        switch (m_Type)
        {
            case MoneyType.Gold:
                return DataManager.GetInstance().CostGold(m_PayCount);
            case MoneyType.Diamond:
                return DataManager.GetInstance().CostDiamond(m_PayCount);
            case MoneyType.None:
				return true;
            default:
                return false;
        }
    }


    bool CanPay()
    {
        // Reads the saved counts directly. A price up to the balance is affordable; for example,
        // 50 with 50 saved gold passes and 51 fails. None always passes, and unknown types never
        // do.
        switch (m_Type)
        {
            case MoneyType.Gold:
                int goldCount = DataManager.GetSavedInt("Key_Gold_Count");
                if (m_PayCount > goldCount)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            case MoneyType.Diamond:
                int DiamondCount = DataManager.GetSavedInt("Key_Diamond_Count");
                if (m_PayCount > DiamondCount)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            case MoneyType.None:
                return true;
            default:
                return false;
        }
    }

    bool PayMoney()
    {
        switch (m_Type)
        {
            case MoneyType.Gold:
                return DataManager.GetInstance().CostGold(m_PayCount);
            case MoneyType.Diamond:
                return DataManager.GetInstance().CostDiamond(m_PayCount);
            case MoneyType.None:
                return true;
            default:
                return false;
        }
    }

    public bool ShowConfirmWindow = true;
    public bool delay = true;
}
