/// <summary>
/// Keeps level scores in two layers. The static level_n_score fields hold the current run, with -1
/// meaning not yet played; GetTotalScore sums them and InitScore resets them. Each
/// Level_n_easy/hard_score property reads and writes a DataManager key, and its setter saves only
/// when the new value is higher than the stored one, so these hold best scores that can only rise.
/// For a known level, RecordScore writes the session field and the matching best-score property.
/// For example, a stored best of 900 and a recorded 700 leave the saved value at 900, while the
/// session field for that level becomes 700. Levels outside 1 to 5 are ignored by RecordScore, and
/// GetRecoredScore returns 0 for them. InitData is the only code here that can lower saved scores,
/// because it writes 0 straight to every key, the series highest score included. GetTotalScore
/// skips values that are not above zero, so levels 1200, -1 and 0 give a total of 1200.
/// </summary>
public class LevelScoreManager {

	public const string Key_1_easy_score = "Key_1_easy_score";
	public const string Key_2_easy_score = "Key_2_easy_score";
	public const string Key_3_easy_score = "Key_3_easy_score";
	public const string Key_4_easy_score = "Key_4_easy_score";
	public const string Key_5_easy_score = "Key_5_easy_score";

	public const string Key_1_hard_score = "Key_1_hard_score";
	public const string Key_2_hard_score = "Key_2_hard_score";
	public const string Key_3_hard_score = "Key_3_hard_score";
	public const string Key_4_hard_score = "Key_4_hard_score";
	public const string Key_5_hard_score = "Key_5_hard_score";

	public const string Key_highest_score = "Key_highest_score";

	#region singleton
	private static LevelScoreManager Instance;
	private LevelScoreManager () { }
	#endregion
	public static int level_1_score = -1;
	public static int level_2_score = -1;
	public static int level_3_score = -1;
	public static int level_4_score = -1;
	public static int level_5_score = -1;
	
	public static LevelScoreManager GetInstance()
	{
		lock(typeof(LevelScoreManager))
		{
			if(Instance == null)
			{
				Instance = new LevelScoreManager();
			}
			return Instance;
		}
	}
	
	public void RecordScore(int level,int score,DifficultyType type)
	{
		switch(level)
		{
		case 1:
			level_1_score = score;
			if(type==DifficultyType.Easy)
			{
				this.Level_1_easy_score = score;
			}else
			{
				this.Level_1_hard_score = score;
			}
			break;
		case 2:
			level_2_score = score;
			if(type==DifficultyType.Easy)
			{
				this.Level_2_easy_score = score;
			}
			else
			{
				this.Level_2_hard_score = score;				
			}
			break;
		case 3:
			level_3_score = score;
			if(type==DifficultyType.Easy)
			{
				this.Level_3_easy_score = score;
			}
			else
			{
				this.Level_3_hard_score = score;				
			}
			break;
		case 4:
			level_4_score = score;
			if(type==DifficultyType.Easy)
			{
				this.Level_4_easy_score = score;
			}else
			{
				this.Level_4_hard_score = score;
			}
			break;
		case 5:
			if(type==DifficultyType.Easy)
			{
				this.Level_5_easy_score = score;
			}
			else
			{
				this.Level_5_hard_score = score;				
			}
			level_5_score = score;
			break;
		}
	}

	public int GetRecoredScore(int level,DifficultyType type)
	{
		switch(level)
		{
		case 1:
			if(type==DifficultyType.Easy)
			{
				return Level_1_easy_score;
			}
			return Level_1_hard_score;
		case 2:
			if(type==DifficultyType.Easy)
			{
				return Level_2_easy_score;
			}
			return Level_2_hard_score;
		case 3:
			if(type==DifficultyType.Easy)
			{
				return Level_3_easy_score;
			}
			return Level_3_hard_score;
		case 4:
			if(type==DifficultyType.Easy)
			{
				return Level_4_easy_score;
			}
			return Level_4_hard_score;
		case 5:
			if(type==DifficultyType.Easy)
			{
				return Level_5_easy_score;
			}
			return Level_5_hard_score;
		}
		return 0;
	}
	public int GetTotalScore()
	{
		int total = 0;
		if(level_1_score>0)
		{
			total+=level_1_score;
		}
		if(level_2_score>0)
		{
			total+=level_2_score;
		}
		if(level_3_score>0)
		{
			total+=level_3_score;
		}
		if(level_4_score>0)
		{
			total+=level_4_score;
		}
		if(level_5_score>0)
		{
			total+=level_5_score;
		}
		return total;
	}
	public void InitScore()
	{
		level_1_score = -1;
		level_2_score = -1;
		level_3_score = -1;
		level_4_score = -1;
		level_5_score = -1;
	}


