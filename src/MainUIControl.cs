/*
 * Drives the main menu scene: Start sets the sub-screen, audio and gold label, and the public
 * methods are UI callbacks that open windows, start levels and grant rewards. Gold text comes from
 * DataManager, both every frame in Update and through the static UpdateGold. Pausing and quitting
 * add the whole seconds elapsed since DataConfigs.begintime to DataManager.GameDuration and log
 * them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MainUIControl : MonoBehaviour {
	public UILabel Label_Gold_Count;
	/// <summary>
	/// Static copy of Label_Gold_Count set in Start; until then UpdateGold does nothing.
	/// </summary>
	public static UILabel Label_Gold;
	public UILabel Label_Diamond_Count;
	public GameObject Store_Window_Home;
	public GameObject ChooseLevel_Window;
	public GameObject Difficulty_Button;								//选择难度按钮
	public GameObject StartItem_Window;




	public GameObject Button_CloseGoldWindow;

	public GameObject Store_Window_BuyGold;
	public GameObject Store_Window_BuyPlane;
	public GameObject Store_Window_PlaneInfo;
	public PlayerItem[] PlaneInfos;
	public GameObject Store_Window_BuyPlane_List;
	public GameObject Store_Window_BuyProp;
	public GameObject Store_Window_BuyProp_List;
	public HangarControl hangarControl;
	public GameObject NotEnough_Gold_Window;
	public GameObject Confirm_Window;
	public GameObject ConfirmQuitGameWindow;
	public GameObject Confitm_Clear_Data;
	public readonly static string CurrentVersion="0.7.2 build0939";
	public GameObject ViewUI;
	private DataManager mDataManager;
	public static MainUIControl instance;
	public GameObject FirstWindow;
	public UILabel VersionLabel;
	public List<GameObject> DestroyObjects;
	public List<GameObject> ActiveObjects;
	public GameObject HideBuyPlane;
	public GameObject EquipedPlane;
	public UIToggle TabLevelToggle;
	public UIToggle TabHangarToggle;
	public UIToggle TabStoreToggle;
	public UIToggle TabRankToggle;
	public GameObject UnlockPlaneSuccessWindow;
	public AudioClip BackgroundMusicClip;
	public GameObject SettingWindow;
	/// <summary>
	/// Static flag read in Start to show FirstWindow; FirstInGame clears it after granting the
	/// welcome reward.
	/// </summary>
	public static bool FirstIn;

	public GameObject ItemWindow;
	
	void Start(){
		// SwitchSubUI runs before instance and mDataManager are assigned, so it relies only on
		// inspector fields and the static managers it calls.
		SwitchSubUI (DataConfigs.MainUIID);
		AudioListener.pause = false;
		instance  = this;
		Time.timeScale = 1;
		mDataManager = DataManager.GetInstance();
		Label_Gold = Label_Gold_Count;
		ReloadSetting();
		UpdateGold ();
		if (FirstIn) {
			FirstWindow.SetActive(true);
		}

		DropdownScores ();
		VersionLabel.text = "v 1.0.0";
		// Hides the plane purchase entry once the saved flag for that plane equals 1.
		if(PlayerPrefs.GetInt("Key_Plane_WANJIGUANG")==1){
			HideBuyPlane.SetActive(false);
		}
	}

	void OnDestroy(){
	}

	/// <summary>
	/// Pause adds the elapsed session to the totals and logs it; resume only restarts the clock.
	/// Example: begintime 10.0 and now 75.6 give 65.6, truncated to 65 seconds; LoginCount 3
	/// becomes 4 and the key is log4.
	/// </summary>
	void OnApplicationPause(bool pause){
		if(pause){
			float last =Time.realtimeSinceStartup-DataConfigs.begintime;
			int seconds = (int) last;
			DataManager.GameDuration +=seconds;
			DataManager.LoginCount ++;
			string key = "log"+DataManager.LoginCount.ToString();
			string value =seconds.ToString();
			string value2 =DataManager.GameDuration.ToString();
			Operator.Instance().logEvent(key,value,value2);
			DataConfigs.begintime = Time.realtimeSinceStartup;
		}else{
			DataConfigs.begintime = Time.realtimeSinceStartup;
		}
	}

	/// <summary>
	/// Applies the saved sound and music settings, creating a looping background music object if
	/// none tagged sounds exists yet.
	/// </summary>
	public void ReloadSetting(){
		bool sound = DataManager.SoundState;
		if (sound) {
			NGUITools.soundVolume = 1;
		} else {
			NGUITools.soundVolume=0;
		}

		bool playBackgroundMusic = DataManager.MusicState;
		AudioSource source;
		GameObject musicObject=GameObject.FindGameObjectWithTag ("sounds");
		if (musicObject==null) {
			GameObject backGroundMusicGameObject = new GameObject();
			backGroundMusicGameObject.name ="UIBackgroundMusic";
			backGroundMusicGameObject.tag="sounds";
			backGroundMusicGameObject.AddComponent<AudioListener>();
			source = backGroundMusicGameObject.AddComponent<AudioSource>();
			source.clip = BackgroundMusicClip;
			source.loop = true;
			
		} else {
			source =musicObject.GetComponent<AudioSource>();
		}
		// Play and Pause run only on a change of state, so calling ReloadSetting again does not
		// restart a track that is already playing.
		if (playBackgroundMusic && !source.isPlaying) {
			source.Play();
		} else if(!playBackgroundMusic && source.isPlaying) {
			source.Pause();
		}
		AudioListener.pause = false;
	}
	
	void Update () {
		Label_Gold_Count.text = DataManager.GetInstance().Value_Gold_Count.ToString();
		// The close button mirrors the buy-gold window and is visible exactly while that window is
		// active.
		Button_CloseGoldWindow.SetActive (Store_Window_BuyGold.activeSelf);
		
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Operator.Instance().ExitGame();
		}
		
	}
	
	
	/// <summary>
	/// Static so other scripts can refresh the gold text; it does nothing until Start has set
	/// Label_Gold.
	/// </summary>
	public static void UpdateGold(){
		if (Label_Gold != null) {
			Label_Gold.text = DataManager.GetInstance().Value_Gold_Count.ToString();
		}
	}
	
	//加载关卡
	public void LoadLevel(){

		// The scene name is taken from the selected level index and stored in
		// Global.loadLevelName, and fire power and stored bullet type are reset to 0 and -1 before
		// either path below.
		Global.loadLevelName = DataConfigs.LevelName[UpdateCurrentLevelButton.levelIndex];
		DataConfigs.CurrentFirePower = 0;
		DataConfigs.CurrentStorageBulletType = -1;
		int level = LevelManager.GetInstance().CurrentHighestLevelOfPassed;
		Debug.Log("level"+level);
		// Players whose highest passed level is above 1 go through the item window first;
		// otherwise FirstStartGame loads at once.
		if(level>1){
			StartItem_Window.SetActive(true);
			ChooseLevel_Window.SetActive(false);
			Debug.Log("显示战斗准备界面");
		}else{
			FirstStartGame();
			
		}
		System.GC.Collect ();
	}
	/// <summary>
	/// 第一次开始游戏
	/// </summary>
	public void FirstStartGame(){
		// Loads the loading scene asynchronously, then turns saved item counts into flags for the
		// run: a count of 1 or more gives true.
		Application.LoadLevelAsync("LoadingScence");
		DataConfigs.CurrentFirePower = 0;
		DataConfigs.CurrentStorageBulletType = -1;
		DataConfigs.maxLianji = 0;
		DataConfigs.GoldUpAttribute = (DataManager.GetSavedInt("Key_GoldCountUp_Count")>=1)?true:false;
		DataConfigs.AutoBoomAttribute = (DataManager.GetSavedInt("Key_AutoBoom_Count")>=1)?true:false;
		DataConfigs.WeiXingAttribute = (DataManager.GetSavedInt("Key_FANGYUWEIXING")>=1)?true:false;
		GameUIControl.FirstCitie = (DataManager.GetSavedInt("Key_GoldCitie_Count")>=1)?true:false;
		
		// The counters are cleared right after being read, so a bought item feeds only the next
		// started run; -1 also reads as false under the >= 1 test.
		DataManager.SaveValue("Key_AutoBoom_Count",0);
		DataManager.SaveValue("Key_GoldCountUp_Count",0);
		DataManager.SaveValue("Key_GoldCitie_Count",0);
		DataManager.SaveValue("Key_FANGYUWEIXING",-1);
		DataConfigs.LifeNum = 2;
		//背景音乐的开关设置
		MusicManager.MusicOn =  DataManager.SoundState;
	}
	
	public static string GetVersion(){
		return "";
	}
	
	
	/////////////////////////////////////////////////
	/////////             STORE             /////////
	/////////////////////////////////////////////////
	
	
	public void ShowStoreBuyGoldWindow(){
		Store_Window_BuyGold.SetActive (true);
	}
	
	public void ShowStoreBuyPlaneWindow(){
		Store_Window_Home.SetActive (false);
		Store_Window_BuyPlane.SetActive (true);
		Store_Window_BuyPlane_List.SetActive (true);
	}
	
	public void ShowStoreBuyPropWindow(){
		Store_Window_Home.SetActive (false);
		Store_Window_BuyProp.SetActive (true);
		Store_Window_BuyProp_List.SetActive (true);
	}
	
	/// <summary>
	/// Shows the store home and then hides the sub-windows; Close_Store_Window does the same calls
	/// in the opposite order.
	/// </summary>
	public void CloseBuyGoldWindow(){
		Store_Window_Home.SetActive(true);
		HideStoreWindow ();
	}
	
	/// <summary>
	/// Deactivates the buy-gold window and both item lists but leaves the buy-plane and buy-prop
	/// parents as they are, then calls ButtonHideGameObjects.Reactive.
	/// </summary>
	public void HideStoreWindow(){
		Store_Window_BuyGold.SetActive(false);		
		Store_Window_BuyPlane_List.SetActive(false);
		Store_Window_BuyProp_List.SetActive(false);
		ButtonHideGameObjects.Reactive();
		
	}
	
	public void Close_Store_Window(){		
		HideStoreWindow ();
		Store_Window_Home.SetActive(true);
	}
	
	public void ShowPlaneInfoWindow(){
		ViewUI.SetActive(false);
		Store_Window_PlaneInfo.SetActive(true);
		// The hangar index is cast to PlaneType and compared by key, so every PlaneInfos entry
		// with the matching key is shown and all others hidden.
		string planeKey = PlayerData.TypeToKey((PlayerData.PlaneType)HangarControl.m_CurrentPlaneIndex);
		foreach(var w in PlaneInfos){
			string key = PlayerData.TypeToKey(w.m_Type);
			if(key==planeKey){
				w.gameObject.SetActive(true);
			}
			else {
				w.gameObject.SetActive(false);
			}
		}
	}
	
	public void ClosePlaneInfoWindow(){
		Store_Window_PlaneInfo.SetActive(false);
		hangarControl.UpdateButton ();
		ViewUI.SetActive(true);
	}
	
	public void Buy_1000_Gold(){
		ItemInfo.AddGold (1000);
	}
	
	public void Buy_5000_Gold(){
		ItemInfo.AddGold (5000);
	}
	
	public void Buy_10000_Gold(){
		ItemInfo.AddGold (10000);
	}
	
	public void Buy_50000_Gold(){
		ItemInfo.AddGold (50000);
	}
	
	public void BuyPlane(string Item_Key){
		ItemInfo.BuyPerpetualItem(Item_Key);
	}
	

	/// <summary>
	/// 重置游戏数据
	/// </summary>
	public void ResetData(){
		
		//将数据回复到最初始状态
		DataManager.InitData();
	}

	/// <summary>
	///开始武器的学习
	/// </summary>
	public void LoadStudyScence(){
		Application.LoadLevelAsync("Level_Study");
		Time.timeScale = 1;
	}


	/// <summary>
	/// 显示金币不够的提示窗口
	/// </summary>
	public void ShowGoldNotEnoughWindow(){
		NotEnough_Gold_Window.gameObject.SetActive(true);
	}

	/// <summary>
	/// 购买物品
	/// </summary>
	public void ShowConfirmWindow(){
		Confirm_Window.gameObject.SetActive(true);
	}

	/// <summary>
	/// 确定购买物品
	/// </summary>
	public void ConfirmBuyItem(){
		UIButtonPayEvent.current.Send();
	}

	public  void ClearData(){
		DataManager.InitData();
		Application.LoadLevel(1);
	}

	public void showConfitm_Clear_Data(){
		Confitm_Clear_Data.SetActive(true);
	}
	public void FirstInGame(){
		// Welcome reward of 888 gold, two more saved bombs and two each of Shield and HealthPots;
		// clearing FirstIn stops Start from opening FirstWindow again.
		DataManager.GetInstance().Value_Gold_Count += 888;
		int bomb = DataManager.GetSavedInt ("Key_Boom_Count");
		DataManager.SaveValue("Key_Boom_Count",bomb+2);
		DataManager.Shield+=2;
		DataManager.HealthPots+=2;
		UpdateGold();
		FirstIn = false;

		string key = "rewardbaoshi";
		string value = "888";
		string value2 = "gift";
		Operator.Instance().logEvent(key,value,value2);
	}

	/// <summary>
	/// 显示周下滑排行
	/// </summary>
	public void DropdownScores(){
		
		// A missing saved date falls back to 1/1/2012 before being parsed with Convert.ToDateTime,
		// which follows the current culture.
		string lastTime = DataManager.GetString("key_lastDropdown");
		if(string.IsNullOrEmpty(lastTime)){
			lastTime= "1/1/2012";
		}
		
		
		DateTime myDate = System.Convert.ToDateTime(lastTime);
		TimeSpan tsp = System.DateTime.Now - myDate;
		int dates = tsp.Days;
		
		
		// Each call creates a new GameObject carrying DownScores.
		GameObject down = new GameObject();
		down.AddComponent<DownScores>();
	}

	public void Evaluate(){
		PluginsManager.instance.DisplayEvaluationWindow();
	}

	public void ShowItemWindow(){
		// The item window appears only while the saved state is 0 or less; GetItem sets it to 1
		// and adds 1888 gold, so it is offered once.
		if(DataManager.GetSavedInt("Key_ZhiDanLiaoji_State") <= 0){
			ItemWindow.SetActive(true);
		}
	}

	public void GetItem(){
		DataManager.SaveValue("Key_ZhiDanLiaoji_State",1);
		DataManager.GetInstance().AddGold(1888);
	}

	/// <summary>
	/// 退出游戏
	/// </summary>
	public void QuitGame(){
		// Same session accounting as OnApplicationPause, done before Application.Quit.
		float last =Time.realtimeSinceStartup-DataConfigs.begintime;
		int seconds = (int) last;
		DataManager.GameDuration +=seconds;
		DataManager.LoginCount ++;
		string key = "log"+DataManager.LoginCount.ToString();
		string value =seconds.ToString();
		string value2 =DataManager.GameDuration.ToString();
		Operator.Instance().logEvent(key,value,value2);
		ConfirmQuitGameWindow.gameObject.SetActive(false);
		Application.Quit ();
	}
	
	public void CloseConfirmQuitGameWindow(){
		ConfirmQuitGameWindow.gameObject.SetActive(false);
	}
	
	public void ShowConfirmQuitGameWindow(){
		ConfirmQuitGameWindow.gameObject.SetActive(true);
	}

	/// <summary>
	/// Hides the store windows first, then opens the tab for ID: 2 hangar, 3 store, 4 rank; 1 and
	/// any other value open no tab.
	/// </summary>
	public void SwitchSubUI(int ID){
		HideStoreWindow ();
		switch (ID) {
			case 1:
			break;
			case 2:
				TabHangarToggle.OnClick();
			// Until DestroyMaskUI sets FirstStrengthen_Fail, opening the hangar shows the first
			// plane and spawns a guide mask whose click runs TrialStrengthen and then
			// DestroyMaskUI, in the order they are added.
			if(!DataManager.FirstStrengthen_Fail){
				HangarControl.instance.ShowFirstPlane();
				MaskUI= (GameObject)GameObject.Instantiate(MaskUI, Vector3.zero, Quaternion.identity);
				EventDelegate.Add(MaskUI.GetComponentInChildren<UIEventTrigger>().onClick, HangarControl.instance.TrialStrengthen);
				EventDelegate.Add(MaskUI.GetComponentInChildren<UIEventTrigger>().onClick,DestroyMaskUI);
			}
			break;
			case 3:
				TabStoreToggle.OnClick();
			break;
			case 4:
				TabRankToggle.OnClick();
			break;
			default:
			break;
		}
	}
	
	/// <summary>
	/// 销毁引导遮罩
	/// </summary>
	public void DestroyMaskUI(){
		DataManager.FirstStrengthen_Fail = true;
		GameObject.DestroyImmediate(MaskUI);
	}

	public void ShowUnlockPlaneSuccessWindow(int PlaneIndex){	
		HangarControl.instance.ViewUI.gameObject.SetActive(false);
		UnlockPlaneSuccessWindow.SetActive(true);
		// Only indices 1 to 3 fill the labels; any other index shows the window with whatever text
		// the labels already hold.
		switch (PlaneIndex) {
		case 1:
			PlaneDescribe.text = "巨大的攻击范围,无与伦比的火力,熟手飞行员标配";
			PlaneProperty.text="提升关卡中水晶获取数量,强化到Lv3可获得僚机";
			PlaneMaxLevel.text="L v 4";
			break;
		case 2:
			PlaneDescribe.text = "特种部队的装备,装备了最新的激光武器,威力惊人";
			PlaneProperty.text="延长超级火力持续时间,强化到Lv4可获得僚机";
			PlaneMaxLevel.text="L v 5";
			break;
		case 3:
			PlaneDescribe.text = "只有战功卓著的王牌飞行员才能配备的超级战机,死神就是他们的代号";
			PlaneProperty.text="提升炸弹的攻击力,强化到Lv4可获得僚机";
			PlaneMaxLevel.text="L v 5";
			break;
		default:
			break;
		}
	}
	public UILabel PlaneDescribe;
	public UILabel PlaneProperty;
	public UILabel PlaneMaxLevel;
	public GameObject MaskUI;

}
