/*
 * Holds the statistics entry points the game calls at purchases, level results, mission steps and
 * item use. Every static method first checks debugParms.DontUseTalkingData and returns early when
 * it is set. Where a method also checks PrintInfoInTalkingData, that check comes first, so
 * printing would not depend on reporting being enabled. When debugParms is null, both checks are
 * false and execution continues past them. The component registers itself in intance and persists
 * across scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class TalkingDataManager : MonoBehaviour
{	
	public static string App_Id = "YOUR_TALKINGDATA_APP_ID";
	public static string channel_id = "pc_test";
	
	static string DeviceId;
	
	static DebugParms debugParms;
	
	/// <summary>
	/// Assigned in Awake, so it refers to the most recently awakened copy.
	/// </summary>
	public static TalkingDataManager intance;
	
	void Awake()
	{
		intance = this;
	}

	// Use this for initialization
	void Start ()
	{
		// Keeps this object, and so the intance reference, alive when scenes change.
		DontDestroyOnLoad(gameObject);
	}
	
#region 初始化TalkingData
	// 初始化
	public void StartTalkingData()
	{
		// Unlike the other entry points this is an instance method, so callers need a component
		// reference such as intance.
		if( debugParms != null && debugParms.DontUseTalkingData){		
			return;
		}		
	}
#endregion
	
	
#region 游戏开始提交给TalkingData的数据 last
	public static void SendStartGameInfoToTalkingData(int BuyBoomCount)
	{
		if( debugParms != null && debugParms.DontUseTalkingData){			
			return;
		}	
	}
#endregion
	
	
#region 购买金币
	/// <summary>
	/// Purchas calls this with the coin amount before the coins are credited.
	/// </summary>
	public static void SendBuyGoldInfo(int value)
	{
		if( debugParms != null && debugParms.DontUseTalkingData){				
			return;
		}
	}
#endregion

#region 发送关卡信息给 TalkingData
	public static void SendLevelInfo(string Result, int CostBoomCount, int BuyBoomCount, int ReviveCount, int DeadCount, bool BossKilled)
	{
		if( debugParms != null && debugParms.DontUseTalkingData){			
			return;
		}
		
		// Past the gate, a level report's only visible effect is this console line.
		Debug.Log ("SendLevelInfo:成功通过");
    }
#endregion

#region 关卡级别
    public static void SetLevel(int level)
    {
    	if( debugParms != null && debugParms.DontUseTalkingData){			
			return;
		}
    }
#endregion

#region 小鸟死亡的回调
    public static void SetDieEvent()
    {
    	if( debugParms != null && debugParms.DontUseTalkingData){			
			return;
		}
    }
#endregion

#region 统计购买、使用爆炸道具的次数
	public static void BuyBombEvent()
    {
    	if( debugParms != null && debugParms.DontUseTalkingData){			
			return;
		}
    }
    
    public static void CostBoomEvent()
	{
		if( debugParms != null && debugParms.DontUseTalkingData){			
			return;
		}
	}
#endregion

#region 统计购买、使用横炸道具的次数
	public static void BuySuperfireEvent()
    {
    	if( debugParms != null && debugParms.DontUseTalkingData){			
			return;
		}
    }


#endregion
     

#region 统计使用复活道具的次数
	public static void ReviveEvent()
	{
		if( debugParms != null && debugParms.DontUseTalkingData){			
			return;
		}
	}
#endregion

#region 闯关
#region 闯关完成
	/// <summary>
	/// 闯关完成回调
	/// </summary>
	/// <param name="missionId">Mission identifier.</param>
    public static void MissionOnCompleted(string missionId)
	{		
		if( debugParms != null && debugParms.PrintInfoInTalkingData){			
		}

		if( debugParms != null && debugParms.DontUseTalkingData){			
			return;
		}
	}
#endregion

#region 闯关过程之外的失败
	/// <summary>
	///  闯关过程之外的其它失败
	/// </summary>
	/// <param name="missionId">Mission identifier.</param>
	public static void MissionOnFailed(string missionId, string failedCause)
	{
		if( debugParms != null && debugParms.PrintInfoInTalkingData){			
		}
		
		if( debugParms != null && debugParms.DontUseTalkingData){			
			return;
		}
	}
#endregion

#region 闯关开始
	/// <summary>
	/// 闯关开始
	/// </summary>
	/// <param name="missionId">Mission identifier.</param>
	public static void MissionOnBegin(string missionId)
	{
		if( debugParms != null && debugParms.PrintInfoInTalkingData){			
		}
		
		if( debugParms != null && debugParms.DontUseTalkingData){			
			return;
		}
	}
#endregion
#endregion

#region 买道具
	public static void OnPurchase (string item, int itemNumber, double priceInVirtualCurrency)
	{
		if( debugParms != null && debugParms.PrintInfoInTalkingData){			
		}
		
		if( debugParms != null && debugParms.DontUseTalkingData){			
			return;
		}
	}
#endregion

#region 消费道具
	/// <summary>
	/// 消费道具
	/// </summary>
	/// <param name="item">Item.</param>
	/// <param name="itemNumber">Item number.</param>
	public static void OnUse (string item, int itemNumber)
	{
		if( debugParms != null && debugParms.PrintInfoInTalkingData){			
		}
		
		if( debugParms != null && debugParms.DontUseTalkingData){			
			return;
		}
	}
#endregion

#region 统计支付成功
	/// <summary>
	/// 统计支付成功
	/// </summary>
	/// <param name="orderId">内购识别码</param>
	public static void OnChargeSuccess(string orderId)
	{
		// PluginsManager.PurchaseCallBack calls this with the order id that Purchas built from
		// device id, count and current time.
		if( debugParms != null && debugParms.PrintInfoInTalkingData){			
		}
		
		if( debugParms != null && debugParms.DontUseTalkingData){			
			return;
		}
	}
#endregion

#region 支付请求
	/// <summary>
	/// 支付请求.
	/// </summary>
	/// <param name="orderId">内购识别码</param>
	/// <param name="iapId">接package identifier</param>
	/// <param name="currencyAmount">虚拟币额度</param>
	/// <param name="currencyType">币种</param>
	/// <param name="virtualCurrencyAmount">游戏中，可以购买到的虚拟币额度</param>
	/// <param name="paymentType">支付方式或渠道金钥匙</param>
	public static void OnChargeRequest (string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
	{
		if( debugParms != null && debugParms.PrintInfoInTalkingData){			
		}
		
		if( debugParms != null && debugParms.DontUseTalkingData){			
			return;
		}
	}
#endregion
	
	/// <summary>
	/// Walks the event's keys only when PrintInfoInTalkingData is set; TDevent must then be
	/// non-null, or reading Keys throws.
	/// </summary>
	public static void PrintInfoEvent(string eventId, Dictionary<string,object> TDevent)
	{
		if( debugParms != null && debugParms.PrintInfoInTalkingData){			
			foreach (string dkey in TDevent.Keys)
			{
			}
		}
	}
    
}
