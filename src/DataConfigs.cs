/// <summary>
/// Run state shared between scenes, and the fixed tables of levels and planes.
/// </summary>
public static class DataConfigs
{
	#region 关卡
	/// <summary>
	/// Level scenes: 0-4 Easy, 5-9 Normal (Normal = Easy index + 5).
	/// </summary>
	public static string[] LevelName = new string[] {
		"Level_01_Easy", "Level_02_Easy", "Level_03_Easy", "Level_04_Easy", "Level_05_Easy",
		"Level_01_Normal", "Level_02_Normal", "Level_03_Normal", "Level_04_Normal", "Level_05_Normal"
	};

	/// <summary>
	/// Index of a level scene in LevelName, -1 for any other scene.
	/// </summary>
	public static int GetLevelID(string levelName)
	{
		return System.Array.IndexOf(LevelName, levelName);
	}

	public static int CurrentLevelNum;
	public static int LastLevelNum;
	public static DifficultyType CurrentDifficulty;
	// Main menu tab to open: 1 level map, 2 hangar, 3 store, 4 ranking.
	public static int MainUIID = 1;
	public static bool MainUIFirstIN;
	// Level (pass-through) mode, the only mode the game opens; false would be the endless mode.
	public static bool GoThroughPass = true;
	#endregion

	#region 本局状态
	public static int CurrentFirePower;
	public static int CurrentStorageBulletType = -1;
	public static int maxLianji;
	public static int LifeNum = 2;
	public static bool GoldUpAttribute;
	public static bool AutoBoomAttribute;
	public static bool WeiXingAttribute;
	public static int BuyReviveNum;
	public static int UsetBoomCount;
	public static int BuytBoomCount;
	// Items granted by one in-battle shield or health pot purchase.
	public static int BuyShieldCount = 3;
	public static int TotalRecord;
	public static float begintime;
	// Player health ratio at or below which the warning shows.
	public static float HealthWarnning = 0.3f;
	public static double ShowEvaluateUITimeCDhours = 24;
	#endregion

	#region Boss
	public static float BeginFightBossSencond;
	public static float EndFightBossSencond;

	/// <summary>
	/// The standard is a boss killed within 60 seconds of its appearing.
	/// </summary>
	public static bool PassStandarOfFightingBoss()
	{
		float duration = EndFightBossSencond - BeginFightBossSencond;
		return duration > 0 && duration <= 60;
	}
	#endregion

	#region 战机 (index = PlayerData.PlaneType)
	public static string[] PlaneName = new string[] { "直弹战机", "散弹战机", "激光战机", "弯曲激光战机" };
	// Price in yuan of the carrier purchase (AdroidBuyProps Fighter_2/4/6); plane 0 is never sold.
	public static string[] PlaneMoneyCost = new string[] { "0", "2", "4", "6" };
	public static int[,] PlaneCostGold = new int[,] { { 0 }, { 1000 }, { 2000 }, { 3000 } };
	// Gold to strengthen from level 0-3 (level 3 goes to the top level 4).
	public static int[,] StrengthenCostGold = new int[,] {
		{ 1000, 2000, 3000, 4000 },
		{ 2000, 3000, 4000, 5000 },
		{ 3000, 4000, 5000, 6000 },
		{ 4000, 5000, 6000, 7000 }
	};
	public static int[] BoomMaxCount = new int[] { 5, 5, 5, 5 };
	static float[] PlaneBlood = new float[] { 500, 400, 600, 800 };
	public static float playerHealthPoint;

	public static void SetBlood(int planeType)
	{
		playerHealthPoint = PlaneBlood[planeType];
	}
	#endregion
}
