/*
 * Unity-side receiver for native plugin messages and the coin purchase flow, reached through the
 * static instance. Purchas records the amount in addCount and marks Paying. It then completes
 * through PurchaseCallBack, which saves the new gold total. The ad wall uses a two-step handshake:
 * QueryAdPointCB remembers a wall's score in GoldNums and asks native code to deduct it, and
 * ReduceAdPointCB banks that score into AdWallGold once the deduction is confirmed. payCallback
 * hands parsed purchase replies to Operator.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System.Text;
using WyrmTale;

public class PluginsManager : MonoBehaviour
{	
	// In-App delegates
	public delegate void ProductPurchasedEventHandler (string productIdentifier, string receipt, int quantity);				// called when any product is purchased
	
	// In-App import methods
	[DllImport("__Internal")]	private static extern bool IapStartBuy(string pId);

#region 商业接口添加

	// 弹出应用评价窗口.
	[DllImport ("__Internal")]	private static extern bool DisplayEvaluation(string info);

#endregion
	
#region 新分析接口
	[DllImport ("__Internal")]	private static extern void OPUpLoad(string url,string data,int length);//url 数据传输对象
	[DllImport ("__Internal")]	private static extern bool GetSysConfig(int flag,StringBuilder buffer, int length);//获取Live Stats系统配置信息
	#endregion
		
#region 付费墙接口声明
		
		[DllImport("__Internal")]	private static extern bool CalroTecCheckAdWall ();					// 查看插屏要求展示的内容 宝箱或者付费墙
		[DllImport("__Internal")]	public static extern void CalroTecShowAdWall (int adID);		//显示积分墙
		[DllImport("__Internal")]	private static extern void CalroTecQueryAdScore (int adID);	//查看积分墙积分
		[DllImport("__Internal")]	private static extern void CalroTecReduceAdScore (int adId, int score);   //扣除积分墙积分函数
		/// <summary>
		/// Score awaiting deduction, one slot per ad wall id; ids must be 0 to 6.
		/// </summary>
		private int[] GoldNums = new int[7];
	
#endregion
	
	public delegate void EventHandler (string error);												// called when any error occurs
	
    public static PluginsManager instance = null;
	

	// Awake is called when the script instance is being loaded.
	void Awake ()
	{
        // Static methods such as Purchas go through this reference, so this component must be
        // awake before they run.
        instance = this;
	}



    public void TestEvent()
    {
        print("ios to unity");
    }

	//上传数据
	public static void UploadOP()
	{
	}

	//购买成功
	public static void Purchas (int count, int Addcount) {
		orderid = DataManager.GetDeviceUniqueIdentifier()+count+System.DateTime.Now;
		// Paying blocks a second purchase until PurchaseCallBack clears it.
		if (Paying) {
			return;
		}
		Paying = true;	
		
		addCount = Addcount;
		
		// TalkingData 统计
		TalkingDataManager.SendBuyGoldInfo(Addcount);
		
		// Gold is credited before UpdateGold, so the UI reads the new saved total.
		instance.PurchaseCallBack("PaySuccess");
		
		//界面更新
		MainUIControl.UpdateGold();
	}
	public static int addCount;
	public static bool Paying;
	static string orderid;
	
	
	//购买回调.
	public void PurchaseCallBack (string type) {
		BuyGoldButton._collider.SetActive(false);
		Paying = false;
		if (type == "PaySuccess") {
			int count = DataManager.GetSavedInt("Key_Gold_Count");
			// Example: 100 saved coins with addCount 50 saves 150.
			DataManager.SaveValue("Key_Gold_Count",count+addCount);			
			
			// TalkingData 统计
			TalkingDataManager.OnChargeSuccess(orderid);
		}
		else if (type == "PayFail") {
			Debug.Log("PayFail");
		}
	}

	// ----------------------- 评论窗口 - start ---------------------------
	public void DisplayEvaluationWindow(AsyncOperation async)
	{
		// 自动加载时回调执行
		DisplayEvaluationCallBack (string.Empty);
	}
	public void DisplayEvaluationWindow() 
	{
		DisplayEvaluationCallBack (string.Empty);
	}
	public void DisplayEvaluationCallBack (string back)
	{
		// Outside the MainUI scene the static window is shown; inside it, the item window.
		if (Application.loadedLevelName != "MainUI") {
			GameUIControl.ShowStaticWindow ();
		}else{
			MainUIControl.instance.ShowItemWindow ();
		}
	}
	// ----------------------- 评论窗口 - end ---------------------------
	

	
	// ----------------------- 付费墙 - start ---------------------------
	// 显示付费墙 参数：无 返回值：true 存在； false 不存在
	public bool ShowAdWall(){		
		return false;		
	}

	// 获取付费墙得到的总金币数量
	public static void GetAdWallGoldNum(){		
	}

	public void QueryAdPointCB(string message){
		JSON j = new JSON();
		j.serialized = message;
		int adID = j.ToInt("adid");			
		int status = j.ToInt("status");
		int score = j.ToInt("score");		
			
		// A failed query or a non-positive score leaves GoldNums untouched and requests no
		// deduction.
		if(status == 0 || score <= 0)
			return;
		
		GoldNums[adID] = score;				
		CalroTecReduceAdScore(adID, score);			
	}
		
	public void ReduceAdPointCB(string message){
		JSON j = new JSON();
		j.serialized = message;
		int adID = j.ToInt("adid");
		int status = j.ToInt("status");			
		if(status == 1){			
			int adWallGold = DataManager.GetSavedInt("AdWallGold");
			// A negative saved value is reset first: saved -5 with 30 pending stores 30.
			if(adWallGold < 0)
				adWallGold = 0;
			
			adWallGold = adWallGold + GoldNums[adID];		
			DataManager.SaveValue("AdWallGold", adWallGold);
			// Clearing the slot keeps a repeated confirmation from crediting the same score twice.
			GoldNums[adID] = 0;
		}				
	}
	// ----------------------- 付费墙 - end ---------------------------
		

	private void payCallback(string message) {
		JSON j = new JSON();
		j.serialized = message;
		string id = j.ToString("id");
		bool isSucess = j.ToBoolean("isSucess");
		string args = j.ToString("args");

		// Completes the matching request queued by Operator.pay.
		Operator.Instance().payCallback(id, isSucess, args);
	}

}
