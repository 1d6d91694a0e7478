using System;
using Device;
using UnityEngine;

// The main menu (MainUI scene) as its scene would hold it: the menu controller with its windows and
// tabs, the hangar, the phone, and the small builders the menu tests share.
public static class MenuScene
{
	public static GameObject Go(string name, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.SetActive(active);
		return go;
	}

	public static T Add<T>(string name, bool active = true) where T : Component
	{
		return Go(name, active).AddComponent<T>();
	}

	// Inspector fields are set before Awake/OnEnable, as a scene would have them.
	public static T Build<T>(string name, Action<T> set, bool active = true) where T : Component
	{
		GameObject go = Go(name, false);
		T c = go.AddComponent<T>();
		set(c);
		go.SetActive(active);
		return c;
	}

	public static int Gold { get { return DataManager.GetInstance().Value_Gold_Count; } set { DataManager.GetInstance().Value_Gold_Count = value; } }

	// A saved game on a phone whose carrier answers unpaid; PluginsManager receives its answers.
	public static PhoneActivity Phone()
	{
		PhoneActivity phone = new PhoneActivity();
		EngineHost.AndroidActivity = phone;
		DataManager.InitData();
		Add<PluginsManager>("PluginsManager");
		return phone;
	}

	// Registers the MainUI scene (made by build) and an empty loading scene after it, in build order.
	public static void RegisterMenuScenes(Action build)
	{
		EngineHost.RegisterScene("MainUI", build);
		EngineHost.RegisterScene("LoadingScence", () => Go("Loading"));
	}

	// The menu, opening on the tab mainUIID names; its Start runs on the next step.
	public static MainUIControl BuildMenu(int mainUIID = 1)
	{
		DataConfigs.MainUIID = mainUIID;
		return Build<MainUIControl>("UI Root", m =>
		{
			m.Label_Gold_Count = Add<UILabel>("Gold");
			m.Store_Window_Home = Go("StoreHome");
			m.Store_Window_BuyGold = Go("BuyGold", false);
			m.Store_Window_BuyPlane_List = Go("PlaneList", false);
			m.Store_Window_BuyProp_List = Go("PropList", false);
			m.Button_CloseGoldWindow = Go("CloseGold");
			m.ChooseLevel_Window = Go("ChooseLevel");
			m.StartItem_Window = Go("StartItem", false);
			m.FirstWindow = Go("FirstWindow", false);
			m.ItemWindow = Go("ItemWindow", false);
			m.ConfirmQuitGameWindow = Go("ConfirmQuit", false);
			m.VersionLabel = Add<UILabel>("Version");
			m.HideBuyPlane = Go("HideBuyPlane");
			m.Confirm_Window = Go("Confirm", false);
			m.NotEnough_Gold_Window = Go("NotEnough", false);
			m.UnlockPlaneSuccessWindow = Go("UnlockPlaneSuccess", false);
			m.PlaneDescribe = Add<UILabel>("Describe");
			m.PlaneProperty = Add<UILabel>("Property");
			m.PlaneMaxLevel = Add<UILabel>("MaxLevel");
			m.BackgroundMusicClip = new AudioClip("bgm_menu", 60f);
			m.TabLevelToggle = Tab("TabLevel");
			m.TabHangarToggle = Tab("TabHangar");
			m.TabStoreToggle = Tab("TabStore");
			m.TabRankToggle = Tab("TabRank");
			m.TabLevelToggle.value = true;
		});
	}

	// The menu after its first frame.
	public static MainUIControl StartMenu()
	{
		MainUIControl menu = BuildMenu();
		EngineHost.Step();
		return menu;
	}

	// The menu's tabs are radio buttons of one group.
	static UIToggle Tab(string name)
	{
		return Build<UIToggle>(name, t => t.group = 1);
	}

