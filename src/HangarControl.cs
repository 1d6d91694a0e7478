/*
 * Drives the hangar screen, which shows one plane at a time selected by the static
 * m_CurrentPlaneIndex (rows 0-3 of the tables below). OnEnable, NextPlane, PreviousPlane and
 * ShowFirstPlane change the index and call ShowPlane, which swaps the visible model and, through
 * UpdateButton, refreshes the buy, equip and strengthen buttons from saved unlock values,
 * PlaneLevelControl levels and DataConfigs costs. Update re-reads levels every frame and steps the
 * attack and health bars one segment at a time toward the table value for the current level.
 * Strenthen spends gold through DataManager.CostGold, saves the new level and refreshes the same
 * buttons and labels.
 */
using UnityEngine;

/// <summary>
/// 战机介绍总控
/// </summary>
public class HangarControl : MonoBehaviour
{

    #region Public

    #region GameObject

    private UICenterOnChild Center;

    //点击装备战机
    public GameObject ButtonEquiePlane;
    // 显示已装备的战机
    public HangerButtonInfo ButtonEquiedPlane;


    /// <summary>
    /// 攻击力图标进度条
    /// </summary>
    public UISprite AttackLevelIcon;

    /// <summary>
    /// 攻击力图标背景
    /// </summary>
    public UISprite AttackBackground;
    /// <summary>
    /// 生命值图标进度条
    /// </summary>
    public UISprite BloodLevelIcon;
    /// <summary>
    /// 生命值图标背景
    /// </summary>
    public UISprite BloodBackground;

    /// <summary>
    /// Segments currently drawn in the attack bar; Update moves it one step per IntervalTime toward
    /// NewAttackLevel, and plane switches reset it to 0 so the bar regrows.
    /// </summary>
    private int CurrentAttackLevel;

    /// <summary>
    /// Same as CurrentAttackLevel, for the health bar and NewBloodLevel.
    /// </summary>
    private int CurrentBloodLevel;
    /// <summary>
    /// 等级的动画效果时间
    /// </summary>
    public float IntervalTime;

    /// <summary>
    /// 等级徽章组件
    /// </summary>
    public UISprite PlaneLevel;




    /// <summary>
    /// 战机介绍UI控制
    /// </summary>
    public ViewUIControl ViewUI;


    /// <summary>
    /// 战机模型预制体数组
    /// </summary>
    public GameObject[] ViewPlanes;


    #region 战机2-4特殊点

    //强化按钮
    public GameObject StrengthenButton;
    //最大级别状态的强化按钮
    public GameObject MaxStrengthenButton;
    //战机介绍
    public GameObject[] Describes;
    //非强化按钮团
    public GameObject NoStrengthenButtonParent;
    //非强化显示（绿色撤销按钮）
    public GameObject NoStrenthenButton;
    //非强化按钮组件精灵
    public UISprite NoStrengthenButtonSprite;
    //购买战机弹窗
    public GameObject ConfirmBuyPlaneWindow;
    // 解锁状态强化金币不足标签
    public UILabel StrenthenCostGoldNotEnough;
    public UILabel StrenthenCostGould;



    /// <summary>
    /// Cached by UpdateButton from BuyPlaneButton's children while the current plane is locked, so
    /// that button sends the matching Fighter item.
    /// </summary>
    AdroidBuyProps androidBuyProps;

    /// <summary>
    /// 支付成功声音
    /// </summary>
    public AudioClip PaySuccess;

    /// <summary>
    /// 支付失败声音
    /// </summary>
    public AudioClip PayFail;

    /// <summary>
    /// 购买新战机的按钮
    /// </summary>
    public GameObject PopBuyPlaneButton;

    #endregion


    #region 正在强化

    /// <summary>
    /// Told to run UpdateLiaojiState after each paid strengthen and after TrialStrengthen.
    /// </summary>
    public ViewUIControl ViewControl;

    #endregion
    #endregion

    #region int

    /// <summary>
    /// 当前战机索引
    /// </summary>
    public static int m_CurrentPlaneIndex;

    #endregion

    #endregion

    #region private 

    #region GameObject

    /// <summary>
    /// 战机解锁按钮
    /// </summary>
    public GameObject BuyPlaneButton;

    /// <summary>
    /// 战机解锁金币
    /// </summary>
    public UILabel PlaneCostLabel;

    /// <summary>
    /// Target bar segments per plane row (0-3) and level column (0-4), read by Update; e.g. plane 1
    /// at level 2 gives 8 attack segments, 8 * 18 = 144 px. Column 4 also sizes the bar background.
    /// </summary>
    private int[,] NewAttackLevel = new int[,] { { 4, 6, 8, 7, 12 }, { 6, 8, 8, 11, 14 }, { 8, 10, 12, 16, 20 }, { 10, 12, 16, 20, 24 } };
    /// <summary>
    /// Health counterpart of NewAttackLevel with the same indexing; plane 0 at level 4 gives 15
    /// segments.
    /// </summary>
    private int[,] NewBloodLevel = new int[,] { { 5, 7, 9, 9, 15 }, { 4, 6, 6, 9, 13 }, { 6, 8, 10, 13, 17 }, { 8, 10, 13, 17, 21 } };