	public static void InitData()
	{
		DataManager.SaveValue(Key_1_easy_score,0);
		DataManager.SaveValue(Key_2_easy_score,0);
		DataManager.SaveValue(Key_3_easy_score,0);
		DataManager.SaveValue(Key_4_easy_score,0);
		DataManager.SaveValue(Key_5_easy_score,0);
		
		DataManager.SaveValue(Key_1_hard_score,0);
		DataManager.SaveValue(Key_2_hard_score,0);
		DataManager.SaveValue(Key_3_hard_score,0);
		DataManager.SaveValue(Key_4_hard_score,0);
		DataManager.SaveValue(Key_5_hard_score,0);
		
		DataManager.SaveValue(Key_highest_score,0);
	}
	
	public int Level_1_easy_score 
	{
		get
		{
			return DataManager.GetSavedInt(Key_1_easy_score);
		}
		set
		{
			if(value>Level_1_easy_score)
			DataManager.SaveValue(Key_1_easy_score,value);
		}
	}
	public int Level_2_easy_score 
	{
		get
		{
			return DataManager.GetSavedInt(Key_2_easy_score);
		}
		set
		{
			if(value>Level_2_easy_score)
			DataManager.SaveValue(Key_2_easy_score,value);
		}
	}
	public int Level_3_easy_score 
	{
		get
		{
			return DataManager.GetSavedInt(Key_3_easy_score);
		}
		set
		{
			if(value>Level_3_easy_score)
			DataManager.SaveValue(Key_3_easy_score,value);
		}
	}
	public int Level_4_easy_score 
	{
		get
		{
			return DataManager.GetSavedInt(Key_4_easy_score);
		}
		set
		{
			if(value>Level_4_easy_score)
			DataManager.SaveValue(Key_4_easy_score,value);
		}
	}
	public int Level_5_easy_score 
	{
		get
		{
			return DataManager.GetSavedInt(Key_5_easy_score);
		}
		set
		{
			if(value>Level_5_easy_score)
			DataManager.SaveValue(Key_5_easy_score,value);
		}
	}
	public int Level_1_hard_score 
	{
		get
		{
			return DataManager.GetSavedInt(Key_1_hard_score);
		}
		set
		{
			if(value>Level_1_hard_score)
			DataManager.SaveValue(Key_1_hard_score,value);
		}
	}
	public int Level_2_hard_score 
	{
		get
		{
			return DataManager.GetSavedInt(Key_2_hard_score);
		}
		set
		{
			if(value>Level_2_hard_score)
			DataManager.SaveValue(Key_2_hard_score,value);
		}
	}
	public int Level_3_hard_score 
	{
		get
		{
			return DataManager.GetSavedInt(Key_3_hard_score);
		}
		set
		{
			if(value>Level_3_hard_score)
			DataManager.SaveValue(Key_3_hard_score,value);
		}
	}
	public int Level_4_hard_score 
	{
		get
		{
			return DataManager.GetSavedInt(Key_4_hard_score);
		}
		set
		{
			if(value>Level_4_hard_score)
			DataManager.SaveValue(Key_4_hard_score,value);
		}
	}
	public int Level_5_hard_score 
	{
		get
		{
			return DataManager.GetSavedInt(Key_5_hard_score);
		}
		set
		{
			if(value>Level_5_hard_score)
			DataManager.SaveValue(Key_5_hard_score,value);
		}
	}
	public int Series_Level_Highest_Score
	{
		get
		{
			return DataManager.GetSavedInt(Key_highest_score);
		}
		set
		{
			if(value>Series_Level_Highest_Score)
				DataManager.SaveValue(Key_highest_score,value);
		}
	}
}
