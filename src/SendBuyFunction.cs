/*
 * Routes shop button clicks to purchase actions. OnClick passes the Inspector-chosen RegistType to
 * RegistFunction, which resets BuyEventHandler and subscribes one purchase method to BuyEvent;
 * CallBuyEventFunction then fires that event every 15 frames while its object is active. Each
 * purchase method reads a cost and returns silently when the cost exceeds the gold balance. It
 * then either deducts gold and grants the item here or hands off to HangarControl or
 * GameUIControl, and finally closes the GoldWindow or the store window.
 */
using UnityEngine;


public class SendBuyFunction : MonoBehaviour {
	/// <summary>
	/// Only Instance assigns this; it creates the object with new on the first call and returns the
	/// same one after.
	/// </summary>
	[HideInInspector] private static SendBuyFunction instance;
	public SendBuyFunction.Type RegistType;
	/// <summary>
	/// Read only by BuyPlane and StrengthenPlane, whose cost is this label's text parsed as an
	/// integer.
	/// </summary>
	public UILabel CostLabel;
	
	/// <summary>
	/// Chooses the closing step after BuyBoom, BuyAutoBoom, BuyShield and BuyHealthPot: true closes
	/// GoldWindow, false hides MainUIControl's store window.
	/// </summary>
	public bool isPrepareWindow; 
	public static SendBuyFunction Instance()
	{
		if(instance == null)
		{
			instance = new SendBuyFunction();
		}
		return instance;
	}
	
	/// <summary>
	/// 准备界面中买弹药(用于商店，也用于自动售卖)
	/// </summary>
	public void BuyBoom()
	{
		//如果宝石不够，返回
		int cost = JewelCostTab.GetInstance().Boom_3;
		int current_gold = DataManager.GetInstance().Value_Gold_Count;
		// A cost equal to the balance still buys: with cost 30 and 30 gold the balance drops to 0,
		// while with 29 gold the method returns with nothing changed.
		if(cost > current_gold)
		{
			return;
		}
		
		DataManager.GetInstance().Value_Gold_Count -= cost;
		AttributeItems.Instance.BuyBoom();
		if(isPrepareWindow)
		{
			GoldWindow.instance.IsLevelEnd = true;
			GoldWindow.instance.CloseWindow();
		}
		else
		{
			MainUIControl.instance.HideStoreWindow();
		}
		
		Debug.Log("代理方法被执行");
	}
	/// <summary>
	/// 准备界面中买自动售卖
	/// </summary>
	public void BuyAutoBoom()
	{
		//如果宝石不够，返回
		int cost = JewelCostTab.GetInstance().AutoBoom;
		int current_gold = DataManager.GetInstance().Value_Gold_Count;
		if(cost > current_gold)
		{
			return;
		}
		
		DataManager.GetInstance().Value_Gold_Count -= cost;
		AttributeItems.Instance.BuyAutoBoom();
		// Unlike BuyBoom, this path closes GoldWindow without setting IsLevelEnd.
		if(isPrepareWindow)
		{
			GoldWindow.instance.CloseWindow();
		}
		else
		{
			MainUIControl.instance.HideStoreWindow();
		}
		
		Debug.Log("代理方法被执行");
	}
	
	/// <summary>
	/// 准备界面中购买新飞机
	/// </summary>
	public void BuyPlane()
	{
		//如果宝石不够，返回
		int cost = int.Parse(CostLabel.text.ToString());
		// int.Parse above throws FormatException unless CostLabel shows a plain integer such as
		// 120.
		int current_gold = DataManager.GetInstance().Value_Gold_Count;
		if(cost > current_gold)
		{
			return;
		}
		
		// HangarControl.BuyPlane runs before DataManager.CostGold takes the cost, so an exception
		// inside it leaves the gold untouched.
		HangarControl.instance.BuyPlane();
		DataManager.GetInstance().CostGold(cost);
		MainUIControl.instance.HideStoreWindow();
	}
	
	/// <summary>
	/// 准备界面中购买商店的强化界面
	/// </summary>
	public void StrengthenPlane()
	{
		//如果宝石不够，返回
		int cost = int.Parse(CostLabel.text.ToString());
		int current_gold = DataManager.GetInstance().Value_Gold_Count;
		if(cost > current_gold)
		{
			return;
		}
		// No gold is deducted in this method; the balance only gates the call to
		// HangarControl.Strenthen, after which the store closes and the hangar view is shown.
		HangarControl.instance.Strenthen();
		MainUIControl.instance.HideStoreWindow();
		HangarControl.instance.ShowViewUI();
	}
	
	/// <summary>
	/// 战斗界面中购弹药(用于商店直接购买加成，也用于购买次数计算，所以此处需要销毁弹药界面)
	/// </summary>
	public void GamingBuyBoom()
	{
		//如果宝石不够，返回
		int cost = JewelCostTab.GetInstance().Boom_3;
		int current_gold = DataManager.GetInstance().Value_Gold_Count;
		if(cost > current_gold)
		{
			return;
		}
		//在游戏中买药不需要走购药流程
		GoldWindow.instance.CloseWindow();
		// No gold is deducted here; GoldWindow closes first, then GameUIControl.BuyBoomAddUse
		// takes over.
		GameUIControl.instance.BuyBoomAddUse();
	}
	
