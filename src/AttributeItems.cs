/*
 * Runs the pre-level prop window: it shows how many bombs, health pots and shields the player
 * owns, sells props, and starts the chosen level. OnEnable resets the window each time it opens
 * and refreshes the count labels. Each Buy method changes saved values in DataManager and, where
 * counts are shown, calls UpdatePropCount again. The one-run items (CiTie, gold-up, WeiXing,
 * auto-bomb) are saved as flags that StartGame reads into DataConfigs and then clears, so each
 * purchase covers a single run. The Start*Game methods choose the level index and difficulty, then
 * hand off to StartGame.
 */
using UnityEngine;

//用来设定一关的 购买道具
public class AttributeItems : MonoBehaviour
{

    public UILabel[] m_BoomCountLabel;
    public UILabel[] m_HealthPotsCountLabel;
    public UILabel[] m_ShieldCountLabel;

    public GameObject ChooseLevel_Window;
    public GameObject ViewUI;
    public UIToggle TabHangarToggle;
    public UISprite PlaneIconSprite;
    public UISprite LiaojiIconSprite;
    public UIImageButton Difficulty_Button;
    public GameObject LockSprite;

    [HideInInspector]
    public static AttributeItems Instance;

    public GameObject PropsItem3;
    public GameObject PropsItem4;

    /// <summary>
    /// Bombs bought since the window last opened, 3 per purchase; OnEnable sets it back to 0 and
    /// StartGame reports it.
    /// </summary>
    public int BuyBoomCount;
    /// <summary>
    /// On each enable these are shown and set facing front at zero rotation.
    /// </summary>
    public GameObject[] ShowButtons;
    /// <summary>
    /// On each enable these are turned 90 degrees on Y, rewound and hidden, ready to be flipped in
    /// again.
    /// </summary>
    public GameObject[] hideButtons;

    /// <summary>
    /// Set by StartGame so that repeated taps on any Start*Game button do nothing while the loading
    /// scene is coming up.
    /// </summary>
    private bool load;
    void Awake()
    {
        Instance = this;
        // Makes sure the view panel starts hidden.
        if (ViewUI)
        {
            if (ViewUI.activeSelf)
                ViewUI.SetActive(false);
        }
    }

    /// <summary>
    /// Refreshes every count label; a count of zero turns its label red, any other value white.
    /// </summary>
    public void UpdatePropCount()
    {
        int BoomCount = DataManager.GetSavedInt("Key_Boom_Count");
        foreach (UILabel bcountlabel in m_BoomCountLabel)
        {
            bcountlabel.text = "数量: " + BoomCount.ToString();

            if (BoomCount == 0)
            {
                bcountlabel.color = Color.red;
            }
            else
            {
                bcountlabel.color = Color.white;
            }
        }

        int healthPotsCount = DataManager.HealthPots;
        foreach (UILabel bcountlabel in m_HealthPotsCountLabel)
        {
            bcountlabel.text = "数量: " + healthPotsCount.ToString();

            if (healthPotsCount == 0)
            {
                bcountlabel.color = Color.red;
            }
            else
            {
                bcountlabel.color = Color.white;
            }
        }

        int shieldCount = DataManager.Shield;
        foreach (UILabel bcountlabel in m_ShieldCountLabel)
        {
            bcountlabel.text = "数量: " + shieldCount.ToString();

            if (shieldCount == 0)
            {
                bcountlabel.color = Color.red;
            }
            else
            {
                bcountlabel.color = Color.white;
            }
        }

    }