    /// <summary>
    /// Pixel width of one animated bar segment.
    /// </summary>
    private int spriteWidth = 18;
    #endregion
    #region String

    /// <summary>
    /// Label texts indexed by the current plane's level 0-4 in UpdateDescribeLabel; level 2 shows
    /// "7%", "2秒" and "14%".
    /// </summary>
    private string[] Amount = new string[] { "5%", "6%", "7%", "8%", "10%" };
    private string[] Duration = new string[] { "1秒", "1.5秒", "2秒", "3秒", "4秒" };
    private string[] Percent = new string[] { "10%", "12%", "14%", "17%", "20%" };

    #endregion


    #endregion
    #region Static
    /// <summary>
    /// 战机系统父类引用
    /// </summary>
    public static HangarPlaneItem CurrentTab = null;

    #region Singleton

    /// <summary>
    /// Instance() finds the scene object, which Awake also sets as instance.
    /// </summary>
    static HangarControl mIns;

    /// <summary>
    /// mIns is filled by the first call that finds an object and reused after that;
    /// FindObjectOfType returns null when no active HangarControl exists, so callers get null in
    /// that case.
    /// </summary>
    public static HangarControl Instance()
    {
        if (mIns == null)
        {
            mIns = FindObjectOfType<HangarControl>();
        }
        return mIns;
    }

    [HideInInspector]
    public static HangarControl instance;

    void Awake()
    {
        instance = this;
    }

    #endregion

    #endregion

    #region Function

    /// <summary>
    /// Time gathered since the last bar step; Update compares it with IntervalTime.
    /// </summary>
    private float CurrentTime = 0.0f;

    // Use this for initialization
    void OnEnable()
    {
        // Resetting the timer makes the first bar step wait a full IntervalTime after the screen
        // opens.
        CurrentTime = 0;
        // Starts on the equipped plane; its enum value cast to int is used as the table row, so it
        // must fall in 0-3.
        m_CurrentPlaneIndex = (int)PlayerData.GetCurrentPlayerPlane();

        ShowPlane(m_CurrentPlaneIndex);
        // Describes covers planes 1-3 only, so index - 1 maps plane 1 to Describes[0] and plane 0
        // to -1, which hides every description.
        ShowDescribe(m_CurrentPlaneIndex - 1);
        ShowAttackOrBloodBackground(m_CurrentPlaneIndex);
        // ShowPlane has already run UpdateButton; these calls repeat the button, label and cost
        // refresh, then UpdateBlood sets health from the saved plane type.
        UpdateButton();
        UpdateDescribeLabel();
        UpdateStrengthenButton();
        UpdateStrengthenCostGold();
        UpdateBlood();
    }

    public void EquidPlane() 
    {
        // Saves the viewed plane's key as the equipped plane, then UpdateButton swaps the equip
        // button for the equipped badge.
        PlayerData.SetCurrentPlayerPlane(PlayerData.TypeToKey((PlayerData.PlaneType)m_CurrentPlaneIndex));
        UpdateButton();
    }

    void Update()
    {
        // Levels are refreshed every frame so labels and bar targets pick up level changes without
        // an explicit refresh call.
        PlaneLevelControl.Instance().SetLevels();
        UpdateDescribeLabel();
        CurrentTime += Time.deltaTime;

        // Bars advance one segment per IntervalTime; e.g. with IntervalTime 0.05 and a target of
        // 8, an empty bar fills in 8 steps, about 0.4 s. Resetting CurrentTime to 0 drops any
        // overshoot.
        if (CurrentTime < IntervalTime)
            return;
        CurrentTime = 0;
        // Levels[index] picks the column, so it must stay in 0-4. A bar below its target grows and
        // the two checks further down shrink one above it, one segment per step.
        if (CurrentAttackLevel < NewAttackLevel[m_CurrentPlaneIndex, PlaneLevelControl.Instance().Levels[m_CurrentPlaneIndex]])
        {
            CurrentAttackLevel++;
            AttackLevelIcon.width = CurrentAttackLevel * spriteWidth;
        }
        if (CurrentBloodLevel < NewBloodLevel[m_CurrentPlaneIndex, PlaneLevelControl.Instance().Levels[m_CurrentPlaneIndex]])
        {
            CurrentBloodLevel++;
            BloodLevelIcon.width = CurrentBloodLevel * spriteWidth;
        }
        if (CurrentAttackLevel > NewAttackLevel[m_CurrentPlaneIndex, PlaneLevelControl.Instance().Levels[m_CurrentPlaneIndex]])
        {
            CurrentAttackLevel--;
            AttackLevelIcon.width = CurrentAttackLevel * spriteWidth;
        }
        if (CurrentBloodLevel > NewBloodLevel[m_CurrentPlaneIndex, PlaneLevelControl.Instance().Levels[m_CurrentPlaneIndex]])
        {
            CurrentBloodLevel--;
            BloodLevelIcon.width = CurrentBloodLevel * spriteWidth;
        }
        // Plane 0 never shows the buy button; this also undoes ShowFirstPlane turning it on.
        if (m_CurrentPlaneIndex == 0)
        {
            BuyPlaneButton.SetActive(false);
        }
    }

