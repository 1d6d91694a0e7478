/// <summary>
/// Upgrade levels of the four planes, saved under key_FirstPlaneLevel .. key_FourthPlaneLevel, and
/// the power each level gives.
/// </summary>
public class PlaneLevelControl
{
	static PlaneLevelControl mIns;

	public static PlaneLevelControl Instance()
	{
		if (mIns == null)
		{
			mIns = new PlaneLevelControl();
			mIns.InitLevel();
		}
		return mIns;
	}

	public int FirstPlaneLevel;
	public int SecondPlaneLevel;
	public int ThirdPlaneLevel;
	public int FourthPlaneLevel;
	// Levels by plane index 0-3.
	public int[] Levels = new int[4];

	/// <summary>
	/// Power by level 0-4, as the hangar labels show it: attack bars (HangarControl.NewAttackLevel)
	/// over their level 0 value for the bullets and lasers, super fire 10 s plus 1/1.5/2/3/4 s, bomb
	/// power plus 10/12/14/17/20 %.
	/// </summary>
	static PlaneLevel[] LevelPowers = new PlaneLevel[] {
		new PlaneLevel { FirstPlaneBulletPower = 1f, SecondPlaneBulletPower = 1f, UniBulletPowerPercent = 1f, SuperPowerDuration = 11f, BombPowerPlus = 1.1f },
		new PlaneLevel { FirstPlaneBulletPower = 1.5f, SecondPlaneBulletPower = 1.33f, UniBulletPowerPercent = 1.25f, SuperPowerDuration = 11.5f, BombPowerPlus = 1.12f },
		new PlaneLevel { FirstPlaneBulletPower = 2f, SecondPlaneBulletPower = 1.33f, UniBulletPowerPercent = 1.5f, SuperPowerDuration = 12f, BombPowerPlus = 1.14f },
		new PlaneLevel { FirstPlaneBulletPower = 1.75f, SecondPlaneBulletPower = 1.83f, UniBulletPowerPercent = 2f, SuperPowerDuration = 13f, BombPowerPlus = 1.17f },
		new PlaneLevel { FirstPlaneBulletPower = 3f, SecondPlaneBulletPower = 2.33f, UniBulletPowerPercent = 2.5f, SuperPowerDuration = 14f, BombPowerPlus = 1.2f },
	};

	/// <summary>
	/// Reads the saved levels.
	/// </summary>
	public void InitLevel()
	{
		FirstPlaneLevel = DataManager.GetSavedInt("key_FirstPlaneLevel");
		SecondPlaneLevel = DataManager.GetSavedInt("key_SecondPlaneLevel");
		ThirdPlaneLevel = DataManager.GetSavedInt("key_ThirdPlaneLevel");
		FourthPlaneLevel = DataManager.GetSavedInt("key_FourthPlaneLevel");
		SetLevels();
	}

	/// <summary>
	/// Copies the four level fields into Levels.
	/// </summary>
	public void SetLevels()
	{
		Levels[0] = FirstPlaneLevel;
		Levels[1] = SecondPlaneLevel;
		Levels[2] = ThirdPlaneLevel;
		Levels[3] = FourthPlaneLevel;
	}

	public PlaneLevel SetPlaneLevel(int level)
	{
		return LevelPowers[level];
	}
}
