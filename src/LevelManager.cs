/// <summary>
/// Level progress: how many levels are open on the level map, saved under
/// Key_HighestLevelOfPassed.
/// </summary>
public class LevelManager
{
	static LevelManager mInstance;

	public static LevelManager GetInstance()
	{
		if (mInstance == null)
		{
			mInstance = new LevelManager();
		}
		return mInstance;
	}

	public int CurrentHighestLevelOfPassed
	{
		get { return DataManager.GetSavedInt("Key_HighestLevelOfPassed"); }
		set { DataManager.SaveValue("Key_HighestLevelOfPassed", value); }
	}
}
