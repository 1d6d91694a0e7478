public class PlayerData{

	/// <summary>
	/// Upgrade cap checked by UpdateCurrentPlayerPlaneLevel. A saved level already above 5 is not
	/// equal to the cap, so it would still go up.
	/// </summary>
	public const int MaxPlaneLevel = 5;
	public static int MaxBoomNum = 5 ;
	#region 角色飞机 飞机的升级数据
	public enum PlaneType
	{
		ZHIDAN = 0,
		SANDAN = 1,
		ZHIJIGUANG = 2,
		WANJIGUANG =3
	}
	/// <summary>
	/// The saved int is cast to the enum without a check, so a value outside 0 to 3 gives a
	/// PlaneType that names no member.
	/// </summary>
	public static PlaneType GetCurrentPlayerPlane()
	{
		return (PlaneType)DataManager.GetSavedInt("Key_CurrentPlaneType");
	}
	/// <summary>
	/// Returns an empty string when the saved type is not one of the four fighters.
	/// </summary>
	public static string GetCurrentPlayerPlaneKey()
	{
		int type = DataManager.GetSavedInt("Key_CurrentPlaneType");
		string key = string.Empty;
		switch((PlaneType)type)
		{
		case PlaneType.SANDAN:
			key = "Key_Plane_SANDAN";
			break;
		case PlaneType.ZHIDAN:
			key = "Key_Plane_ZHIDAN";
			break;
		case PlaneType.ZHIJIGUANG:
			key = "Key_Plane_ZHIJIGUANG";
			break;
		case PlaneType.WANJIGUANG:
			key = "Key_Plane_WANJIGUANG";
			break;
		}
		return key;
	}

	public static string TypeToKey(PlaneType type)
	{
		string key = string.Empty;
		switch(type)
		{
		case PlaneType.SANDAN:
			key = "Key_Plane_SANDAN";
			break;
		case PlaneType.ZHIDAN:
			key = "Key_Plane_ZHIDAN";
			break;
		case PlaneType.ZHIJIGUANG:
			key = "Key_Plane_ZHIJIGUANG";
			break;
		case PlaneType.WANJIGUANG:
			key = "Key_Plane_WANJIGUANG";
			break;
		}
		return key;
	}
	
	public static string TypeToKey(LiaojiType type)
	{
		string key = string.Empty;
		switch(type)
		{
		case LiaojiType.WANQUJIGUANG:
			key = "Key_Liaoji_ZhuiZongJiGuangLiaoJI";
			break;
		case LiaojiType.ZHIXIANDAODAN:
			key = "Key_Liaoji_ZhiXianDaoDanLiaoJi";
			break;
		case LiaojiType.ZHIXIANJIGUANG:
			key = "Key_Liaoji_ZhiXianJiGuangLiaoJI";
			break;
		case LiaojiType.ZHUIZONGDAODAN:
			key = "Key_Liaoji_ZhuiZongDaoDanLiaoJi";
			break;
		case LiaojiType.None:
			key = string.Empty;
			break;
		}
		return key;
	}
	
	/// <summary>
	/// Must be the reverse of TypeToKey(PlaneType).
	/// </summary>
	public static void SetCurrentPlayerPlane(string PlaneKey)
	{
		switch(PlaneKey)
		{
		case "Key_Plane_SANDAN":
			DataManager.SaveValue("Key_CurrentPlaneType",(int)PlaneType.SANDAN);
			break;
			
		case "Key_Plane_ZHIDAN":
			DataManager.SaveValue("Key_CurrentPlaneType",(int)PlaneType.ZHIDAN);
			break;
			
		case "Key_Plane_ZHIJIGUANG":
			DataManager.SaveValue("Key_CurrentPlaneType",(int)PlaneType.ZHIJIGUANG);
			break;
			
		case "Key_Plane_WANJIGUANG":
			DataManager.SaveValue("Key_CurrentPlaneType",(int)PlaneType.WANJIGUANG);
			break;
			
		default:
			UnityEngine.Debug.LogWarning("Key is Not Key For Plane");
			break;
		}
	}
	
	
	public static void UpdateCurrentPlayerPlaneLevel(string key)
	{
		int level = DataManager.GetSavedInt(key);
		if(level==MaxPlaneLevel)
			return;
		else level++;
		DataManager.SaveValue(key,level);
	}
	
	/// <summary>
	/// Reads its own "key_...PlaneLevel" keys, not the "Key_Plane_..." keys that
	/// UpdateCurrentPlayerPlaneLevel raises. Returns 0 for an unknown type.
	/// </summary>
	public static int GetCurrentPlayerLevel()
	{
		int type = DataManager.GetSavedInt("Key_CurrentPlaneType");
		switch((PlaneType)type)
		{
		case PlaneType.ZHIDAN:
			return DataManager.GetSavedInt("key_FirstPlaneLevel");
		case PlaneType.SANDAN:
			return DataManager.GetSavedInt("key_SecondPlaneLevel");
		case PlaneType.ZHIJIGUANG:
			return DataManager.GetSavedInt("key_ThirdPlaneLevel");
		case PlaneType.WANJIGUANG:
			return DataManager.GetSavedInt("key_FourthPlaneLevel");
		}
		return 0;
	}
	
	/// <summary>
	/// The saved plane type is used as an index into DataConfigs.BoomMaxCount, so that array needs
	/// one entry for each of the four types.
	/// </summary>
	public static int GetCurrentMaxBoomNum()
	{
		return DataConfigs.BoomMaxCount[(int)GetCurrentPlayerPlane()];
	}
	
	/// <summary>
	/// Adds one bomb slot and stops at MaxBoomNum. Example: a saved 5 stays 5.
	/// </summary>
	public static void UpdateMaxBoomNum()
	{
		int maxCount = DataManager.GetSavedInt("Key_Boom_Max_Count");
		maxCount++;
		if(maxCount>MaxBoomNum)
			maxCount = MaxBoomNum;
		DataManager.SaveValue("Key_Boom_Max_Count",maxCount);
	}
	
	#endregion
	#region 角色辽姬
	/// <summary>
	/// 角色辽姬.
	/// </summary>
	public enum LiaojiType
	{
		/// <summary>
		/// None (-1) maps to an empty key in TypeToKey. The current-wingman getters return 0 or an
		/// empty string for it.
		/// </summary>
		None = -1,
		ZHIXIANDAODAN = 0,
		ZHUIZONGDAODAN = 1,
		ZHIXIANJIGUANG = 2,
		WANQUJIGUANG = 3,
	}

	/// <summary>
	/// Gets the current player liaoji.
	/// </summary>
	/// <returns>The current player liaoji.</returns>
	public static LiaojiType GetCurrentLiaojiType()
	{
		return (LiaojiType)DataManager.GetSavedInt("Key_CurrentLiaoJiType");
	}
	
	public static int GetCurrentLiaojiPowerLevel()
	{
		int type = DataManager.GetSavedInt("Key_CurrentLiaoJiType");
		int level = 0;
		switch((LiaojiType)type)
		{
		// WANQUJIGUANG uses the key that has ZhuiZong in its name. SetCurrentLiaoji maps that same
		// key back to 3, so the two mappings stay in step.
		case LiaojiType.WANQUJIGUANG:
			level = DataManager.GetSavedInt("Key_Liaoji_ZhuiZongJiGuangLiaoJI");
			break;
		case LiaojiType.ZHIXIANDAODAN:
			level = DataManager.GetSavedInt("Key_Liaoji_ZhiXianDaoDanLiaoJi");
			break;
		case LiaojiType.ZHIXIANJIGUANG:
			level = DataManager.GetSavedInt("Key_Liaoji_ZhiXianJiGuangLiaoJI");
			break;
		case LiaojiType.ZHUIZONGDAODAN:
			level = DataManager.GetSavedInt("Key_Liaoji_ZhuiZongDaoDanLiaoJi");
			break;
		}

		return level;
	}
	/// <summary>
	/// Gets the current player liaoji key.
	/// </summary>
	/// <returns>The current player liaoji key.</returns>
	public static string GetCurrentPlayerLiaojiKey()
	{
		int type = DataManager.GetSavedInt("Key_CurrentLiaoJiType");
		string key = string.Empty;
		switch((LiaojiType)type)
		{
		case LiaojiType.ZHIXIANDAODAN:
			key = "Key_Liaoji_ZhiXianDaoDanLiaoJi";
			break;
		case LiaojiType.ZHUIZONGDAODAN:
			key = "Key_Liaoji_ZhuiZongDaoDanLiaoJi";
			break;
		case LiaojiType.ZHIXIANJIGUANG:
			key = "Key_Liaoji_ZhiXianJiGuangLiaoJI";
			break;
		case LiaojiType.WANQUJIGUANG:
			key = "Key_Liaoji_ZhuiZongJiGuangLiaoJI";
			break;
		}
		return key;
	}
	
	public static string GetCurrentPlayerLiaojiSpriteName()
	{
		int type = DataManager.GetSavedInt("Key_CurrentLiaoJiType");
		string key = string.Empty;
		switch((LiaojiType)type)
		{
		case LiaojiType.ZHIXIANDAODAN:
			key = "l1";
			break;
		case LiaojiType.ZHUIZONGDAODAN:
			key = "l2";
			break;
		case LiaojiType.ZHIXIANJIGUANG:
			key = "l3";
			break;
		case LiaojiType.WANQUJIGUANG:
			key = "l4";
			break;
		}
		return key;
	}
	
	public static int GetLiaojiLevel(string liaojiKey)
	{
		return DataManager.GetSavedInt(liaojiKey);
	}
	
	/// <summary>
	/// Must be the reverse of GetCurrentPlayerLiaojiKey. Keys not in the list only log a warning
	/// and leave the current wingman as it was.
	/// </summary>
	public static void SetCurrentLiaoji(string LiaojiKey)
	{
		switch(LiaojiKey)
		{
		case "Key_Liaoji_ZhiXianDaoDanLiaoJi":
			DataManager.SaveValue("Key_CurrentLiaoJiType",(int)LiaojiType.ZHIXIANDAODAN);
			break;
			
		case "Key_Liaoji_ZhuiZongDaoDanLiaoJi":
			DataManager.SaveValue("Key_CurrentLiaoJiType",(int)LiaojiType.ZHUIZONGDAODAN);
			break;
			
		case "Key_Liaoji_ZhiXianJiGuangLiaoJI":
			DataManager.SaveValue("Key_CurrentLiaoJiType",(int)LiaojiType.ZHIXIANJIGUANG);
			break;
			
		case "Key_Liaoji_ZhuiZongJiGuangLiaoJI":
			DataManager.SaveValue("Key_CurrentLiaoJiType",(int)LiaojiType.WANQUJIGUANG);
			break;
			
		default:
			UnityEngine.Debug.LogWarning("Key is Not Key For Liaoji");
			break;
		}
	}
	
	#endregion
}