	/// <summary>
	/// 战斗界面中购蓄力(用于商店直接购买加成，也用于购买次数计算，所以此处需要销毁弹药界面)
	/// </summary>
	public void GamingBuyStorageBullet()
	{
		//如果宝石不够，返回
		int cost = JewelCostTab.GetInstance().SuperFire;
		int current_gold = DataManager.GetInstance().Value_Gold_Count;
		if(cost > current_gold)
		{
			return;
		}
		
		// Same hand-off as GamingBuyBoom but in reverse order:
		// GameUIControl.BuyStorageBulletAddUse runs before GoldWindow closes.
		GameUIControl.instance.BuyStorageBulletAddUse();
		GoldWindow.instance.CloseWindow();
	}
	
	/// <summary>
	/// 战斗界面购买复活所需宝石数量
	/// </summary>
	public void GamingRevive()
	{
		//如果宝石不够，返回
		int cost = DataConfigs.GoThroughPass ? JewelCostTab.GetInstance().Revive_Normal : JewelCostTab.GetInstance().Revive_Endless;
		int current_gold = DataManager.GetInstance().Value_Gold_Count;
		if(cost > current_gold)
		{
			return;
		}
		DataManager.GetInstance().Value_Gold_Count -= cost;
		GoldWindow.instance.CloseWindow();
		ReviveUIControl.instance.Revive();
	}
	
	/// <summary>
	/// 准备界面中买护盾(用于商店以外且宝石不足时，需要显示商店，也用于自动售卖，也用于关卡失败后购买复活)
	/// </summary>
	public void BuyShield()
	{
		//如果宝石不够，返回
		int cost = JewelCostTab.GetInstance().Shield_3;
		int current_gold = DataManager.GetInstance().Value_Gold_Count;

		if(cost > current_gold)
		{
			Debug.Log("宝石不足，无法自动购买，直接返回");
            return;
		}
		Debug.Log("宝石足够，自动购买");
		// A UnityEngine.Object tests false when null or destroyed, so with no live GameUIControl
		// this method deducts the gold and grants the shield through AttributeItems itself;
		// otherwise GameUIControl.BuyShieldButton handles the purchase.
		if (GameUIControl.instance)
		{
			GameUIControl.instance.BuyShieldButton();
		}
		else
		{
			DataManager.GetInstance().Value_Gold_Count -= cost;
			AttributeItems.Instance.BuyShield();
		}
        
		if(isPrepareWindow)
		{
			GoldWindow.instance.IsLevelEnd = true;
			GoldWindow.instance.CloseWindow();
		}
		else
		{
			MainUIControl.instance.HideStoreWindow();
		}
		
		Debug.Log("买护盾的代理方法被执行");
	}
	
	public void BuyShieldGameUI()
	{
		//如果宝石不够，返回
		int cost = JewelCostTab.GetInstance().Shield_3;
		int current_gold = DataManager.GetInstance().Value_Gold_Count;

		if(cost > current_gold)
		{
			Debug.Log("宝石不足，无法自动购买，直接返回");
            return;
		}
		Debug.Log("宝石足够，自动购买");
		// Dereferences GameUIControl.instance without the check BuyShield makes, and closes
		// GoldWindow instead of consulting isPrepareWindow.
		GameUIControl.instance.BuyShieldButton();
		
		GoldWindow.instance.CloseWindow();

		Debug.Log("买护盾的代理方法被执行");
	}

    /// <summary>
    /// 准备界面中买医疗包(用于商店以外且宝石不足时，需要显示商店，也用于自动售卖，也用于关卡失败后购买复活)
    /// </summary>
    public void BuyHealthPot()
    {
        //如果宝石不够，返回
        int cost = JewelCostTab.GetInstance().HealthPots_3;
        int current_gold = DataManager.GetInstance().Value_Gold_Count;

        if (cost > current_gold)
        {
            Debug.Log("宝石不足，无法自动购买，直接返回");
            return;
        }
        Debug.Log("宝石足够，自动购买");
		// Same split as BuyShield: GameUIControl handles the purchase when present, otherwise gold
		// is deducted here and AttributeItems adds the health pots.
		if (GameUIControl.instance)
		{
			GameUIControl.instance.BuyHealthPotButton();
		}
		else
		{
			DataManager.GetInstance().Value_Gold_Count -= cost;
			AttributeItems.Instance.BuyHealthPots();
		}
        if (isPrepareWindow)
        {
            GoldWindow.instance.IsLevelEnd = true;
            GoldWindow.instance.CloseWindow();
        }
        else
        {
            MainUIControl.instance.HideStoreWindow();
        }

        Debug.Log("买护盾的代理方法被执行");
    }