	// The level map: ten cards on a centring grid in a scroll view; cards start the level through menu.
	public static UpdateCurrentLevelButton BuildLevelMap(MainUIControl menu = null)
	{
		UIScrollView scroll = Add<UIScrollView>("LevelScroll");
		scroll.gameObject.AddComponent<UIPanel>();
		return Build<UpdateCurrentLevelButton>("LevelGrid", map =>
		{
			map.transform.parent = scroll.transform;
			map.gameObject.AddComponent<UICenterOnChild>();
			map.StartItem_Window = menu != null ? menu.StartItem_Window : Go("StartItem");
			map.LockSprites = new GameObject[10];
			map.PlaySprites = new GameObject[10];
			map.LevelSprites = new GameObject[10];
			for (int i = 0; i < 10; i++)
			{
				map.LockSprites[i] = Go("Lock" + i);
				map.PlaySprites[i] = Go("Play" + i);
				map.LevelSprites[i] = Go("Level" + i);
				StartLoadLevel card = Add<StartLoadLevel>("Card" + i);
				card.transform.parent = map.transform;
				card.mainUIControl = menu;
				card.DiifficultyObjects = new GameObject[] { Go("Easy"), Go("Normal") };
				card.gameObject.AddComponent<UISprite>();
				card.FinishTween = card.gameObject.AddComponent<TweenAlpha>();
				card.tween = card.gameObject.AddComponent<TweenScale>();
				card.tween.enabled = false;
				card.SucessAudio = new AudioClip("click_ok", 0.2f);
				card.FailAudio = new AudioClip("click_fail", 0.2f);
				map.list.Add(card.transform);
			}
		});
	}

	// The prepare window (StartItem_Window) with its item counts; inactive until the menu opens it.
	public static AttributeItems BuildPrepareWindow(bool active)
	{
		return Build<AttributeItems>("PrepareWindow", a =>
		{
			a.PropsItem3 = Go("Item3");
			a.PropsItem4 = Go("Item4");
			a.m_BoomCountLabel = new UILabel[] { Add<UILabel>("Booms") };
			a.m_HealthPotsCountLabel = new UILabel[0];
			a.m_ShieldCountLabel = new UILabel[0];
			a.ShowButtons = a.hideButtons = new GameObject[0];
		}, active);
	}

	// The hangar with its plane view shown; the locked plane's buy button carries the carrier payment.
	public static HangarControl BuildHangar()
	{
		ViewUIControl view = Build<ViewUIControl>("ViewUI", v =>
		{
			v.PlaneName = Add<UILabel>("PlaneName");
			v.zhixiandanliaoji = Go("l1", false);
			v.sandanliaoji = Go("l2", false);
			v.zhijiguangliaoji = Go("l3", false);
			v.wanjiguangliaoji = Go("l4", false);
		}, false);
		GameObject buyPlane = Go("BuyPlane");
		Add<AdroidBuyProps>("Pay").transform.parent = buyPlane.transform;
		HangarControl hangar = Build<HangarControl>("Hangar", h =>
		{
			h.ViewUI = h.ViewControl = view;
			h.ViewPlanes = new GameObject[] { Go("p0"), Go("p1"), Go("p2"), Go("p3") };
			h.Describes = new GameObject[] { Go("d1"), Go("d2"), Go("d3") };
			h.PlaneLevel = Add<UISprite>("Badge");
			h.AttackLevelIcon = Add<UISprite>("Attack");
			h.AttackBackground = Add<UISprite>("AttackBg");
			h.BloodLevelIcon = Add<UISprite>("Blood");
			h.BloodBackground = Add<UISprite>("BloodBg");
			h.ButtonEquiePlane = Go("Equip");
			h.ButtonEquiedPlane = Add<HangerButtonInfo>("Equipped");
			h.BuyPlaneButton = buyPlane;
			h.PlaneCostLabel = Add<UILabel>("PlaneCost");
			h.StrengthenButton = Go("Strengthen");
			h.MaxStrengthenButton = Go("Max");
			h.NoStrengthenButtonParent = Go("NoStrengthen");
			h.NoStrenthenButton = Go("NoStrengthenButton");
			h.NoStrengthenButtonSprite = Add<UISprite>("NoStrengthenSprite");
			h.ConfirmBuyPlaneWindow = Go("ConfirmBuyPlane", false);
			h.GoldWindow = Go("GoldWindow", false);
			h.PopBuyPlaneButton = Go("PopBuyPlane");
			h.StrenthenCostGold = Add<UILabel>("Cost");
			h.StrenthenCostGoldNotEnough = Add<UILabel>("CostShort");
			h.PropertyLabel = Add<UILabel>("Property");
			h.AmountLabel = Add<UILabel>("Amount");
			h.PercentLabel = Add<UILabel>("Percent");
			h.DurationLabel = Add<UILabel>("Duration");
		});
		view.hangarControl = hangar;
		view.gameObject.SetActive(true);
		return hangar;
	}
}