    void OnEnable()
    {
        BuyBoomCount = 0;
        load = false;


        // Only one of the two prop slots is shown, depending on the IsGetCiTie flag.
        if (DataManager.IsGetCiTie)
        {
            PropsItem3.SetActive(true);
            PropsItem4.SetActive(false);
        }
        else
        {
            PropsItem3.SetActive(false);
            PropsItem4.SetActive(true);
        }

        UpdatePropCount();

        foreach (GameObject go in ShowButtons)
        {
            go.SetActive(true);

            go.transform.localEulerAngles = new Vector3(0, 0, 0);
        }

        foreach (GameObject go in hideButtons)
        {
            go.transform.localEulerAngles = new Vector3(0, 90, 0);

            // Only active objects have their child tween rewound, so a flip animation starts from
            // its first frame the next time it plays.
            if (go.activeSelf)
            {
                UITweener tw = go.GetComponentInChildren<UITweener>();

                if (tw != null)
                {
                    tw.ResetToBeginning();
                    tw.tweenFactor = 0;
                }
            }

            go.SetActive(false);
        }

        // Turns each child collider off and on again; a collider that was enabled ends up enabled.
        Collider[] colliders = GetComponentsInChildren<Collider>();
        foreach (Collider c in colliders)
        {
            c.enabled = false;
            c.enabled = true;
        }


    }


    public void BuyBoom()
    {
        TalkingDataManager.OnPurchase("Boom", 3, 2000.0);

        Operator.Instance().logEvent("consumebaoshi", JewelCostTab.GetInstance().Boom_3.ToString(), "boom");

        // For example, a saved count of 5 becomes 8, and BuyBoomCount grows by the same 3.
        BuyBoomCount += 3;

        int boomCount = DataManager.GetSavedInt("Key_Boom_Count");

        DataManager.SaveValue("Key_Boom_Count", boomCount + 3);

        UpdatePropCount();

        TalkingDataManager.BuyBombEvent();
    }

    public void BuyCitie()
    {
        // Only acts while the saved flag is 0 or below, so a second purchase before a run changes
        // nothing.
        if (DataManager.GetSavedInt("Key_GoldCitie_Count") <= 0)
        {
            TalkingDataManager.OnPurchase("CiTie", 1, 50);
            DataManager.SaveValue("Key_GoldCitie_Count", 1);

        }
    }

    public void BuyGoldUp()
    {
        if (DataManager.GetSavedInt("Key_GoldCountUp_Count") <= 0)
        {
            DataManager.SaveValue("Key_GoldCountUp_Count", 1);
        }
    }

    public void BuyWeiXing()
    {
        if (DataManager.GetSavedInt("Key_FANGYUWEIXING") <= 0)
        {
            TalkingDataManager.OnPurchase("WeiXing", 2, 800);

            // Any value of 1 or more makes StartGame turn on the WeiXing attribute; StartGame then
            // stores -1.
            DataManager.SaveValue("Key_FANGYUWEIXING", 2);
        }
    }

    public void BuyAutoBoom()
    {
        if (DataManager.GetSavedInt("Key_AutoBoom_Count") <= 0)
        {
            TalkingDataManager.OnPurchase("AutoBoom", 1, 600);
            Debug.Log("auto:" + Global.loadLevelName);
            // Sets the auto-bomb flag for the next run and also adds one bomb to the saved bomb
            // count.
            DataManager.SaveValue("Key_AutoBoom_Count", 2);
            int boomCount = DataManager.GetSavedInt("Key_Boom_Count");
            DataManager.SaveValue("Key_Boom_Count", boomCount + 1);
        }
    }

    public void BuyBoomToMax()
    {
        // Overwrites the saved bomb count with the current maximum instead of adding to it.
        DataManager.SaveValue("Key_Boom_Count", PlayerData.GetCurrentMaxBoomNum());
    }

    public void BuyHealthPots()
    {
        TalkingDataManager.OnPurchase("HealthPots", 3, 2000.0);

        Operator.Instance().logEvent("consumebaoshi", JewelCostTab.GetInstance().HealthPots_3.ToString(), "health");

        //已经血瓶+3

        DataManager.HealthPots += 3;

        UpdatePropCount();

        Debug.Log("成功购买三个血瓶");
    }

    public void BuyShield()
    {
        Operator.Instance().logEvent("consumebaoshi", JewelCostTab.GetInstance().Shield_3.ToString(), "shield");

        DataManager.Shield += 3;

        UpdatePropCount();

        Debug.Log("成功购买三个护盾");
    }

