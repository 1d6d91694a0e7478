using UnityEngine;

/// <summary>
/// The player's save: every value lives in PlayerPrefs under the raw key the game names, so code
/// that reads PlayerPrefs directly sees the same data.
/// </summary>
public class DataManager
{
	static DataManager mInstance;

	public static DataManager GetInstance()
	{
		if (mInstance == null)
		{
			mInstance = new DataManager();
		}
		return mInstance;
	}

	#region 存取
	public static int GetSavedInt(string key)
	{
		return PlayerPrefs.GetInt(key);
	}

	public static int GetInt(string key)
	{
		return PlayerPrefs.GetInt(key);
	}

	public static string GetString(string key)
	{
		return PlayerPrefs.GetString(key);
	}

	public static void SaveValue(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	public static void SaveValue(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	static bool GetBool(string key)
	{
		return PlayerPrefs.GetInt(key) == 1;
	}

	static void SaveBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}
	#endregion

	#region 保存的状态
	public static int BoomCount { get { return GetSavedInt("Key_Boom_Count"); } set { SaveValue("Key_Boom_Count", value); } }
	public static int HealthPots { get { return GetSavedInt("Key_HealthPots_Count"); } set { SaveValue("Key_HealthPots_Count", value); } }
	public static int Shield { get { return GetSavedInt("Key_Shield_Count"); } set { SaveValue("Key_Shield_Count", value); } }
	public static bool SoundState { get { return GetBool("Key_SoundState"); } set { SaveBool("Key_SoundState", value); } }
	public static bool MusicState { get { return GetBool("Key_MusicState"); } set { SaveBool("Key_MusicState", value); } }
	public static bool LeftButtonIsRight { get { return GetBool("Key_LeftButtonIsRight"); } set { SaveBool("Key_LeftButtonIsRight", value); } }
	// The magnet owned for good; the prep-window magnet (Key_GoldCitie_Count) lasts one run.
	public static bool IsGetCiTie { get { return GetBool("Key_IsGetCiTie"); } set { SaveBool("Key_IsGetCiTie", value); } }
	public static bool TryoutedCiTie { get { return GetBool("Key_TryoutedCiTie"); } set { SaveBool("Key_TryoutedCiTie", value); } }
	public static bool FirstStrengthen_Fail { get { return GetBool("Key_FirstStrengthen_Fail"); } set { SaveBool("Key_FirstStrengthen_Fail", value); } }
	public static bool IsFirstGame { get { return GetBool("Key_IsFirstGame"); } set { SaveBool("Key_IsFirstGame", value); } }
	public static bool showEvaluateUI { get { return GetBool("Key_showEvaluateUI"); } set { SaveBool("Key_showEvaluateUI", value); } }
	public static bool IsOpenTheGate { get { return GetBool("Key_IsOpenTheGate"); } set { SaveBool("Key_IsOpenTheGate", value); } }
	public static int LoginCount { get { return GetSavedInt("Key_LoginCount"); } set { SaveValue("Key_LoginCount", value); } }
	public static int GameDuration { get { return GetSavedInt("Key_GameDuration"); } set { SaveValue("Key_GameDuration", value); } }
	public static string LastLoginTime { get { return GetString("Key_LastLoginTime"); } set { SaveValue("Key_LastLoginTime", value); } }
	#endregion

	/// <summary>
	/// The id of the device the save was made on; FirstScenceUI wipes the save when it differs.
	/// </summary>
	public static string GetDeviceUniqueIdentifier()
	{
		return GetString("Key_DeviceUniqueIdentifier");
	}

	/// <summary>
	/// A new player's save: plane 0 owned and equipped, planes 1-3 locked (-1), no wingman, level 1
	/// open, no gold, items or best scores.
	/// </summary>
	public static void InitData()
	{
		SaveValue("Key_Plane_ZHIDAN", 1);
		SaveValue("Key_Plane_SANDAN", -1);
		SaveValue("Key_Plane_ZHIJIGUANG", -1);
		SaveValue("Key_Plane_WANJIGUANG", -1);
		SaveValue("Key_CurrentPlaneType", (int)PlayerData.PlaneType.ZHIDAN);
		SaveValue("key_FirstPlaneLevel", 0);
		SaveValue("key_SecondPlaneLevel", 0);
		SaveValue("key_ThirdPlaneLevel", 0);
		SaveValue("key_FourthPlaneLevel", 0);

		SaveValue("Key_Liaoji_ZhiXianDaoDanLiaoJi", -1);
		SaveValue("Key_Liaoji_ZhuiZongDaoDanLiaoJi", -1);
		SaveValue("Key_Liaoji_ZhiXianJiGuangLiaoJI", -1);
		SaveValue("Key_Liaoji_ZhuiZongJiGuangLiaoJI", -1);
		SaveValue("Key_CurrentLiaoJiType", (int)PlayerData.LiaojiType.None);

		SaveValue("Key_Gold_Count", 0);
		SaveValue("Key_Diamond_Count", 0);
		SaveValue("AdWallGold", 0);
		BoomCount = 0;
		HealthPots = 0;
		Shield = 0;
		SaveValue("Key_Boom_Max_Count", 3);
		SaveValue("Key_AutoBoom_Count", 0);
		SaveValue("Key_GoldCountUp_Count", 0);
		SaveValue("Key_GoldCitie_Count", 0);
		SaveValue("Key_FANGYUWEIXING", -1);
		SaveValue("Key_ZhiDanLiaoji_State", 0);
		SaveValue("key_lastShowEvaluateUITime", string.Empty);

		SoundState = true;
		MusicState = true;
		LeftButtonIsRight = false;
		IsGetCiTie = false;
		TryoutedCiTie = false;
		FirstStrengthen_Fail = false;
		IsFirstGame = true;
		showEvaluateUI = true;

		LevelScoreManager.InitData();
		LevelManager.GetInstance().CurrentHighestLevelOfPassed = 1;
		PlaneLevelControl.Instance().InitLevel();
		SaveValue("Key_DeviceUniqueIdentifier", PlatformPlugin.m_Plugins.GetDeviceUniqueIdentifier());
	}

	/// <summary>
	/// Seeds the ranking percent tables: 6 Easy rows and 5 Normal rows (AllPercentInfos.intit),
	/// each the scores at 20/40/60/80/100 percent.
	/// </summary>
	public static void initPercentInfo()
	{
		int[][] data = new int[11][];
		for (int i = 0; i < data.Length; i++)
		{
			data[i] = new int[] { 5000, 10000, 20000, 40000, 80000 };
		}
		SaveValue("Key_AllPercentInfos", new AllPercentInfos(data).ToJSON().serialized);
	}

	#region 货币与道具
	public int Value_Gold_Count
	{
		get { return GetSavedInt("Key_Gold_Count"); }
		set { SaveValue("Key_Gold_Count", value); }
	}

	public void AddGold(int count)
	{
		Value_Gold_Count += count;
	}

	/// <summary>
	/// Takes the gold only when there is enough; otherwise nothing changes.
	/// </summary>
	public bool CostGold(int count)
	{
		if (count > Value_Gold_Count)
			return false;
		Value_Gold_Count -= count;
		return true;
	}

	public bool CostDiamond(int count)
	{
		int diamond = GetSavedInt("Key_Diamond_Count");
		if (count > diamond)
			return false;
		SaveValue("Key_Diamond_Count", diamond - count);
		return true;
	}

	/// <summary>
	/// Owned when the saved value is above 0 (planes: -1 locked, 1 or more owned).
	/// </summary>
	public bool GetPerpetualItemState(string key)
	{
		return GetSavedInt(key) > 0;
	}

	public int GetDisposableItemCount(string key)
	{
		return GetSavedInt(key);
	}
	#endregion
}