    public void BuyHealthPotGameUI()
    {
        //如果宝石不够，返回
        int cost = JewelCostTab.GetInstance().HealthPots_3;
        int current_gold = DataManager.GetInstance().Value_Gold_Count;

        if (cost > current_gold)
        {
            Debug.Log("宝石不足，无法自动购买，直接返回");
            return;
        }
        Debug.Log("宝石足够，自动购买");
        // Counterpart of BuyShieldGameUI for health pots, closing GoldWindow afterwards.
        GameUIControl.instance.BuyHealthPotButton();

        GoldWindow.instance.CloseWindow();

        Debug.Log("买护盾的代理方法被执行");
    }
	
	void OnClick ()
	{
		// RegistType decides which purchase method is queued; nothing is bought until
		// BuyEventHandler fires BuyEvent.
		RegistFunction(RegistType);
	}
	/// <summary>
	/// Every case follows one pattern: Reset first, then subscribe the matching method only if
	/// isNull reports the handler empty, so a click does not add a second subscriber on top of one
	/// that survived Reset.
	/// </summary>
	public void RegistFunction(Type RegistType)
	{
		switch(RegistType)
		{
			case SendBuyFunction.Type.BuyBoom:
				BuyEventHandler.GetInstance().Reset();
				if(BuyEventHandler.GetInstance().isNull())
				{
					Debug.Log("没有注册事件");
					BuyEventHandler.GetInstance().BuyEvent += BuyBoom;
					Debug.Log("代理方法被注册");
				}
				break;
			case SendBuyFunction.Type.BuyAutoBoom:
				BuyEventHandler.GetInstance().Reset();
				if(BuyEventHandler.GetInstance().isNull())
				{
					BuyEventHandler.GetInstance().BuyEvent += BuyAutoBoom;
					Debug.Log("代理方法被注册");
				}
				break;
			case SendBuyFunction.Type.BuyPlane:
				BuyEventHandler.GetInstance().Reset();
				if(BuyEventHandler.GetInstance().isNull())
				{
					BuyEventHandler.GetInstance().BuyEvent += BuyPlane;
					Debug.Log("代理方法被注册");
				}
				break;
			case SendBuyFunction.Type.StrengthenPlane:
				BuyEventHandler.GetInstance().Reset();
				if(BuyEventHandler.GetInstance().isNull())
				{
					BuyEventHandler.GetInstance().BuyEvent += StrengthenPlane;
					Debug.Log("代理方法被注册");
				}
				break;
			case SendBuyFunction.Type.GamingBuyBoom:
				BuyEventHandler.GetInstance().Reset();
				if(BuyEventHandler.GetInstance().isNull())
				{
					BuyEventHandler.GetInstance().BuyEvent += GamingBuyBoom;
					Debug.Log("代理方法被注册");
				}
				break;
			case SendBuyFunction.Type.BuySuperFire:
				BuyEventHandler.GetInstance().Reset();
				if(BuyEventHandler.GetInstance().isNull())
				{
					BuyEventHandler.GetInstance().BuyEvent += GamingBuyStorageBullet;
					Debug.Log("代理方法被注册");
				}
				break;
			case SendBuyFunction.Type.Revive:
				BuyEventHandler.GetInstance().Reset();
				if(BuyEventHandler.GetInstance().isNull())
				{
					BuyEventHandler.GetInstance().BuyEvent += GamingRevive;
					Debug.Log("代理方法被注册");
				}
				break;
			case SendBuyFunction.Type.BuyShield:
				BuyEventHandler.GetInstance().Reset();
				if(BuyEventHandler.GetInstance().isNull())
				{
					BuyEventHandler.GetInstance().BuyEvent += BuyShield;
					Debug.Log("代理方法被注册");
				}
				break;
			case SendBuyFunction.Type.BuyShieldUI:
				BuyEventHandler.GetInstance().Reset();
				if(BuyEventHandler.GetInstance().isNull())
				{
					BuyEventHandler.GetInstance().BuyEvent += BuyShieldGameUI;
					Debug.Log("代理方法被注册");
				}
				break;
            case SendBuyFunction.Type.BuyHealthPot:
                BuyEventHandler.GetInstance().Reset();
                if (BuyEventHandler.GetInstance().isNull())
                {
                    BuyEventHandler.GetInstance().BuyEvent += BuyHealthPot;
                    Debug.Log("代理方法被注册");
                }
                break;
            case SendBuyFunction.Type.BuyHealthPotGameUI:
                BuyEventHandler.GetInstance().Reset();
                if (BuyEventHandler.GetInstance().isNull())
                {
                    BuyEventHandler.GetInstance().BuyEvent += BuyHealthPotGameUI;
                    Debug.Log("代理方法被注册");
                }
                break;
		}
	}

	/// <summary>
	/// Values start at 1; a RegistType left at 0 matches no case in RegistFunction, so clicking
	/// queues nothing.
	/// </summary>
	public enum Type
	{
		BuyBoom = 1,
		BuyAutoBoom = 2,
		BuyPlane = 3,
		StrengthenPlane = 4,
		GamingBuyBoom = 5,
		BuySuperFire = 6,
		Revive = 7,
		BuyShield = 8,
		BuyShieldUI = 9,
		BuyHealthPot = 10,
		BuyHealthPotGameUI = 11,
	}
}
