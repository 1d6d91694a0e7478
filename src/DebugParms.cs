using UnityEngine;


public class DebugParms
{
	public  bool playerInvincible = false;

	public bool BuyGoldFree = false;

	public bool DontUseOperator  = false;
	/****************** 开监听 **************************/
	/// <summary>
	/// dont use  true:关闭监听 
	/// </summary>
	public  bool DontUseTalkingData = true;
	/// <summary>
	/// print info in console
	/// </summary>
	public  bool PrintInfoInTalkingData = true;
	public  bool TestTalkingData = true;

	public string TalkingDataTestID = "YOUR_TALKINGDATA_APP_ID";

	public bool playerInBattle = true;


}