    /// <summary>
    /// Takes the run flags out of saved data, then clears them, so each flag lasts for one run
    /// only. The flags must be read before they are reset to 0 or -1, or the run would start
    /// without them. Per-run state is also reset here: fire power, stored bullet type, best combo
    /// and lives.
    /// </summary>
    public void StartGame()
    {
        load = true;
        Application.LoadLevelAsync("LoadingScence");

        DataConfigs.CurrentFirePower = 0;
        DataConfigs.CurrentStorageBulletType = -1;

        DataConfigs.maxLianji = 0;
        // A saved value of 1 or more counts as bought.
        DataConfigs.GoldUpAttribute = DataManager.GetSavedInt("Key_GoldCountUp_Count") >= 1 ? true : false;
        DataConfigs.AutoBoomAttribute = DataManager.GetSavedInt("Key_AutoBoom_Count") >= 1 ? true : false;
        DataConfigs.WeiXingAttribute = DataManager.GetSavedInt("Key_FANGYUWEIXING") >= 1 ? true : false;
        GameUIControl.FirstCitie = DataManager.GetSavedInt("Key_GoldCitie_Count") >= 1 ? true : false;

        //每次开始游戏之后 将 自动炸弹和财政增幅的值归零
        DataManager.SaveValue("Key_AutoBoom_Count", 0);
        DataManager.SaveValue("Key_GoldCountUp_Count", 0);
        DataManager.SaveValue("Key_GoldCitie_Count", 0);
        DataManager.SaveValue("Key_FANGYUWEIXING", -1);

        DataConfigs.LifeNum = 2;

        MusicManager.MusicOn = DataManager.SoundState;

        TalkingDataManager.SendStartGameInfoToTalkingData(BuyBoomCount);
    }

    //简单关卡
    public void StartEasyGame()
    {
        if (load)
            return;

        // Indices 0 to 4 are the easy levels; a hard index is moved back by 5. For example, 7
        // becomes 2.
        DataConfigs.CurrentDifficulty = DifficultyType.Easy;

        if (DataConfigs.CurrentLevelNum >= 5)
            DataConfigs.CurrentLevelNum -= 5;
        Global.loadLevelName = DataConfigs.LevelName[DataConfigs.CurrentLevelNum];

        Debug.Log("当前关卡的名称是" + Global.loadLevelName);
        StartGame();
    }

    //困难关卡
    public void StartHardGame()
    {
        if (load)
            return;

        DataConfigs.CurrentDifficulty = DifficultyType.Normal;

        // An easy index 0 to 4 is moved up by the Normal enum's integer value times 5. Indices
        // above 4 are left as they are.
        if (DataConfigs.CurrentLevelNum <= 4)
            DataConfigs.CurrentLevelNum += (int)DataConfigs.CurrentDifficulty * 5;

        Global.loadLevelName = DataConfigs.LevelName[DataConfigs.CurrentLevelNum];
        StartGame();
    }

    public void StartNormalGame()
    {
        if (load)
            return;

        // Allows indices 0 to 9 only. Difficulty and Global.loadLevelName are not changed here.
        if (DataConfigs.CurrentLevelNum < 0 || DataConfigs.CurrentLevelNum > 9)                //索引越界
        {
            Debug.Log("关卡索引不合法");
            return;
        }

        StartGame();
    }

    public void CloseWindow()
    {
        // Activates the level-select window; this window itself is not deactivated here.
        ChooseLevel_Window.SetActive(true);
    }

    public void ToHangar()
    {
        CloseWindow();
        // Sends "OnClick" to the hangar tab toggle as if it had been clicked. DontRequireReceiver
        // means nothing is raised when no receiver exists.
        TabHangarToggle.gameObject.SendMessage("OnClick", gameObject, SendMessageOptions.DontRequireReceiver);
    }

    void OnDisable()
    {
        if (load)
            return;
    }


    public void updateCollider()
    {
        Collider[] colliders = GetComponentsInChildren<Collider>();
        foreach (Collider c in colliders)
        {
            c.enabled = false;
            c.enabled = true;
        }
    }
    public void ToShop()
    {
        // Tells the gold window which window to go back to, opens it, and then hides this prop
        // window.
        GoldWindow.CurrentWindow = SystemControl.instance.mGameUIControl.StartGamePropWindowAndroid;
        SystemControl.instance.mGameUIControl.BuyGoldWindow.SetActive(true);
        gameObject.SetActive(false);
    }
}
