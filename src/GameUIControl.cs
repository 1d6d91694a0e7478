/*
 * Runs the in-level HUD and its popup windows: it builds the left button panel, animates the score
 * and gold labels, opens and closes the pause, revive, score, evaluation and purchase windows, and
 * starts the scene load when a level ends. Awake publishes the instance through the static
 * instance field, and Start copies prefabs, the label panel, the UI camera and the combo display
 * into statics so the static DrawScoreMultipleLabel overloads can spawn floating labels. Most
 * windows pause the game through SystemControl and make Leftbutton unclickable, and
 * CenterWindowIsActive keeps a second window from opening over an active one. End-of-level methods
 * reset per-run counters in DataConfigs and begin an async load kept in the shared async field;
 * ShowEvaluateUI or the evaluation buttons later set its allowSceneActivation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Needs every inspector reference used in Awake and Start assigned (Leftbuttons or Rightbuttons,
/// panel_left, panel, uiCamera, both sliders, pass), because those paths do no null checks.
/// </summary>
public class GameUIControl : MonoBehaviour
{
    /// <summary>
    /// Only one of the two prefabs is cloned, by CreateLeftButton: Rightbuttons when
    /// DataManager.LeftButtonIsRight is true, Leftbuttons otherwise.
    /// </summary>
    public GameObject Leftbuttons;
    public GameObject Rightbuttons;
    #region object
    [HideInInspector]
    public static GameUIControl instance;
    [HideInInspector]
    public LeftButtonControl Leftbutton;
    /// <summary>
    /// Opened by NextLevel_android and ShowPrepareWindow and hidden by ShowGoldWindow; while active
    /// it counts as a center window.
    /// </summary>
    public GameObject StartGamePropWindowAndroid;
    
    public DrawComb m_DrawComb;
    /// <summary>
    /// Static copy of m_DrawComb made in Start, so the static label methods can update the combo
    /// counter.
    /// </summary>
    public static DrawComb _DrawComb;

    //多角色设置
    [SerializeField]
    public Transform panel_left;
    /// <summary>
    /// Copied into panelTrasform in Start; every floating score label is parented under it.
    /// </summary>
    public Transform panel;
    public Transform center;
    static Transform panelTrasform;

    #region window object

    /// <summary>
    /// ScoreUI, PauseUI, ReviveUI and WarningUI are read in CenterWindowIsActive without null
    /// checks and must be assigned; the later windows there are checked for null first.
    /// </summary>
    public GameObject ReviveUI;//复活
    public GameObject PauseUI;//暂停
    public GameObject BossInfoUI;//boss信息
    public GameObject ScoreUI;//游戏结算
    public GameObject EndlessScoreUI; //无尽模式的结算界面
    public GameObject CountUI;//倒计时
    public GameObject WarningUI;//警告
    public GameObject BuyBoomUI;//购买雷弹窗口
    public GameObject BuyStorageBulletUI;//盾牌
    public GameObject BuyShieldUI;//购买盾弹窗口
    public GameObject BuyHealthPotUI;//购买血药弹窗口
    public GameObject UseBoomUI;//使用雷弹窗口
    public GameObject EvaluateUI; //评价界面
    public GameObject GettedItemUI; //得到装备界面
    public GameObject StandarPassBossUI; //达标击败boss，需要刺痛表层
    public GameObject HelpUI; //教学界面
    public GameObject BuyCitieTipUI; //购买刺痛表层弹出窗口
    #endregion

    #region top ui
    public UIButton PauseButton;//【顶部UI的暂停按钮】
    #endregion

    public TweenAlpha HealthWarnnning;//血血量到一半以下会闪烁
    public UISlider BossHpSlider;
    public UISlider PlayerHpSlider;

    public UISprite BloodAlpha;
    public TweenAlpha BloodTweenAlpha;
    public TweenScale BloodTweenScale;


    /// <summary>
    /// Rewritten every frame by Update with the decoded gold value, except in the Level_Study
    /// scene.
    /// </summary>
    public UILabel CoinsNumLabel;
    /// <summary>
    /// Shows CurrentScore, which UpdateScoreLabel steps toward the real score every 0.1 seconds.
    /// </summary>
    public UILabel ScoreNumLabel;
    /// <summary>
    /// Only this component's GameObject is switched on and off, by ShowBossHPSlider and
    /// HideBossHpSlider.
    /// </summary>
    public UIPlayTween BossHpEnterTweenPlay;
    /// <summary>
    /// Its width is set to 22 per remaining life by ShowRemainderLifes.
    /// </summary>
    public UISprite RemainderLifes;
    public UILabel pass;
    public UILabel AudioOnOffLabel;
    public string[] StorageBulletIconNames;
    
    //刺激有关参数
    public GameObject m_ScoreLabelPrefab;
    public GameObject ScoreLabelPrefab2;
    /// <summary>
    /// Static copies made in Start for the static DrawScoreMultipleLabel overloads; the first
    /// overload uses static_ScoreLabelPrefab and the second static_ScoreLabelPrefab2.
    /// </summary>
    public static GameObject static_ScoreLabelPrefab;
    public static GameObject static_ScoreLabelPrefab2;
    #region 屏幕相关
    /// <summary>
    /// Camera taken from uiCamera in Start; ScreenToWorldPoint on it turns a screen point into a
    /// position in the UI layer.
    /// </summary>
    public static Camera UiCamera;
    public UICamera uiCamera;
    #endregion
    #endregion

    /// <summary>
    /// Hidden and shown together with the Leftbutton panel by HideUI and ShowUI.
    /// </summary>
    public GameObject topinfo, toppause;

    /// <summary>
    /// Displayed score, which may lag behind the real score.
    /// </summary>
    int CurrentScore;
    /// <summary>
    /// Real score read at the last UpdateNextScore call.
    /// </summary>
    int NextScore;
    /// <summary>
    /// Amount added to CurrentScore on each 0.1-second tick, a fifth of the remaining gap.
    /// </summary>
    int AddScore;
    /// <summary>
    /// Shared by NextLevel, GameReload, GetItem and the evaluation methods; whatever load was
    /// started last is the one they act on.
    /// </summary>
    static AsyncOperation async;
    /// <summary>
    /// StaticWindow and StaticWindow2 are set by GetItem and swapped by the static
    /// ShowStaticWindow, which fails if GetItem has not run.
    /// </summary>
    public static GameObject StaticWindow;
    public static GameObject StaticWindow2;
    public int one;
    /// <summary>
    /// Time.time of the last bomb fired; starting at 0 means the first bomb is allowed once
    /// Time.time exceeds BompInterval.
    /// </summary>
    float LastUseBomp;
    /// <summary>
    /// Minimum number of seconds between bombs, checked by CanUseBomp and LauncherBomp.
    /// </summary>
    public float BompInterval;
    /// <summary>
    /// Shown by ShowScoreUI in place of the score window when the player died without reviving.
    /// </summary>
    public FirstTimeAdjust StrengthenUI;

    /// <summary>
    /// Selects the failure branch of ShowScoreUI. As a static field it outlives scene loads, so
    /// GameReload and PlayAgain reset it to false.
    /// </summary>
    public static bool NotReviveAfterDead = false;
    #region mono
    #region test2:about command
    /// <summary>
    /// Reads SystemControl.instance on each access instead of caching it, so it always follows the
    /// current SystemControl.
    /// </summary>
    static SystemControl systemControl     
    {
        get       
        {
            return SystemControl.instance;     
        }  
    }
    /// <summary>
    /// Hides the top info bar, the top pause bar and the left button panel together; ShowUI undoes
    /// it.
    /// </summary>
    public void HideUI()
    {
        topinfo.SetActive(false);
        toppause.SetActive(false);
        Leftbutton.gameObject.SetActive(false);
    }
    
    public void ShowUI()
    {
        topinfo.SetActive(true);
        toppause.SetActive(true);
        Leftbutton.gameObject.SetActive(true);
    }
    /// <summary>
    /// Clones the button panel prefab chosen by DataManager.LeftButtonIsRight and puts it under
    /// panel_left.
    /// </summary>
    public void CreateLeftButton()
    {
        GameObject left;
        if (DataManager.LeftButtonIsRight)
        {
            left = (GameObject)Instantiate(Rightbuttons);
        }
        else
        {
             left = (GameObject)Instantiate(Leftbuttons);
        }
        
        // Setting transform.parent keeps the world transform, so the local scale and position are
        // reset next to seat the clone at the panel origin at its own size.
        left.transform.parent = panel_left.transform;
        left.transform.localScale = new Vector3(1, 1, 1);
        left.transform.localPosition = new Vector3(0, 0, 0);
        Leftbutton = left.GetComponent<LeftButtonControl>();
        // In the Level_06_end scene the panel is still created, so Leftbutton is valid, but it
        // starts hidden.
        if (Application.loadedLevelName.Equals("Level_06_end"))
        {
            Leftbutton.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// CreateLeftButton runs first because the next lines use the Leftbutton it assigns.
    /// </summary>
    void Awake()
    {
        instance = this;

        CreateLeftButton();
        Leftbutton.StorageBulletIcon.spriteName = "BossBackground";
        Leftbutton.StorageBulletButton.isEnabled = false;
        one = 0;
    }

    // Use this for initialization
    void Start()
    {
        // Fills the statics used by the static label methods; a later GameUIControl overwrites
        // them in its own Start.
        panelTrasform = panel;
        UiCamera = uiCamera.camera;
        static_ScoreLabelPrefab = m_ScoreLabelPrefab;
        static_ScoreLabelPrefab2 = ScoreLabelPrefab2;
        BossHpSlider.value = 1;
        PlayerHpSlider.value = 1;

        _DrawComb = m_DrawComb;

        // UpdateNextScore reschedules itself every 0.5 seconds, and UpdateScoreLabel runs every
        // 0.1 seconds, so the label covers each new gap in about five steps.
        Invoke("UpdateNextScore", 0.5f);
        InvokeRepeating("UpdateScoreLabel", 0, 0.1f);
        #region test2:about command       
        Leftbutton.UpdateStorageBulletIcon();
        // Assigned after UpdateStorageBulletIcon, so this sprite name is the one the icon is left
        // with at start.
        Leftbutton.StorageBulletIcon.spriteName = "BossBackground";
        // Shows the level number and the difficulty text joined by a hyphen.
        pass.text = Global.GetLevel() + "-" + Global.GetDifficultyString();
        #endregion

        LastUseBomp = 0;
        // SetCitie is still false on a new instance, so at start only DataManager.TryoutedCiTie
        // decides. The two pollers begin after 30 and 40 seconds, run every 0.1 seconds and cancel
        // themselves once their distance is reached.
        if (!DataManager.TryoutedCiTie && !SetCitie)
        {
            //超过某一距离（200米），再弹出刺痛外层界面。
            this.InvokeRepeating("ShowCitieTiipUI", 30, 0.1f);
            //开始计时 超过某一距离（400米），再弹出超火弹按钮 功能。
            this.InvokeRepeating("ShowSuperfireGui", 40, 0.1f);
        }
    }
    //计时器
    void Update()
    {
        // The tutorial scene leaves the gold label as it is; elsewhere the stored gold goes
        // through Deciphering before it is displayed.
        if (Application.loadedLevelName.Equals("Level_Study"))
        {//如果是教学关卡
            //do nothing
        }
        else {
            CoinsNumLabel.text = systemControl.Deciphering( systemControl.currentGold).ToString();
        }
    }
    #region test1
    //分数动态增加
    void UpdateNextScore()
    {
        // If the displayed score is above the real one (the real score went down), the display
        // snaps down instead of counting.
        if (CurrentScore > systemControl.Deciphering(systemControl.currentScore))
        {
            CurrentScore = systemControl.Deciphering(systemControl.currentScore);
        }
        NextScore = systemControl.Deciphering(systemControl.currentScore);
        // Integer division: with CurrentScore 100 and NextScore 153 the step is 10, so five ticks
        // show 150, and the remaining 3 go into the next cycle's step.
        AddScore = (NextScore - CurrentScore) / 5;
        Invoke("UpdateNextScore", 0.5f);
    }
    void UpdateScoreLabel()
    {
        CurrentScore += AddScore;
        ScoreNumLabel.text = CurrentScore.ToString();
    }
    #endregion
    #region test3:about Game context 
    /// <summary>
    /// The click sound plays every time, but the pause window opens and the game pauses only when
    /// no center window is already active.
    /// </summary>
    public void GamePause()
    {
        MusicManager.Instance.Play("ui_btn_select");
        if (!CenterWindowIsActive())
        {
            if (!PauseUI.activeSelf)
            {
                PauseUI.SetActive(true);
                Leftbutton.ButtonCannotClick();
            }
            
            systemControl.GamePause();
        }
        
    }
    public void HideLeftButton()
    {
    }
    public void RecoverLeftButton() {
    }
    /// <summary>
    /// Resumes the game, closes the pause window and makes the left buttons clickable again.
    /// </summary>
    public void GameContinue()
    {
        systemControl.GameContinue();      
        PauseUI.SetActive(false);
        Leftbutton.ButtonCanClick();
    }
    /// <summary>
    /// Ends the run and returns to scene index 1: it reports the reload, resets the per-run
    /// counters and starts a load that activates as soon as it is ready.
    /// </summary>
    public void GameReload(bool BossKilled) {

        if (FirstCitie){
            FirstCitie = false;
        }
        //统计重玩的次数
        TalkingDataManager.SendLevelInfo("Reload", DataConfigs.UsetBoomCount, DataConfigs.BuytBoomCount, DataConfigs.BuyReviveNum, systemControl.playerControl.AllReviveNum + 1, BossKilled);
        TalkingDataManager.MissionOnFailed(Application.loadedLevelName, "Reload");

        String key="die";
        if(!NotReviveAfterDead)
            key = "cancel";
        // Levels above 4 are mapped down by 5, so CurrentLevelNum 7 gives LastLevelNum 2 and
        // CurrentLevelNum 3 gives 3.
        DataConfigs.LastLevelNum = (DataConfigs.CurrentLevelNum > 4)?(DataConfigs.CurrentLevelNum - 5):DataConfigs.CurrentLevelNum;

        DataConfigs.BuyReviveNum = 0;
        SystemControl.instance.playerControl.AllReviveNum = 0;
        DataConfigs.maxLianji = 0;
        NotReviveAfterDead = false;
        DataConfigs.TotalRecord = 0;
        //本關沒有合成的武裝全部清空
        LevelScoreManager.GetInstance().InitScore();

        // Forces a garbage collection before the next scene starts loading.
        System.GC.Collect();
        async = Application.LoadLevelAsync(1);
        async.allowSceneActivation = true;
    }
    /// <summary>
    /// Passes the current async load to PluginsManager and records the evaluation and item windows
    /// for ShowStaticWindow.
    /// </summary>
    public void GetItem()
    {
        StaticWindow2 = EvaluateUI;
        StaticWindow = GettedItemUI;
        PluginsManager.instance.DisplayEvaluationWindow(async);
    }
    #region 
    /// <summary>
    /// Shows the item window and hides the evaluation window; both references come from the last
    /// GetItem call.
    /// </summary>
    public static void ShowStaticWindow() {
        GameUIControl.StaticWindow.SetActive(true);
        GameUIControl.StaticWindow2.SetActive(false);
    }
    #endregion
    public void CancelEvaluateUI() {
        async.allowSceneActivation = true;
    }
    
    /// <summary>
    /// Decides whether the evaluation window opens before the next scene. Every path ends with
    /// allowSceneActivation set to true, which releases the load that NextLevel held back.
    /// </summary>
    public void ShowEvaluateUI() {
        if (DataManager.GetSavedInt("Key_ZhiDanLiaoji_State") <= 0 && !Application.loadedLevelName.Equals("Level_06_end") && !Application.loadedLevelName.Equals("Level_Study"))
        {//去给武器的时候如果还没有使用过该礼包再弹出该界面。          
            // When DataManager.showEvaluateUI is false, the window is skipped at once and the load
            // is released.
            if (!DataManager.showEvaluateUI) {//“已点击过此对话框（或通过界面功能）”后 为true，短时间内不允许再弹出次对话框。
                Debug.LogWarning("评价已经关闭！！！");
                async.allowSceneActivation = true;
                return;
            }
            //显示界面次数冷却
            String savedTime = DataManager.GetString("key_lastShowEvaluateUITime");
            // An empty saved time means the window was never shown, which leads to the else-if
            // branch that shows it at once.
            if (!string.IsNullOrEmpty(savedTime))//int 上次冷却时间
            {
                // The string was written with DateTime.Now.ToString, so it parses back here with
                // the same culture settings. Example: with ShowEvaluateUITimeCDhours at 24 and a
                // last showing 10 hours ago, the warning below is logged and the window stays
                // closed.
                DateTime lastTime = Convert.ToDateTime(savedTime);
                DateTime now = DateTime.Now;
                TimeSpan diffTime = now - lastTime;
                double totalHous = diffTime.TotalHours;
                if (totalHous >= DataConfigs.ShowEvaluateUITimeCDhours)
                {
                    if (DataManager.showEvaluateUI) {
                        //show
                        if (this.EvaluateUI != null)
                        {
                            this.EvaluateUI.gameObject.SetActive(true);
                            //time lastShowUI time
                            string endTime = System.DateTime.Now.ToString();
                            Debug.Log("s:" + endTime);
                            DataManager.SaveValue("key_lastShowEvaluateUITime", endTime);
                        }
                        // The pause and score windows are hidden so the evaluation window is the
                        // only center window on screen.
                        PauseUI.gameObject.SetActive(false);
                        ScoreUI.gameObject.SetActive(false);
                        async.allowSceneActivation = true;
                        return;
                    }
                }
                else {
                    Debug.LogWarning("评价冷却过程中！！！");
                } 

            }
            else if (DataManager.showEvaluateUI) {
                //show
                if (this.EvaluateUI != null)
                {
                    this.EvaluateUI.gameObject.SetActive(true);
                    //time lastShowUI time
                    string endTime = System.DateTime.Now.ToString();
                    Debug.Log("s:" + endTime);
                    DataManager.SaveValue("key_lastShowEvaluateUITime", endTime);
                }
                PauseUI.gameObject.SetActive(false);
                ScoreUI.gameObject.SetActive(false);
                async.allowSceneActivation = true;
                return;
            }
            
        }
        //允许加载场景
        async.allowSceneActivation = true;
    }
    /// <summary>
    /// Releases the held load, stores state 1 so the ShowEvaluateUI check on Key_ZhiDanLiaoji_State
    /// no longer passes, grants 1888 gold and sets the time scale back to 1.
    /// </summary>
    public void GetedItem()
    {
        async.allowSceneActivation = true;
        //得到并领取完武器后  打开领取按钮评价功能。
        DataManager.SaveValue("Key_ZhiDanLiaoji_State", 1);

        DataManager.GetInstance().AddGold(1888);
        Time.timeScale = 1;
    }
    /// <summary>
    /// True once at least BompInterval seconds have passed since LastUseBomp; a gap exactly equal
    /// to BompInterval counts as ready.
    /// </summary>
    public bool CanUseBomp() {
        //那最后的时间
        float interval = Time.time - LastUseBomp;
        if (interval >= BompInterval)
        {
            return true;
        }
        else {
            return false;
        }
    }
    /// <summary>
    /// Fires a bomb if one is owned and off cooldown, otherwise opens the bomb purchase window and
    /// pauses.
    /// </summary>
    public void LauncherBomp()
    {
        // Returns early while any center window is open or time is stopped, which is why UseBoom
        // resumes the game and BuyBoomAddUse hides BuyBoomUI before calling here.
        if(CenterWindowIsActive() || Time.timeScale == 0)
        {
            Debug.Log("qqqqqqqq");
            return;
        }
        if (DataManager.BoomCount > 0)
        {
             
            // LastUseBomp holds Time.time, which CanUseBomp compares too.
            if (Time.time - LastUseBomp <= BompInterval)
            {
                Debug.LogWarning("用雷冷却过程中。。。。");
                return;
            }
            systemControl.LauncherBomp();
            Leftbutton.UpdateStorageBulletIcon();//刷新显示数目
            
            // Set only after a bomb was actually launched, so refused attempts do not restart the
            // cooldown.
            LastUseBomp = Time.time;
        }
        else
        {
            if (Time.timeScale == 0)
            {
                return;
            }
            // The pause button is disabled while the purchase window is open; BuyBoom and
            // BuyBoomAddUse enable it again after a purchase.
            BuyBoomUI.SetActive(true);
            PauseButton.isEnabled = false;
            if (BuyBoomUI.activeSelf)
            {
                systemControl.GamePause();
            }
        }
    }

    /// <summary>
    /// The boss fight timers and the camera speed are set to zero before the center-window check,
    /// so they are cleared even when the method returns early.
    /// </summary>
    public void ShowScoreUI()
    {
        DataConfigs.EndFightBossSencond = DataConfigs.BeginFightBossSencond = 0;
       SystemControl.instance.CameraScence.GetComponent<CameraControl>().speed = 0;
        if (CenterWindowIsActive())
        {
            Debug.LogWarning("have a center window active already!!!");
            return;
        }
        if(NotReviveAfterDead)
        {
            // Failure branch: the strengthen window opens instead of the score window, and no gold
            // from the run is added.
            StrengthenUI.gameObject.SetActive(true);
            StrengthenUI.ShawAll = DataManager.FirstStrengthen_Fail;
            StrengthenUI.ShowWindow();
            Leftbutton.ButtonCannotClick();

            String mlevel = "mission" + Global.GetNormalLevel();
            String key = "failed";
            String value1 = PlayerData.GetCurrentPlayerPlaneKey();
            Operator.Instance().logEvent(mlevel, key, value1);
        }else
        {
            // Success branch: the run's gold is decoded and added to the saved gold before the
            // score window opens.
            int gold = SystemControl.instance.Deciphering(systemControl.currentGold);
            DataManager.GetInstance().AddGold(gold);

            ScoreUI.SetActive(true);
            ScoreUI.GetComponent<ShowScoreItems>().ShowScoreUI();
            // The first completed run marks the CiTie trial as used and clears SetCitie, so Start
            // no longer schedules the two distance pollers in later runs.
            if (!DataManager.TryoutedCiTie)//测试过刺痛之后，再出现的那部分就不再出现了。
            {
                DataManager.TryoutedCiTie = true;
                SetCitie = false;
               
            }
            String mlevel = "mission" + Global.GetNormalLevel();
            String key = "completed";
            String value1 = PlayerData.GetCurrentPlayerPlaneKey();
            Operator.Instance().logEvent(mlevel, key, value1);

            String key1 = "rewardbaoshi";
            String value2 = gold + "";
            String mlevel2 = "mission" + Global.GetNormalLevel()+"";
            Operator.Instance().logEvent(key1, value2, mlevel2);
        }
    }
    /// <summary>
    /// Opens the revive window unless another center window is already active.
    /// </summary>
    public void ShowReviveUI()
    {
        if (CenterWindowIsActive())
        {
            Debug.LogWarning("have a center window active already!!!");
            return;
        }
        ReviveUI.SetActive(true);
    }
   
    public void ShowBossHPSlider()
    {
        BossHpEnterTweenPlay.gameObject.SetActive(true);
    }
    public void HideBossHpSlider()
    {
        BossHpEnterTweenPlay.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// After toggling, the label names the opposite action: with music now on it offers to turn
    /// sound off, and with music off it offers to turn sound on.
    /// </summary>
    public void SoundOnOff()
    {
        MusicManager.Instance.MusicOnOff();
        if (MusicManager.MusicOn)
        {
            AudioOnOffLabel.text = "关闭声音";
        }
        else
        {
            AudioOnOffLabel.text = "开启声音";
        }
    }
    #endregion

    #region skill & use item
    /// <summary>
    /// Fires the stored bullet only when PlayerFireControl.getFire returns true, and then disables
    /// the button.
    /// </summary>
    public void UseStorageBullet()
    {
        PlayerFireControl pfc = systemControl.Player.GetComponent<PlayerFireControl>();
        //发射器bullet !=0 使用发射弹的方法
        if (pfc.getFire())
        {
            pfc.UseStorageBullet();
            Leftbutton.StorageBulletButton.isEnabled = false;
        }
    }

    #endregion
    #region share static function
    //参数=>分数，时间，颜色

    public static void DrawScoreMultipleLabel(float ScoreMultiple, Vector3 position, Color color,bool miaosha)
    {
        // A zero or negative value spawns no label and only sets the combo display to 0.
        if (ScoreMultiple <= 0)
        {
            _DrawComb.DrawNumSprites(0);//闯2 1连击
            return;
        }
        // The pooled label is created at a far-off point and moved to its real spot a few lines
        // below.
        GameObject label = SystemControl.GetObject(static_ScoreLabelPrefab, new Vector3(20000, 20000, 20000), new Quaternion(0, 0, 0, 0));
        label.transform.parent = panelTrasform;
        //Position
        Vector3 tempPos = Camera.main.WorldToScreenPoint(position);
        // The z value here is the distance in front of the UI camera, so every label is placed at
        // the same depth in the UI layer.
        tempPos.z = 2;
        label.transform.position = UiCamera.ScreenToWorldPoint(tempPos);
        TweenEvent te = label.GetComponent<TweenEvent>();
        te.label.color = color;
        te.label.depth = -110;
        //集中飘字颜色
        #region update
        te.PlayTweens("+" + ScoreMultiple.ToString());

        // Each shown label adds one to the combo count; PlayMiaoshaTween gets the miaosha flag.
        _DrawComb.AddNum();
        _DrawComb.PlayMiaoshaTween(miaosha); //显示combo背景 ，绘制连击数字Sprite;

        //miaosha ==>  绘制 秒杀Sprite
        #endregion
    }
    /// <summary>
    /// Text-only overload: it takes a string, scale and display time, does not touch the combo
    /// counter and draws at depth 100 instead of -110.
    /// </summary>
    public static void DrawScoreMultipleLabel(string ScoreMultiple, Vector3 aboutScale, float showtime, Vector3 position)
    {

        GameObject label = SystemControl.GetObject(static_ScoreLabelPrefab2, new Vector3(20000, 20000, 20000), new Quaternion(0, 0, 0, 0));
        label.transform.parent = panelTrasform;
        //Position
        Vector3 tempPos = Camera.main.WorldToScreenPoint(position);
        tempPos.z = 2;
        label.transform.position = UiCamera.ScreenToWorldPoint(tempPos);
        TweenEventAbout te = label.GetComponent<TweenEventAbout>();
        te.label.depth = 100;
        //集中飘字颜色
        #region update

        te.PlayTweens(ScoreMultiple, aboutScale, showtime);
        #endregion
    }
    #endregion


    //下一个关卡（达标通过）
    public void NextLevel()
    {

        // Clears the CiTie flag that SureCiTie sets, as GameReload and PlayAgain also do.
        if (FirstCitie)
        {
            FirstCitie = false;
        }

        TalkingDataManager.SendLevelInfo("下一关", DataConfigs.UsetBoomCount, DataConfigs.BuytBoomCount, DataConfigs.BuyReviveNum, systemControl.playerControl.AllReviveNum + 1,true);
        TalkingDataManager.SetLevel(LevelManager.GetInstance().CurrentHighestLevelOfPassed);

        // Example: GetNormalLevel 6 gives CurrentLevelNum 5 and LastLevelNum 0, then the increment
        // makes it 6; GetNormalLevel 10 gives 9, LastLevelNum 4, then 10, which wraps to 0.
        DataConfigs.CurrentLevelNum = (Global.GetNormalLevel() - 1);
        //统计某关击败BOSS的次数
        TalkingDataManager.MissionOnCompleted(Application.loadedLevelName);
        DataConfigs.BuyReviveNum = 0;
        SystemControl.instance.playerControl.AllReviveNum = 0;
        DataConfigs.LastLevelNum = (DataConfigs.CurrentLevelNum > 4) ? (DataConfigs.CurrentLevelNum - 5) : DataConfigs.CurrentLevelNum;
        DataConfigs.CurrentLevelNum++;

        if (DataConfigs.CurrentLevelNum > 9)
        {
            DataConfigs.CurrentLevelNum = 0;
        }
        DataConfigs.maxLianji = 0;

        // The player's bullet power and stored bullet type are saved so the next level starts with
        // them.
        DataConfigs.CurrentFirePower = systemControl.Player.GetComponent<PlayerFireControl>().getBulletPower();
        DataConfigs.CurrentStorageBulletType = systemControl.Player.GetComponent<PlayerFireControl>().m_StorageBulletType;


        Global.loadLevelName = DataConfigs.LevelName[DataConfigs.CurrentLevelNum];
        async = Application.LoadLevelAsync("LoadingScence");
        // The loading scene is held back from activating; ShowEvaluateUI, called next, releases it
        // on every path.
        async.allowSceneActivation = false;
        
        ShowEvaluateUI();
    }

    //ANDROID 平台 下一关
    public void NextLevel_android()
    {
        if (FirstCitie)
        {
            FirstCitie = false;
        }

        TalkingDataManager.SendLevelInfo("进入下一关", DataConfigs.UsetBoomCount, DataConfigs.BuytBoomCount, DataConfigs.BuyReviveNum, systemControl.playerControl.AllReviveNum + 1, true);
        TalkingDataManager.SetLevel(LevelManager.GetInstance().CurrentHighestLevelOfPassed);
        //统计某关击败BOSS的次数
        TalkingDataManager.MissionOnCompleted(Application.loadedLevelName);
        // Takes the level index from the scene name instead of GetNormalLevel; the counter
        // arithmetic below matches NextLevel.
        DataConfigs.CurrentLevelNum = DataConfigs.GetLevelID(Application.loadedLevelName);
        DataConfigs.BuyReviveNum = 0;
        SystemControl.instance.playerControl.AllReviveNum = 0;
        DataConfigs.LastLevelNum = (DataConfigs.CurrentLevelNum > 4) ? (DataConfigs.CurrentLevelNum - 5) : DataConfigs.CurrentLevelNum;
        DataConfigs.CurrentLevelNum++;

        if (DataConfigs.CurrentLevelNum > 9)
        {
            DataConfigs.CurrentLevelNum = 0;
        }
        DataConfigs.maxLianji = 0;

        DataConfigs.CurrentFirePower = systemControl.Player.GetComponent<PlayerFireControl>().getBulletPower();
        DataConfigs.CurrentStorageBulletType = systemControl.Player.GetComponent<PlayerFireControl>().m_StorageBulletType;

        Global.loadLevelName = DataConfigs.LevelName[DataConfigs.CurrentLevelNum];
        // Starts no load; it only sets Global.loadLevelName, hides the score window and opens the
        // preparation window.
        ScoreUI.SetActive(false);

        StartGamePropWindowAndroid.SetActive(true);
    }
    /// <summary>
    /// Replays the current level after a failed target: it resets revive counters and firepower,
    /// sets LifeNum to 2 and loads LoadingScence with the current scene as the target.
    /// </summary>
    public void PlayAgain()//达标失败时候 再玩一遍
    {

        if (FirstCitie)
        {
            FirstCitie = false;
        }

        TalkingDataManager.SendLevelInfo("重玩本关", DataConfigs.UsetBoomCount, DataConfigs.BuytBoomCount, DataConfigs.BuyReviveNum, systemControl.playerControl.AllReviveNum + 1,true);

        SystemControl.instance.playerControl.AllReviveNum = 0;
        DataConfigs.BuyReviveNum = 0;
        TalkingDataManager.MissionOnFailed(Application.loadedLevelName, "PlayAgain");
        PlayerFireControl pfc = SystemControl.instance.Player.GetComponent<PlayerFireControl>();      
        // Breakout is closed and bullet power set to 0 before the values are copied into
        // DataConfigs, so the replay starts with no firepower.
        pfc.CloseBreakOut();
        pfc.setBulletPower(0);

        DataConfigs.CurrentFirePower = SystemControl.instance.Player.GetComponent<PlayerFireControl>().getBulletPower();
        DataConfigs.CurrentStorageBulletType = SystemControl.instance.Player.GetComponent<PlayerFireControl>().m_StorageBulletType;

        DataConfigs.maxLianji = 0;
        NotReviveAfterDead = false;
        DataConfigs.LifeNum = 2;
        // The fail window paused the game; the loading screen and the replay run on game time.
        Time.timeScale = 1;

        Global.loadLevelName = Application.loadedLevelName;

        // The returned operation is not kept in async, so the evaluation methods do not act on
        // this load.
        Application.LoadLevelAsync("LoadingScence");

    }
    #region 有无激活UI

    /// <summary>
    /// Returns true if any blocking window is active. Windows not listed, such as
    /// StandarPassBossUI, HelpUI, EndlessScoreUI and FailTipUI, do not block.
    /// </summary>
    public bool CenterWindowIsActive()
    {
        #region One
        if (ScoreUI.activeSelf)
            return true;
        if (PauseUI.activeSelf)
            return true;
        if (ReviveUI.activeSelf)
            return true;
        if (WarningUI.activeSelf)
            return true;
        if (CountUI != null && CountUI.activeSelf)
            return true;
        if (BuyBoomUI != null && BuyBoomUI.activeSelf)
            return true;
        if (UseBoomUI != null && UseBoomUI.activeSelf)
            return true;
        if (EvaluateUI != null && EvaluateUI.activeSelf)
            return true;
        if (GettedItemUI != null && GettedItemUI.activeSelf)
            return true;
        if (BuyStorageBulletUI != null && BuyStorageBulletUI.activeSelf)
            return true;
        if (BuyShieldUI != null && BuyShieldUI.activeSelf)
            return true;
        if (BuyHealthPotUI != null && BuyHealthPotUI.activeSelf)
            return true;
        if (BuyCitieTipUI != null && BuyCitieTipUI.activeSelf)
            return true;
        if (BuyGoldWindow != null && BuyGoldWindow.activeSelf)
            return true;
        if (CitieTipUI != null && CitieTipUI.activeSelf)
            return true;
        if (StartGamePropWindowAndroid != null && StartGamePropWindowAndroid.activeSelf)
            return true;
        return false;
        #endregion
    }
    #endregion
    /// <summary>
    /// A value of 0 hides the life sprite; otherwise the width grows by 22 per life, so 3 lives
    /// give a width of 66.
    /// </summary>
    public void ShowRemainderLifes(int remainder)
    {
        if (remainder == 0)
        {
            RemainderLifes.gameObject.SetActive(false);
            return;
        }
        RemainderLifes.gameObject.SetActive(true);
        RemainderLifes.width = 22 * remainder;//22pixel
    }
    #region dialog button on click
    /// <summary>
    /// Buys three bombs from the upgrade window without firing one, then resumes the game.
    /// </summary>
    public void BuyBoom()
    {
        GoldWindow.CurrentWindow = BuyBoomUI;
        int costGold = JewelCostTab.GetInstance().Boom_3;
        if (DataManager.GetInstance().CostGold(costGold))
        {
            // The reported price is per bomb with integer division, so a cost of 30 is reported as
            // 10.
            TalkingDataManager.OnPurchase("Boom", 3, costGold / 3);
            DataConfigs.BuytBoomCount++;
            DataManager.BoomCount +=3;
            BuyBoomUI.gameObject.SetActive(false);
            Leftbutton.UpdateStorageBulletIcon();
            Leftbutton.UpdateBoomLable();
            PauseButton.isEnabled = true;
            SystemControl.instance.GameContinue();
            TalkingDataManager.BuyBombEvent();
            String key = "consumebaoshi";
            String value = costGold + "";
            String mlevel = "boom";
            Operator.Instance().logEvent(key, value, mlevel);
        }
        else
        {
            Debug.LogWarning("你的余额不够，请充值！！！");
            // When the gold can't be spent, the bomb window closes, the gold window opens and
            // BuyBoomUI is stored in GoldWindow.CurrentWindow.
            BuyBoomUI.gameObject.SetActive(false);
            BuyGoldWindow.SetActive(true);
            GoldWindow.CurrentWindow = BuyBoomUI;
        }
        
    }
    /// <summary>
    /// Resumes first so that LauncherBomp, which refuses while time is stopped, can fire.
    /// </summary>
    public void UseBoom()
    {
        //可以用
        systemControl.GameContinue();
        LauncherBomp();
        TalkingDataManager.CostBoomEvent();
        Leftbutton.UpdateBoomLable();
    }
    /// <summary>
    /// Buys three bombs and fires one at once. BuyBoomUI is hidden before UseBoom runs so that
    /// CenterWindowIsActive does not stop the launch.
    /// </summary>
    public void BuyBoomAddUse()
    {
        int costGold = JewelCostTab.GetInstance().Boom_3;
        if (DataManager.GetInstance().CostGold(costGold))
        {
            TalkingDataManager.OnPurchase("Boom", 3, costGold);
            String key = "consumebaoshi";
            String value = costGold+"";
            String mlevel = "boom";
            Operator.Instance().logEvent(key, value, mlevel);
            BuyBoomUI.gameObject.SetActive(false);
            //可以用
            DataManager.BoomCount += 3;
            Leftbutton.UpdateStorageBulletIcon();//刷新显示数目
            PauseButton.isEnabled = true;
            TalkingDataManager.BuyBombEvent();
            UseBoom();
            Leftbutton.UpdateBoomLable();
        }
        else
        {
            Debug.LogWarning("你的余额不够，请充值！！！");
            BuyBoomUI.gameObject.SetActive(false);
            BuyGoldWindow.SetActive(true);
            GoldWindow.CurrentWindow = BuyBoomUI;
            // Unlike BuyBoom, a failed purchase here also registers GamingBuyBoom with
            // SendBuyFunction.
            SendBuyFunction.Instance().RegistFunction(SendBuyFunction.Type.GamingBuyBoom);
        }
    }
   
    /// <summary>
    /// With a pending free trial (TrySuperFire), it picks a stored bullet type at no cost;
    /// otherwise it charges gold only when no type is held (-1). When a type is already held,
    /// nothing else happens in the paid branch.
    /// </summary>
    public void BuyStorageBulletAddUse()
    {
        //first superfire.
        PlayerFireControl pfc = SystemControl.instance.Player.GetComponent<PlayerFireControl>();
        if (Leftbutton.TrySuperFire)
        {
            BuyStorageBulletUI.SetActive(false);
            SystemControl.instance.GameContinue();
            // Random.Range with int bounds excludes the upper bound, so the type is 0, 1, 2 or 3.
            pfc.m_StorageBulletType = UnityEngine.Random.Range(0, 4);
            SystemControl.instance.mGameUIControl.PauseButton.isEnabled = true;
            Leftbutton.TrySuperFire = false;
            Leftbutton.UseStorageBullet();
            Leftbutton.EndSuperfireGui();
        }
        else
        {
            GoldWindow.CurrentWindow = SystemControl.instance.mGameUIControl.BuyStorageBulletUI;

            if (pfc.m_StorageBulletType == -1)
            {
                //购买-1 型号盾牌
                int costGold = JewelCostTab.GetInstance().SuperFire;
                if (DataManager.GetInstance().CostGold(costGold))
                {
                    pfc.m_StorageBulletType = UnityEngine.Random.Range(0, 4);
                    SystemControl.instance.mGameUIControl.BuyStorageBulletUI.SetActive(false);
                    SystemControl.instance.GameContinue();
                    SystemControl.instance.mGameUIControl.PauseButton.isEnabled = true;
                    Leftbutton.UseStorageBullet();
                    TalkingDataManager.OnPurchase("BuyStorageBulle", 1, costGold);
                    String key = "consumebaoshi";
                    String value = costGold + "";
                    String mlevel = "power";
                    Operator.Instance().logEvent(key, value, mlevel);
                }
                else
                {
                    Debug.LogWarning("你的余额不够，请充值！！！");
                    SystemControl.instance.mGameUIControl.BuyStorageBulletUI.SetActive(false);
                    SystemControl.instance.mGameUIControl.BuyGoldWindow.SetActive(true);
                    GoldWindow.CurrentWindow = SystemControl.instance.mGameUIControl.BuyStorageBulletUI;
                    SendBuyFunction.Instance().RegistFunction(SendBuyFunction.Type.BuySuperFire);
                }
            }
        }
        
    }
    /// <summary>
    /// On success it adds DataConfigs.BuyShieldCount shields, turns on the player's shield at once
    /// and resumes play.
    /// </summary>
    public void BuyShieldButton()
    {
        int costGold = JewelCostTab.GetInstance().Shield_3;
        if (DataManager.GetInstance().CostGold(costGold))
        {
            DataManager.Shield += DataConfigs.BuyShieldCount;
            Leftbutton.UpdateShildLable();
            SystemControl.instance.playerControl.OpenShild();
            BuyShieldUI.SetActive(false);
            
            systemControl.GameContinue();
            TalkingDataManager.OnPurchase("BuyShield", 3, costGold);

            String key = "consumebaoshi";
            String value = costGold+ "";;
            String mlevel = "shield";
            Operator.Instance().logEvent(key, value, mlevel);
        }
        else
        {
            Debug.LogWarning("你的余额不够，请充值！！！");
            SystemControl.instance.mGameUIControl.BuyShieldUI.SetActive(false);
            SystemControl.instance.mGameUIControl.BuyGoldWindow.SetActive(true);
            GoldWindow.CurrentWindow = SystemControl.instance.mGameUIControl.BuyShieldUI;
            SendBuyFunction.Instance().RegistFunction(SendBuyFunction.Type.BuyShieldUI);
        }
    }
    /// <summary>
    /// Same flow as the shield purchase, but for health pots; only this success path checks
    /// BuyHealthPotUI for null before hiding it.
    /// </summary>
    public void BuyHealthPotButton()
    {
        int costGold = JewelCostTab.GetInstance().HealthPots_3;
        if (DataManager.GetInstance().CostGold(costGold))
        {
            DataManager.HealthPots += DataConfigs.BuyShieldCount;
            Leftbutton.UpdateHealthpotsLable();

            if (BuyHealthPotUI)
            {
                BuyHealthPotUI.SetActive(false);
            }
            systemControl.GameContinue();
            TalkingDataManager.OnPurchase("BuyHealthPot", 3, costGold);

            String key = "consumebaoshi";
            String value = costGold + ""; ;
            String mlevel = "health";
            Operator.Instance().logEvent(key, value, mlevel);
        }
        else
        {
            Debug.LogWarning("你的余额不够，请充值！！！");
            SystemControl.instance.mGameUIControl.BuyHealthPotUI.SetActive(false);
            SystemControl.instance.mGameUIControl.BuyGoldWindow.SetActive(true);
            GoldWindow.CurrentWindow = SystemControl.instance.mGameUIControl.BuyHealthPotUI;
            SendBuyFunction.Instance().RegistFunction(SendBuyFunction.Type.BuyHealthPotGameUI);
        }
    }
    #endregion
    #region 达标窗口 函数
    /// <summary>
    /// Shows the target-reached window for 2.3 seconds through the waitToHide coroutine, started by
    /// name.
    /// </summary>
    public void ShowStandarPassBossUI()
    {
        Leftbutton.ButtonCannotClick();
        StandarPassBossUI.SetActive(true);
        StartCoroutine("waitToHide");
    }
    public void HideStandarPassBossUI()
    {
       
    }

    /// <summary>
    /// WaitForSeconds runs on scaled time, so if time is stopped during the wait the window stays
    /// until time runs again. Afterwards the CiTie offer opens only if it was neither tried nor
    /// owned.
    /// </summary>
    IEnumerator waitToHide()
    {
        yield return new WaitForSeconds(2.3f);
        StandarPassBossUI.SetActive(false);
        Leftbutton.ButtonCannotClick();
        if (!DataManager.TryoutedCiTie && !DataManager.IsGetCiTie)
        {
            BuyCitieTipUI.SetActive(true);
            Leftbutton.ButtonCannotClick();
        }
    }
    /// <summary>
    /// Applies CiTie to the player, closes the tip window and resumes play; FirstCitie stays true
    /// until the next reload, replay or level change.
    /// </summary>
    public void SureCiTie()
    {
        FirstCitie = true;
        systemControl.playerControl.SetCitie();
        CitieTipUI.SetActive(false);
        Leftbutton.ButtonCanClick();
        systemControl.GameContinue();
    }
    /// <summary>
    /// FirstCitie is static, so it survives scene loads and is cleared only by GameReload,
    /// NextLevel, NextLevel_android and PlayAgain.
    /// </summary>
    public static bool FirstCitie = false;
    /// <summary>
    /// Becomes true once ShowCitieTiipUI shows the tip, and false again in ShowScoreUI on the first
    /// completed run.
    /// </summary>
    bool SetCitie;
    public GameObject CitieTipUI;
    public GameObject FailTipUI;
    //超过某一距离，再弹出刺痛外层界面。
    public void ShowCitieTiipUI()
    {
        // Polled every 0.1 seconds from Start; below 200 distance, while the player is dead, or
        // when CiTie is already owned it returns without cancelling, so polling goes on.
        if (systemControl.Distance >= 200f)
        {
            if (systemControl.playerControl.IsDie)
                return;
            if (DataManager.IsGetCiTie)
                return;
            CitieTipUI.SetActive(true);
            Leftbutton.ButtonCannotClick();
            systemControl.GamePause();
            SetCitie = true;
            // Cancels its own repeating invoke so the tip is shown at most once per scene.
            this.CancelInvoke("ShowCitieTiipUI");
        }
    }
    //开始计时 超过某一距离，再弹出超火弹按钮 功能。
    public void ShowSuperfireGui()
    {
        // Same polling pattern at 400 distance; once past it, it shows the super-fire button and
        // stops polling.
        if (systemControl.Distance >= 400f)
        {
            if (systemControl.playerControl.IsDie)
                return;
            Leftbutton.SuperfireGui();
            this.CancelInvoke("ShowSuperfireGui");
        }
    }
    #endregion
    #endregion
    #region 判断单一some 关闭Ui 函数 -0827

    /// <summary>
    /// These four exits differ only in the MainUIID stored for the next scene (1, 3 or 2), the
    /// extra failure report in BackToDefaultHalfway, and the BossKilled flag passed on.
    /// </summary>
    public void BackToDefault()
    {
        DataConfigs.MainUIID = 1;
        GameReload(true);
    }
    public void BackToDefaultHalfway()
    {

        String mlevel = "mission" + Global.GetNormalLevel();
        String key = "failed";
        String value1 = PlayerData.GetCurrentPlayerPlaneKey();
        Operator.Instance().logEvent(mlevel, key, value1);
        DataConfigs.MainUIID = 1;
        GameReload(true);
    }
    public void BackToPass()
    {
        DataConfigs.MainUIID = 3;
        GameReload(true);
    }
    public void BackToStrengthen()
    {
        DataConfigs.MainUIID = 2;
        // Passes false, so the reload report records the boss as not killed.
        GameReload(false);
    }

    #region  0827
    public GameObject BuyGoldWindow;
    /// <summary>
    /// Swaps the preparation window for the gold window and records the preparation window in
    /// GoldWindow.CurrentWindow.
    /// </summary>
    public void ShowGoldWindow() {
        BuyGoldWindow.SetActive(true);
        StartGamePropWindowAndroid.SetActive(false);
        GoldWindow.CurrentWindow = StartGamePropWindowAndroid;
    }

    public void ShowPrepareWindow(bool show) {
        StartGamePropWindowAndroid.SetActive(show);
    }
    #endregion
    /// <summary>
    /// Deactivates the given object only if it is active; an inactive object is left unchanged.
    /// </summary>
    public void HideUI( GameObject go) {
        if (go.activeSelf) {
            go.SetActive(false);
        }
    }
    #endregion


    #region powerup tips

    public UISprite PowerUpTips;
    public TweenAlpha PowerUpTipsAlpha;
    public TweenScale PowerUpTipsScale;

    /// <summary>
    /// Places the power-up sprite over a point 5 units ahead of the player on the world z axis,
    /// then plays its scale and alpha tweens.
    /// </summary>
    public void ShowPowerUpTips()
    {
        Debug.Log("ShowPowerUpTips...");
        Vector3 playerPosition = systemControl.Player.transform.position;
        Vector3 upFrontPosition = new Vector3(0,0,5.0f);
        Vector3 tempPos = UnityEngine.Camera.main.WorldToScreenPoint(playerPosition + upFrontPosition);
        tempPos.z = 2;
        // Only the sprite is checked for null; the two tweens are used without a check.
        if (PowerUpTips != null)
        {
            PowerUpTips.transform.position = UiCamera.ScreenToWorldPoint(tempPos);
            PowerUpTips.depth = 100;
            PowerUpTips.gameObject.SetActive(true);
            PowerUpTipsScale.Play();
           PowerUpTipsAlpha.Play();
        }
    }

    /// <summary>
    /// Rewinds both tweens before hiding the sprite, so the next ShowPowerUpTips plays them from
    /// the start.
    /// </summary>
    public void ResetPowerUpTips()
    {
        Debug.Log("ResetPowerUpTips....");

        PowerUpTipsAlpha.ResetToBeginning();
        PowerUpTipsScale.ResetToBeginning();

        PowerUpTips.gameObject.SetActive(false);
    }
    #endregion
    #endregion
}
