using System;

/// <summary>
/// The current level as the menus and levels show it, and the daily login streak.
/// </summary>
public static class Global
{
	// Scene the loading screen loads next.
	public static string loadLevelName;

	/// <summary>
	/// Level 1-5 within its difficulty: CurrentLevelNum 0-4 Easy, 5-9 Normal.
	/// </summary>
	public static int GetLevel()
	{
		return DataConfigs.CurrentLevelNum % 5 + 1;
	}

	/// <summary>
	/// Mission number 1-10 over both difficulties.
	/// </summary>
	public static int GetNormalLevel()
	{
		return DataConfigs.CurrentLevelNum + 1;
	}

	public static DifficultyType GetDifficulty()
	{
		return DataConfigs.CurrentLevelNum >= 5 ? DifficultyType.Normal : DifficultyType.Easy;
	}

	public static string GetDifficultyString()
	{
		return GetDifficulty() == DifficultyType.Easy ? "简单" : "困难";
	}

	/// <summary>
	/// Counts consecutive login days in Key_SeriesLoginDays against the saved last login: the same
	/// day keeps the count, the next day adds one, a longer gap (or none saved) starts again at 1.
	/// </summary>
	public static void HandleSeriesLoginDays(string time)
	{
		int days = 1;
		string last = DataManager.LastLoginTime;
		if (!string.IsNullOrEmpty(last))
		{
			int gap = (Convert.ToDateTime(time).Date - Convert.ToDateTime(last).Date).Days;
			if (gap == 0)
				days = Math.Max(DataManager.GetSavedInt("Key_SeriesLoginDays"), 1);
			else if (gap == 1)
				days = DataManager.GetSavedInt("Key_SeriesLoginDays") + 1;
		}
		DataManager.SaveValue("Key_SeriesLoginDays", days);
	}
}