    public GameObject EnoughEuipButton;

    #region Choice Window

    /// <summary>
    /// Window opened by the not-enough-gold strengthen button set up in
    /// SetStrengthenButtonState(true).
    /// </summary>
    public GameObject GoldWindow;

    /// <summary>
    /// 更新按钮显示内容
    /// </summary>
    public void UpdateButton()
    {
        PlayerData.PlaneType currentType = (PlayerData.PlaneType)m_CurrentPlaneIndex;
        // A saved value below 0 means locked; BuyPlane saves 1 for an unlocked plane.
        int UnLockValue = DataManager.GetSavedInt(PlayerData.TypeToKey(currentType));
        if ( UnLockValue< 0)
        {

            BuyPlaneButton.SetActive(true);

            // Points the child purchase component at this plane's item: index 1, 2 and 3 map to
            // Fighter_2, Fighter_4 and Fighter_6; other indexes only log and keep the old type.
            androidBuyProps = BuyPlaneButton.GetComponentInChildren<AdroidBuyProps>();

            if (androidBuyProps)
            {
                switch (m_CurrentPlaneIndex)
                {
                    case 1:
                        {
                            androidBuyProps.buyType = AdroidBuyProps.BuyType.Fighter_2;
                        }
                        break;
                    case 2:
                        {
                            androidBuyProps.buyType = AdroidBuyProps.BuyType.Fighter_4;

                        }
                        break;
                    case 3:
                        {
                             androidBuyProps.buyType = AdroidBuyProps.BuyType.Fighter_6;
                        }
                        break;
                    default:
                        Debug.Log("没有此战机类型购买");
                        break;
                }
            }


            // A locked plane can be neither equipped nor shown as equipped, and its price text
            // comes from DataConfigs.PlaneMoneyCost by index.
            ButtonEquiedPlane.gameObject.SetActive(false);
            ButtonEquiePlane.gameObject.SetActive(false);
            PlaneCostLabel.text = DataConfigs.PlaneMoneyCost[m_CurrentPlaneIndex];
        }
        else
        {
            BuyPlaneButton.SetActive(false);
            // Only the equipped plane shows the equipped badge; any other unlocked plane shows the
            // equip button.
            if (PlayerData.GetCurrentPlayerPlane() == currentType)
            {
                ButtonEquiedPlane.gameObject.SetActive(true);
                ButtonEquiePlane.gameObject.SetActive(false);
            }
            else
            {
                ButtonEquiedPlane.gameObject.SetActive(false);
                ButtonEquiePlane.gameObject.SetActive(true);
            }

        }
        // Strengthen state depends on unlock status and gold, so it is refreshed after every
        // button change.
        UpdateStrengthenButton();
        UpdateStrengthenCostGold();
        UpdateDescribeLabel();
    }

    #endregion

    #region Plane UI Change

    /// <summary>
    /// 显示下一个战机,以及当前战机等级对应的强化UI、介绍说明
    /// </summary>
    public void NextPlane()
    {
        // Wraps past the last model back to 0; with 4 models, 3 becomes 0. The buy button is
        // hidden for plane 0, which Update also enforces.
        m_CurrentPlaneIndex++;
        if (m_CurrentPlaneIndex == ViewPlanes.Length)
        {
            m_CurrentPlaneIndex = 0;
            BuyPlaneButton.SetActive(false);
        }

        // ShowPlane also refreshes the buttons through UpdateButton, so no separate button update
        // is needed here.
        ShowPlane(m_CurrentPlaneIndex);
        ShowDescribe(m_CurrentPlaneIndex - 1);

        ShowAttackOrBloodBackground(m_CurrentPlaneIndex);
        // Bars restart empty so Update regrows them to the new plane's targets instead of sliding
        // from the previous plane's values.
        CurrentAttackLevel = 0;
        AttackLevelIcon.width = CurrentAttackLevel * spriteWidth;
        CurrentBloodLevel = 0;
        BloodLevelIcon.width = CurrentBloodLevel * spriteWidth;
        UpdateDescribeLabel();
        Debug.Log(PlaneLevelControl.Instance().Levels[m_CurrentPlaneIndex]);

    }

