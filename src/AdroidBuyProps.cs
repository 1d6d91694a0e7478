/*
 * Starts an Android purchase when its button is clicked: OnClick turns buyType into a numeric item
 * code with StringType and passes it, with AndroidPay.Instance(), to Operator.Instance().pay,
 * limited by a two-second cooldown.
 */
using UnityEngine;

public class AdroidBuyProps : MonoBehaviour
{
    public enum BuyType
    {
        Coin_2 = 1,
        Coin_4 = 2,
        Coin_6 = 3,
        Fighter_2 = 4,
        Fighter_4 = 5,
        Fighter_6 = 6,
        Magnet_2 = 7,
        Revive_2 = 8,
        Boom = 9,
        Shield = 10,
        HelathPots = 11,
        SuperFire = 12,
    }


    public AudioClip m_PayScucessSound;
    public AudioClip m_PayFailSound;
    public BuyType buyType;

    // 最后点击时间，用于控制点击事件发生的频率.
    float LastClickTime = 0.0f;

    // 点击冷却时间
    float CoolDownTime = 2;  //点击事件的缓冲区域

    /// <summary>
    /// Returns each enum value's own number as text, e.g. Fighter_4 (5) gives "5"; a value outside
    /// the enum gives an empty string.
    /// </summary>
    string StringType(BuyType buy)
    {
        switch (buy)
        {
            case BuyType.Coin_2:
                return "1";
            case BuyType.Coin_4:
                 return "2";
            case BuyType.Coin_6:
                return "3";
            case BuyType.Fighter_2:
                return "4";
            case BuyType.Fighter_4:
                 return "5";
            case BuyType.Fighter_6:
                return "6";
            case BuyType.Magnet_2:
                return "7";
            case BuyType.Revive_2:
                return "8";
            case BuyType.Boom :
                return "9";
            case BuyType.Shield:
                return "10";
            case BuyType.HelathPots:
                return "11";
            case BuyType.SuperFire:
               return "12";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Uses realtimeSinceStartup, so the cooldown ignores Time.timeScale; since LastClickTime
    /// starts at 0, clicks in the first two seconds after startup are ignored too. The success
    /// sound plays right after pay is called.
    /// </summary>
    void OnClick()
    {
        //按钮触控时间用户可控制

        if (Time.realtimeSinceStartup - LastClickTime > CoolDownTime)
        {
            Operator.Instance().pay(StringType(buyType), AndroidPay.Instance());
            NGUITools.PlaySound(m_PayScucessSound);
            LastClickTime = Time.realtimeSinceStartup;

            Debug.Log("Pay Succeed!");
            Debug.Log(StringType(buyType));
        }
        else
        {
            Debug.Log("按钮冷却中");
        }

    }


}
