/*
 * Runs at startup. Awake resets saved player data on first launch or when the stored device ID
 * differs from the platform's, then syncs the sound flags. Start keeps the object across scene
 * loads and records the login time. After 3 s it loads MainUI asynchronously and stops time. When
 * build index 1 loads, every tween in tweens plays.
 */
using UnityEngine;

public class FirstScenceUI : MonoBehaviour {
	public	UIStretch 	stretch;
	public	GameObject	sprite;
	public  UITweener[] tweens;
    public GameObject UIBackgroundSound;
	// Use this for initialization
	void Awake () {
        //初始化玩家数据
        int run = DataManager.GetSavedInt("Key_First_RUN");
        // Key_First_RUN is saved as 1 after initialisation, so any other stored value means first
        // launch and also sets the first-entry flags for the main UI.
        if (run != 1)
        {
            DataManager.InitData();
            DataManager.SaveValue("Key_First_RUN", 1);
            MainUIControl.FirstIn = true;
            DataConfigs.MainUIFirstIN = true;
        }
        string id = DataManager.GetDeviceUniqueIdentifier();
        // A device ID mismatch also resets data, but leaves the first-run flags alone.
        if (id != PlatformPlugin.m_Plugins.GetDeviceUniqueIdentifier())
        {
            DataManager.InitData();
        }
        SetMusic();
        PluginsManager.UploadOP();

        SystemControl.AutoDetectQuality();

	}
	// Use this for initialization
	void Start () {
		//始终存在的对象
		DontDestroyOnLoad(this.gameObject);
        Time.timeScale = 1;
        Invoke("LoadMainUI", 3);

        DataConfigs.begintime = Time.realtimeSinceStartup;
        string loginTime = System.DateTime.Now.ToString();
        Debug.Log("logintime:" + loginTime);
        // The same local time string is passed to HandleSeriesLoginDays and then saved as
        // LastLoginTime.
        Global.HandleSeriesLoginDays(loginTime);
        DataManager.LastLoginTime = loginTime;
	}
	
	public	void	LoadMainUI()
	{
		Application.LoadLevelAsync("MainUI");	
		// timeScale stays 0 after this until something sets it back, as LoadStudyScence does.
		Time.timeScale = 0.0f;
	}

    void OnLevelWasLoaded(int level)
    {
        // Tweens play only for the scene at build index 1, matched by index rather than by name.
        if (level == 1)
        {
            foreach (UITweener tweener in tweens)
            {
                tweener.PlayTween(true);
            }
        }
    }

	
	public	void	LoadStudyScence()
	{
        Application.LoadLevelAsync("Level_Study");
        Time.timeScale = 1.0f;		
	}
	
	public	bool	MatchIdentifier()
	{
		return false;
	}

	
	public	void	End()
	{
		//自身销毁
		Destroy (this.gameObject);
	}	
	
	/// <summary>
	/// Both the sound and the music flags take the system sound state from Operator.
	/// </summary>
	public	void	SetMusic()
	{
		bool state = true;

			state = Operator.Instance().GetSystemSoundState();
		
		DataManager.SoundState = state;
		DataManager.MusicState = state;
	}
}