    /// <summary>
    /// 显示上一个战机,以及当前战机等级对应的强化UI、介绍说明.
    /// </summary>
    public void PreviousPlane()
    {
        // Wraps below 0 to the last model, so index 0 becomes ViewPlanes.Length - 1.
        m_CurrentPlaneIndex--;
        if (m_CurrentPlaneIndex == -1)
        {
            m_CurrentPlaneIndex = ViewPlanes.Length - 1;
        }

        ShowPlane(m_CurrentPlaneIndex);
        ShowDescribe(m_CurrentPlaneIndex - 1);

        ShowAttackOrBloodBackground(m_CurrentPlaneIndex);
        CurrentAttackLevel = 0;
        AttackLevelIcon.width = CurrentAttackLevel * spriteWidth;
        CurrentBloodLevel = 0;
        BloodLevelIcon.width = CurrentBloodLevel * spriteWidth;
        UpdateDescribeLabel();
        Debug.Log(PlaneLevelControl.Instance().Levels[m_CurrentPlaneIndex]);
    }

    /// <summary>
    /// 退出机库时重置显示位置
    /// </summary>
    public void ShowFirstPlane()
    {
        // Does not resize the bar backgrounds; it sets BuyPlaneButton active after ShowPlane's
        // UpdateButton has run, overriding it until Update hides it again while the index is 0.
        m_CurrentPlaneIndex = 0;
        ShowPlane(m_CurrentPlaneIndex);
        ShowDescribe(m_CurrentPlaneIndex - 1);
        CurrentAttackLevel = 0;
        AttackLevelIcon.width = CurrentAttackLevel * spriteWidth;
        CurrentBloodLevel = 0;
        BloodLevelIcon.width = CurrentBloodLevel * spriteWidth;
        BuyPlaneButton.SetActive(true);
        UpdateDescribeLabel();
    }

    /// <summary>
    /// 用于显示第一架战机，第二架未解锁战机，第三架战机
    /// </summary>
    /// <param name="index">战机索引</param>
    public void ShowPlane(int index)
    {
        // Activates the model at index and deactivates any other active one; an index outside the
        // array leaves every model hidden.
        for (int count = ViewPlanes.Length, j = 0; j < count; j++)
        {
            if (j == index)
            {
                ViewPlanes[j].gameObject.SetActive(true);
            }
            else if (ViewPlanes[j].gameObject.activeSelf)
            {
                ViewPlanes[j].gameObject.SetActive(false);
            }

        }

        ShowPlaneLevelSprite();
        // The name comes from DataConfigs.PlaneName by the same index; UpdateButton then rebuilds
        // the buttons for this plane.
        ViewUI.PlaneName.text = DataConfigs.PlaneName[index];

        UpdateButton();
    }

    public void ShowPlaneLevelSprite()
    {
        // Turns the stored level into the badge sprite name. Plane 0 jumps from below 3 to 3 when
        // strengthened and plane 1 from below 2 to 2, so the skipped levels are subtracted: plane
        // 0 at level 3 gives 4 - 2 = "lv2", plane 1 at level 2 gives 3 - 1 = "lv2", plane 2 at
        // level 4 gives "lv5", and an unstrengthened plane shows "lv1".
        int _level = GetLevelCost(m_CurrentPlaneIndex)+1;
        if (m_CurrentPlaneIndex == 0)
        {
            if (_level > 2)
            {
                _level = _level - 2;
            }
        }
        else if (m_CurrentPlaneIndex == 1)
        {
            if (_level > 1)
            {
                _level = _level - 1;
            }
        }
        PlaneLevel.spriteName = "lv"+ _level.ToString();
    }
    /// <summary>
    /// 用于战机1、战机2显示攻击力和生命值的底
    /// </summary>
    /// <param name="index">战机索引</param>
    private void ShowAttackOrBloodBackground(int index)
    {
        // The background is sized for the level-4 column, with wider 23 px segments plus a 13 px
        // gap; plane 0 gets 12 * 23 + 13 = 289 px for attack and 15 * 23 + 13 = 358 px for health.
        int SpriteWidth = 23;
        int SpriteGap = 13;
        AttackBackground.width = NewAttackLevel[index, 4] * SpriteWidth + SpriteGap;
        BloodBackground.width = NewBloodLevel[index, 4] * SpriteWidth + SpriteGap;

    }

    /// <summary>
    /// 用户显示战机2-4机的战机说明
    /// </summary>
    /// <param name="index">战机类型索引</param>
    public void ShowDescribe(int index)
    {
        // An index of -1 (plane 0) hides every description; 0 or more shows that entry and hides
        // the others that are active.
        int length = Describes.Length;
        if (index > -1)
        {
            for (int i = 0; i < length; i++)
            {
                if (i == index)
                {
                    Describes[i].gameObject.SetActive(true);
                }
                else if (Describes[i].gameObject.activeSelf)
                {
                    Describes[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < length; i++)
            {
                Describes[i].SetActive(false);
            }
        }

    }

    /// <summary>
    /// 解锁对应类型的战机
    /// </summary>
    public void BuyPlane()
    {
        // Reports the purchase to analytics with the plane type name, quantity 1 and this plane's
        // first column of DataConfigs.PlaneCostGold, before unlocking it.
        TalkingDataManager.OnPurchase(((PlayerData.PlaneType)m_CurrentPlaneIndex).ToString(), 1, DataConfigs.PlaneCostGold[m_CurrentPlaneIndex, 0]);

        PlayerData.PlaneType currentType = (PlayerData.PlaneType)m_CurrentPlaneIndex;
        string planeKey = PlayerData.TypeToKey(currentType);
        // Saving 1 moves the unlock value out of the locked range checked by UpdateButton;
        // EquidPlane then equips the plane and refreshes the buttons.
        DataManager.SaveValue(planeKey, 1);

        EquidPlane();
        UpdateStrengthenButton();

    }

    /// <summary>
    /// 强化战机1.3.4
    /// </summary>
    public void TrialStrengthen()
    {
        // Sets plane 0 straight to level 3 with no gold spent, the same level its first paid
        // strengthen gives, and persists it under key_FirstPlaneLevel.
        PlaneLevelControl.Instance().FirstPlaneLevel = 3;
        DataManager.SetInt("key_FirstPlaneLevel", PlaneLevelControl.Instance().FirstPlaneLevel);
        UpdateStrengthenButton();
        UpdateStrengthenCostGold();
        ViewControl.UpdateLiaojiState();
    }


    /// <summary>
    /// 强化战机1.3.4
    /// </summary>
    public void Strenthen()
    {
        Debug.Log("点击强化按钮");
        //用于判断是否调用下载弹窗
        if (DataManager.FirstStrengthen_Fail == false)
        {
            // Set on the first press whether or not gold is then spent, and never cleared here.
            DataManager.FirstStrengthen_Fail = true;
        }
        int Levelindex;

        // Stays 0 unless a strengthen was paid for, and is the amount logged at the end.
        int StengthenCost = 0;

        if (m_CurrentPlaneIndex == 0)
        {
            Levelindex = PlaneLevelControl.Instance().FirstPlaneLevel;
            if (Levelindex < 4)
            {
               // UpdateStrengthenCostGold both rewrites the cost labels and returns the price for
               // the current level; if CostGold fails, the method returns before any level change,
               // badge update or analytics event.
               StengthenCost = UpdateStrengthenCostGold();
               if (!DataManager.GetInstance().CostGold(StengthenCost))
                   return;
                // Plane 0 skips from any level below 3 straight to 3, then goes from 3 to 4; at 4
                // the outer check stops further strengthening.
                if (Levelindex < 3)
                {

                    PlaneLevelControl.Instance().FirstPlaneLevel = 3;
                }
                else
                {
                    PlaneLevelControl.Instance().FirstPlaneLevel++;
                }

                Debug.Log("当前的血量是" + DataConfigs.playerHealthPoint);
                // Persisted before refreshing, since UpdateStrengthenButton reads the saved
                // key_FirstPlaneLevel rather than PlaneLevelControl.
                DataManager.SetInt("key_FirstPlaneLevel", PlaneLevelControl.Instance().FirstPlaneLevel);
                Debug.Log(DataManager.GetInt("key_FirstPlaneLevel"));

                UpdateStrengthenButton();
                UpdateStrengthenCostGold();
                ViewControl.UpdateLiaojiState();

                Debug.Log("战机1强化一个等级，当前等级" + PlaneLevelControl.Instance().FirstPlaneLevel);
            }
        }
        else if (m_CurrentPlaneIndex == 1)
        {
            Levelindex = PlaneLevelControl.Instance().SecondPlaneLevel;
            if (Levelindex < 4)
            {
                StengthenCost = UpdateStrengthenCostGold();
                if (!DataManager.GetInstance().CostGold(StengthenCost))
                    return;
                // Plane 1 jumps from below 2 to 2, then steps 2 to 3 to 4.
                if (Levelindex < 2)
                {
                    PlaneLevelControl.Instance().SecondPlaneLevel = 2;
                }
                else
                {
                    PlaneLevelControl.Instance().SecondPlaneLevel++;
                }
                Debug.Log("当前的血量是" + DataConfigs.playerHealthPoint);
                DataManager.SetInt("key_SecondPlaneLevel", PlaneLevelControl.Instance().SecondPlaneLevel);
                Debug.Log(DataManager.GetInt("key_SecondPlaneLevel"));
                // SetLevels refreshes Levels so UpdateDescribeLabel shows the new level's texts at
                // once.
                PlaneLevelControl.Instance().SetLevels();
                UpdateDescribeLabel();
                UpdateStrengthenButton();
                UpdateStrengthenCostGold();
                ViewControl.UpdateLiaojiState();
                Debug.Log("战机2强化一个等级，当前等级" + PlaneLevelControl.Instance().SecondPlaneLevel);
            }
        }
        else if (m_CurrentPlaneIndex == 2)
        {
            if (PlaneLevelControl.Instance().ThirdPlaneLevel < 4)
            {
                StengthenCost = UpdateStrengthenCostGold();
                if (!DataManager.GetInstance().CostGold(StengthenCost))
                    return;
                // Planes 2 and 3 rise one level per paid strengthen, from 0 up to 4.
                PlaneLevelControl.Instance().ThirdPlaneLevel++;
                DataManager.SetInt("key_ThirdPlaneLevel", PlaneLevelControl.Instance().ThirdPlaneLevel);
                Debug.Log(DataManager.GetInt("key_ThirdPlaneLevel"));
                Debug.Log("当前的血量是" + DataConfigs.playerHealthPoint);
                UpdateStrengthenButton();
                UpdateStrengthenCostGold();
                ViewControl.UpdateLiaojiState();
                Debug.Log("战机3强化一个等级，当前等级" + PlaneLevelControl.Instance().ThirdPlaneLevel);
            }
        }
        else if (m_CurrentPlaneIndex == 3)
        {
            if (PlaneLevelControl.Instance().FourthPlaneLevel < 4)
            {
                StengthenCost = UpdateStrengthenCostGold();
                if (!DataManager.GetInstance().CostGold(StengthenCost))
                    return;
                PlaneLevelControl.Instance().FourthPlaneLevel++;
                DataManager.SetInt("key_FourthPlaneLevel", PlaneLevelControl.Instance().FourthPlaneLevel);
                Debug.Log(DataManager.GetInt("key_FourthPlaneLevel"));
                Debug.Log("当前的血量是" + DataConfigs.playerHealthPoint);
                UpdateDescribeLabel();
                UpdateStrengthenButton();
                UpdateStrengthenCostGold();
                ViewControl.UpdateLiaojiState();
                Debug.Log("战机四强化一个等级，当前等级" + PlaneLevelControl.Instance().FourthPlaneLevel);
            }
        }
        // Runs even when nothing was upgraded, such as at level 4 or for an index outside 0-3.
        ShowPlaneLevelSprite();






        //统计埋点
        string buyType = "consumebaoshi";
        // This analytics event is sent at the top level too (nothing upgraded), with a cost of 0.
        string amountValue = StengthenCost.ToString();
        // The attribute uses the equipped plane's key and the player level, not the plane being
        // viewed.
        string attribute = PlayerData.GetCurrentPlayerPlaneKey() + PlayerData.GetCurrentPlayerLevel();
        Operator.Instance().logEvent(buyType, amountValue, attribute);
    }
    #endregion
    /// <summary>
    /// 更新强化按钮的状态，若1战机没有强化过，则强化按钮替代为锁定战机的按钮
    /// </summary>
    public void UpdateStrengthenButton()
    {
        // Chooses among four states: locked plane (unlock prompt), level below 4 with too little
        // gold (gold prompt), level below 4 with enough gold (strengthen button), and level 4 or
        // more (max button).
        PlayerData.PlaneType currentType = (PlayerData.PlaneType)m_CurrentPlaneIndex;
        int UnLockValue = DataManager.GetSavedInt(PlayerData.TypeToKey(currentType));

        
        int goldvalue = DataManager.GetInstance().Value_Gold_Count;
        // Called for its label update as well as the price; e.g. a price of 500 with 300 gold
        // shows the gold prompt, while 500 with exactly 500 gold shows the strengthen button.
        int StrenthenCostGold = UpdateStrengthenCostGold();

        if (UnLockValue < 0)
        {
            SetStrengthenButtonState(false);
        }
        else
        {
            NoStrengthenButtonParent.SetActive(false);

            if (m_CurrentPlaneIndex == 0)
            {
                // Reads the persisted level, not PlaneLevelControl, which is why Strenthen saves
                // before calling this.
                if (DataManager.GetInt("key_FirstPlaneLevel") < 4)
                {
                    
                    if (StrenthenCostGold > goldvalue)
                    {
                        
                        SetStrengthenButtonState(true);
                    }
                    else
                    {
                        
                        StrengthenButton.SetActive(true);                
                        MaxStrengthenButton.SetActive(false);
                    }
                   
                }
                else
                {
                    StrengthenButton.SetActive(false);
                    MaxStrengthenButton.SetActive(true);
                }
            }
            else if (m_CurrentPlaneIndex == 1)
            {
                if (DataManager.GetInt("key_SecondPlaneLevel") < 4)
                {
                   
                    if (StrenthenCostGold > goldvalue)
                    {
                        
                        SetStrengthenButtonState(true);
                    }
                    else
                    {
                       
                        StrengthenButton.SetActive(true);
                        MaxStrengthenButton.SetActive(false);
                    }
                }
                else
                {
                    StrengthenButton.SetActive(false);
                    MaxStrengthenButton.SetActive(true);
                }
            }
            else if (m_CurrentPlaneIndex == 2)
            {
                if (DataManager.GetInt("key_ThirdPlaneLevel") < 4)
                {
                  
                    if (StrenthenCostGold > goldvalue)
                    {
                       
                        SetStrengthenButtonState(true);
                        
                    }
                    else
                    {
                        StrengthenButton.SetActive(true);
                        MaxStrengthenButton.SetActive(false);
                    }
                }
                else
                {
                    
                    StrengthenButton.SetActive(false);
                    MaxStrengthenButton.SetActive(true);
                }
            }
            else if (m_CurrentPlaneIndex == 3)
            {
                if (DataManager.GetInt("key_FourthPlaneLevel") < 4)
                {
                   
                    if (StrenthenCostGold > goldvalue)
                    {
                        SetStrengthenButtonState(true);
                    }
                    else
                    {
                        StrengthenButton.SetActive(true);
                        MaxStrengthenButton.SetActive(false);
                    }


                    
                }
                else
                {
                    StrengthenButton.SetActive(false);
                    MaxStrengthenButton.SetActive(true);
                }
            }
        }
    }

    //强化按钮的等级为0   
    public void SetStrengthenButtonState(bool isUnlockPlane)
    {
        // true sets up the not-enough-gold prompt that opens GoldWindow and carries a
        // SendBuyFunction for strengthening; false sets up the unlock prompt that opens
        // ConfirmBuyPlaneWindow and sets the purchase type through a UIButton. Each branch removes
        // the component the other state added.
        if (isUnlockPlane)
        {
            NoStrengthenButtonParent.SetActive(true);
            NoStrengthenButtonSprite.spriteName = "ButtonBlue";
            UIButtonActivate btn = NoStrenthenButton.GetComponent<UIButtonActivate>();
            if (btn == null)
            {
                btn = NoStrenthenButton.AddComponent<UIButtonActivate>();
            }
            btn.target = GoldWindow;
            btn.state = true;

            StrengthenButton.SetActive(false);
            MaxStrengthenButton.SetActive(false);
            UIButton button = NoStrenthenButton.GetComponent<UIButton>();
            if (button != null)
            {
                // Removing the UIButton also drops the SetPopBuyPlaneType click handler added in
                // the unlock state; Unity destroys it at the end of the frame.
                Destroy(button);
            }
            SendBuyFunction func = NoStrenthenButton.GetComponent<SendBuyFunction>();

            if (func == null)
            {
                func = NoStrenthenButton.AddComponent<SendBuyFunction>();
            }
            // Hands it the not-enough-gold cost label, which UpdateStrengthenCostGold keeps
            // current.
            func.CostLabel = StrenthenCostGoldNotEnough;
            func.RegistType = SendBuyFunction.Type.StrengthenPlane;
        }
        else
        {
            NoStrengthenButtonParent.SetActive(true);
            NoStrengthenButtonSprite.spriteName = "Button";
            UIButtonActivate btn = NoStrenthenButton.GetComponent<UIButtonActivate>();
            if (btn == null)
            {
                btn = NoStrenthenButton.AddComponent<UIButtonActivate>();
            }
            btn.target = ConfirmBuyPlaneWindow;
            btn.state = true;

            StrengthenButton.SetActive(false);
            MaxStrengthenButton.SetActive(false);
            SendBuyFunction func = NoStrenthenButton.GetComponent<SendBuyFunction>();

            if (func != null)
            {
                Destroy(func);
            }
            UIButton button = NoStrenthenButton.GetComponent<UIButton>();
            if (button == null)
            {
                button = NoStrenthenButton.AddComponent<UIButton>();
            }
            // SetPopBuyPlaneType runs on click so the popup's purchase matches the plane being
            // viewed at that moment.
            EventDelegate.Add(button.onClick, SetPopBuyPlaneType);
        }
    }

    public void SetPopBuyPlaneType()
    {
        // Adds an AdroidBuyProps when missing and copies the pay sounds into it, so the popup
        // button has a purchase component to configure.
        AdroidBuyProps buyProps = PopBuyPlaneButton.GetComponent<AdroidBuyProps>();

        if (buyProps == null)
        {
            buyProps = PopBuyPlaneButton.AddComponent<AdroidBuyProps>();

        }
        buyProps.m_PayScucessSound = PaySuccess;
        buyProps.m_PayFailSound = PayFail;

        // Same index-to-item mapping as UpdateButton; plane 0 keeps whatever type was set before.
        switch (m_CurrentPlaneIndex)
        {
            case 1:
                {
                    buyProps.buyType = AdroidBuyProps.BuyType.Fighter_2;
                }
                break;
            case 2:
                {
                    buyProps.buyType = AdroidBuyProps.BuyType.Fighter_4;
                }
                break;
            case 3:
                {
                    buyProps.buyType = AdroidBuyProps.BuyType.Fighter_6;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 获得战机强化等级
    /// </summary>
    /// <returns>强化等级</returns>
    /// <param name="PlaneType">PlaneType战机索引:0-3: 一代-四代</param>
    public int GetLevelCost(int PlaneType)
    {
        // Returns the plane's level when it is below 5; a level of 5 or more, or an index outside
        // 0-3, gives 0. E.g. ThirdPlaneLevel 4 returns 4.
        switch (PlaneType)
        {
            case 0:
                {
                    if (PlaneLevelControl.Instance().FirstPlaneLevel < 5)
                    {
                        return PlaneLevelControl.Instance().FirstPlaneLevel;
                    }
                }
                break;
            case 1:
                {
                    if (PlaneLevelControl.Instance().SecondPlaneLevel < 5)
                    {
                        return PlaneLevelControl.Instance().SecondPlaneLevel;
                    }
                }
                break;
            case 2:
                {
                    if (PlaneLevelControl.Instance().ThirdPlaneLevel < 5)
                    {
                        return PlaneLevelControl.Instance().ThirdPlaneLevel;
                    }
                }
                break;
            case 3:
                {
                    if (PlaneLevelControl.Instance().FourthPlaneLevel < 5)
                    {
                        return PlaneLevelControl.Instance().FourthPlaneLevel;
                    }
                }
                break;
            default:
                return 0;
        }
        return 0;
    }

    /// <summary>
    /// 更改相应强化按钮显示的金币数量,并返回此次强化消耗金币的值
    /// </summary>
    public int UpdateStrengthenCostGold()
    {
        // Capping at 3 keeps the column within 0-3, so a plane at level 4 shows its level-3 price;
        // e.g. plane 2 at level 4 reads StrengthenCostGold[2, 3]. The same number goes into both
        // cost labels.
        int level = GetLevelCost(m_CurrentPlaneIndex);
        //控制战机等级不能超过
        level = level > 3 ? 3 : level;
        int cost = DataConfigs.StrengthenCostGold[m_CurrentPlaneIndex, level];
        StrenthenCostGold.text = string.Empty + cost;
        StrenthenCostGoldNotEnough.text = string.Empty + cost;
        return cost;
    }

    public UILabel AmountLabel;
    public UILabel AmountNextLabel;
    public UILabel PercentLabel;
    public UILabel PercentNextLabel;
    public UILabel DurationLabel;
    public UILabel DurationNextLabel;
    public UILabel PropertyLabel;
    public GameObject[] HideLabels;
    /// <summary>
    /// 强化战机的货币种类标签
    /// </summary>
    public UILabel StrenthenCostGold;
    /// <summary>
    /// 刷新战机特效说明
    /// </summary>
    public void UpdateDescribeLabel()
    {
        // Plane 0 hides PropertyLabel; every other plane shows it.
        if (m_CurrentPlaneIndex == 0)
        {
            if (PropertyLabel.gameObject.activeSelf)
            {
                PropertyLabel.gameObject.SetActive(false);
            }

        }
        else
        {
            if (!PropertyLabel.gameObject.activeSelf)
            {
                PropertyLabel.gameObject.SetActive(true);
            }

        }
        // Levels must be 0-4 to index the five-entry text arrays; level 4 gives "10%", "20%" and
        // "4秒".
        AmountLabel.text = Amount[PlaneLevelControl.Instance().Levels[m_CurrentPlaneIndex]];
        PercentLabel.text = Percent[PlaneLevelControl.Instance().Levels[m_CurrentPlaneIndex]];
        DurationLabel.text = Duration[PlaneLevelControl.Instance().Levels[m_CurrentPlaneIndex]];
    }


    /// <summary>
    /// 刷新战机的生命值
    /// </summary>
    public void UpdateBlood()
    {
        // Health is set from the saved "Key_CurrentPlaneType" integer.
        DataConfigs.SetBlood(DataManager.GetSavedInt(("Key_CurrentPlaneType")));
    }

    //显示战机视图
    public void ShowViewUI()
    {
        if (!ViewUI.gameObject.activeSelf)
        {
            ViewUI.gameObject.SetActive(true);
        }
    }
    #endregion

}
