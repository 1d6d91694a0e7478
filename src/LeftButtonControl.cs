/*
 * Left-side in-game item bar with bomb, stored super-bullet, shield and health potion buttons.
 * Count labels turn yellow when stocked, red with a pulsing warning tween at zero, and grey while
 * the bar is locked. Each use method checks pause, death, cooldown and stock, then either spends
 * the item or opens the matching purchase UI. ButtonCannotClick and ButtonCanClick are the lock
 * pair that other windows call when they open and close, and Start begins locked. SuperfireGui and
 * EndSuperfireGui run a guided trial of the super bullet, using a mask and tip cloned from the
 * assigned objects.
 */
using UnityEngine;

public class LeftButtonControl : MonoBehaviour
{
    public UIButton BoomButton;
    public UIButton StorageBulletButton;
    public UIButton HealthPotsButton;
    public UIButton ShieldButton;

    public UISprite BoomSprite;

	public UISprite[] BoomFrameSprites;

    public UISprite StorageBulletIcon;

    public TweenAlpha StorageBullet;
	public TweenAlpha boomtween;

    public UILabel BoomCountLabel;
    public UILabel ShieldCountLabel;
    public UILabel HealthpotsLable;

    public string[] StorageBulletIconNames;

    public StorageBulletManager storageBulletManager;
    public ShieldManager shieldManager;
    public HealthPotManager healthPotManager;

    /// <summary>
    /// Read in UpdateStorageBulletIcon: while it is 0, the bomb icon stays coloured even with no
    /// bombs.
    /// </summary>
    public int one;
    void Start()
    {
        // The bar starts with no stored-bullet icon and that button disabled, refreshes all labels
        // from the saved counts, then locks everything.
        StorageBulletIcon.spriteName = null;
        StorageBulletButton.isEnabled = false;
        one = 0;

        UpdateShildLable();
        UpdateBoomLable();
        UpdateHealthpotsLable();

        ButtonCannotClick();
    }
    private PlayerFireControl firecontrol;
    private bool IsBuyStorageBullet;

    public PlayerFireControl GetFire()
    {
        // Looks up the player's PlayerFireControl on first use and reuses it afterwards.
        if (firecontrol == null)
        {
            firecontrol = SystemControl.instance.Player.GetComponent<PlayerFireControl>();
        }
        return firecontrol;
    }

    /// <summary>
    /// 如果有相应的特殊子弹可以使（基础子弹，没有相应特殊子弹则不改变状态）
    /// </summary>
    public void UpdateStorageBulletIcon()
    {
        int type = GetFire().m_StorageBulletType;
        // This only chooses the bomb icon; the grey sprite appears when no bombs are left and one
        // is not 0.
        if (DataManager.BoomCount > 0 || one==0)
        {
            BoomButton.isEnabled = true;
            BoomSprite.spriteName = "BoomIcon";
        }
        else
        {
            BoomSprite.spriteName = "BoomIconGray";
            Color cl = BoomButton.defaultColor;
            BoomButton.defaultColor = cl;
        }



        // Button availability follows whether the player is firing. While firing, both are enabled
        // (the stored-bullet button only if a type other than -1 is held). Otherwise both are
        // disabled, which overrides the bomb enable above.
        if (GetFire().getFire())
        {
            if (type != -1)
            {
                StorageBulletButton.enabled = true;
                StorageBulletButton.isEnabled = true;
            }
            BoomButton.isEnabled = true;
        }
        else
        {
            StorageBulletButton.isEnabled = false;
            BoomButton.isEnabled = false;
        }

    }

    private float LastUseBomp;
    public float BompInterval;
    public TweenScale BoomNotEnough;
    public TweenScale ShieldNotEnough;
    public TweenScale HealthpotsNotEnough;
    public void LauncherBomp()
    {
        // Ignored while a centre window is open or time is stopped.
        if (SystemControl.instance.mGameUIControl.CenterWindowIsActive()||Time.timeScale == 0) return;

        if (DataManager.BoomCount > 0)
        {
            // Bombs fire at most once per BompInterval seconds. For example, with 2 s, a press 1.5
            // s after the last one returns early, before the label refresh.
            if (Time.time - LastUseBomp <= BompInterval)
            {
                Debug.LogWarning("用雷冷却过程中。。。。");
                return;
            }
            SystemControl.instance.LauncherBomp();
            UpdateStorageBulletIcon();
            LastUseBomp = Time.time;

            TalkingDataManager.CostBoomEvent();
        }
        else
        {
            // With no bombs, the buy UI opens instead and the pause button is disabled.
            SystemControl.instance.mGameUIControl.BuyBoomUI.SetActive(true);
            SystemControl.instance.mGameUIControl.PauseButton.isEnabled = false;

        }
        UpdateBoomLable();
    }

    public void UseStorageBullet()
    {
		// Does nothing while a stored bullet is already running or the player is not firing.
		if (GetFire().IsUsingStorageBullet || !GetFire().fire)
			return;
		
		// During the guided trial (TrySuperFire set by SuperfireGui), a press does not fire.
		// Instead it stops the button pulse, opens the purchase UI and pauses, and moves the tip
		// under that UI at a fixed offset with a shorter arrow bounce. It also sends the bg
		// sprites back to depth -100.
		if(this.TrySuperFire)
		{
			
			this.superfiretween.enabled=false;
			this.superfiretween.ResetToBeginning();
			this.StorageBulletButton.transform.localScale=new Vector3(1,1,1);
			GameObject buystoragebulletUI=SystemControl.instance.mGameUIControl.BuyStorageBulletUI;
			buystoragebulletUI.SetActive(true);
			SystemControl.instance.mGameUIControl.PauseButton.isEnabled = false;
			SystemControl.instance.GamePause();
			SuperFireTipControl stc=this.SuperFireTip.GetComponent<SuperFireTipControl>();
			stc.tip.gameObject.SetActive(false);
			stc.transform.parent=buystoragebulletUI.transform;
			stc.transform.localPosition=new Vector3(-73,-50,0);
			stc.Arrow.from=new Vector3(-30,70,0);
			stc.Arrow.to=new Vector3(-30,55,0);

			foreach(var t in bg)
			{
				t.depth=-100;
			}
			return;
		}
        // Type -1 means nothing is stored. The purchase UI then opens and the game pauses, unless
        // time is already stopped.
        int type = GetFire().m_StorageBulletType;
        if (type != -1)
        {
            GetFire().UseStorageBullet();
            StorageBulletButton.isEnabled = false;
            // Static flag recording that a stored bullet was fired through this button.
            IsUsedSuperFire = true;
        }
        else
        {
            Debug.Log("222222没有存储子弹，提示购买");
            if (Time.timeScale == 0) return;
            GameObject go = SystemControl.instance.mGameUIControl.BuyStorageBulletUI;
            go.SetActive(true);
            SystemControl.instance.mGameUIControl.PauseButton.isEnabled = false;
            if (go.activeSelf)
            {
                SystemControl.instance.GamePause();
            }
        }
    }

    /// <summary>
    /// Fires the stored bullet directly, with no trial or purchase path, even when no type is held.
    /// </summary>
    public void FreelyUseStorageBullet()
    {
        if (GetFire().IsUsingStorageBullet || !GetFire().fire)
            return;

        int type = GetFire().m_StorageBulletType;
        if (type == -1)
        {
            type = 1;
        }
        GetFire().UseStorageBullet();
        StorageBulletButton.isEnabled = false;
    }
    public void UseShieldButton()
    {
        // No shield while dead or while a shield cooldown is still running.
        if (SystemControl.instance.playerControl.IsDie || shieldManager.m_RemainingTime > 0)
        {
            return;
        }
        // An owned shield opens, and is used up, when the dial runs out (ShieldManager.Update).
        if (DataManager.Shield > 0)
        {
            shieldManager.StartCooldown(2);
        }
        else
        {
            SystemControl.instance.mGameUIControl.BuyShieldUI.SetActive(true);
        }
    }


    /// <summary>
    /// Stocked with the warning object active: stops and rewinds its tween, resets its scale and
    /// colours the count yellow. At zero: plays the warning and colours the count red. A negative
    /// count takes neither branch and only the bold [b] text is rewritten.
    /// </summary>
    public void UpdateShildLable()
    {
        int c=DataManager.Shield;
        if (c > 0)
        {
			if(ShieldNotEnough.gameObject.activeSelf)
			{
				this.ShieldNotEnough.enabled=false;
	            ShieldNotEnough.ResetToBeginning();
				ShieldCountLabel.color=Color.yellow;
				this.ShieldNotEnough.transform.localScale=BoomNotEnough.from;
			}
					
        }
        else if (c == 0)
        {
			this.ShieldNotEnough.enabled=true;
            ShieldNotEnough.Play();

			ShieldCountLabel.color=Color.red;
        }

		this.ShieldCountLabel.text="[b]"+c+"[/b]";
    }

    /// <summary>
    /// Same colour and warning scheme as the shield label, applied to the bomb count.
    /// </summary>
    public void UpdateBoomLable()
    {
        int c =DataManager.BoomCount;
        if (c > 0)
        {
			if(BoomNotEnough.gameObject.activeSelf)
			{
				this.BoomNotEnough.enabled=false;
	            BoomNotEnough.ResetToBeginning();
				BoomCountLabel.color=Color.yellow;
				this.BoomNotEnough.transform.localScale=BoomNotEnough.from;
			}
			
        }
        else if (c == 0)
        {
			this.BoomNotEnough.enabled=true;
            BoomNotEnough.Play();
			
			BoomCountLabel.color=Color.red;
        }
		
		this.BoomCountLabel.text="[b]"+c+"[/b]";
    }

    /// <summary>
    /// Same colour and warning scheme as the shield label, applied to the potion count.
    /// </summary>
    public void UpdateHealthpotsLable()
    {
        int c = DataManager.HealthPots;
        if (c > 0)
        {
			if(HealthpotsNotEnough.gameObject.activeSelf)
			{
				this.HealthpotsNotEnough.enabled=false;
	            HealthpotsNotEnough.ResetToBeginning();
				HealthpotsLable.color=Color.yellow;
				this.HealthpotsNotEnough.transform.localScale=BoomNotEnough.from;
			}
				
        }
        else if (c == 0)
        {
			this.HealthpotsNotEnough.enabled=true;
            HealthpotsNotEnough.Play();
			HealthpotsLable.color=Color.red;
			
        }
		this.HealthpotsLable.text="[b]"+DataManager.HealthPots+"[/b]";
    }

    public void UseHealthPots()
    {
        if (SystemControl.instance.playerControl.IsDie)
        {
            return;
        }
        if (healthPotManager.m_RemainingTime > 0)
        {
            return;
        }
        // At full health (slider exactly 1), no potion is used and the buy UI opens instead.
        if (GameUIControl.instance.PlayerHpSlider.value == 1)
        {
            SystemControl.instance.mGameUIControl.BuyHealthPotUI.SetActive(true);
            return;
        }

        if (DataManager.HealthPots > 0)
        {
            DataManager.HealthPots--;
            // Heals half of max HP, truncated; for example, PlayerMaxHp 125 gives (int)62.5 = 62.
            SystemControl.instance.AddPlayerHp((int)(SystemControl.instance.playerControl.PlayerMaxHp * 0.5f));
            UpdateHealthpotsLable();
            // Starts a 2-second cooldown, and the m_RemainingTime check above blocks reuse until
            // it ends.
            healthPotManager.StartCooldown(2);
        }
        else
        {
            SystemControl.instance.mGameUIControl.BuyHealthPotUI.SetActive(true);
        }
    }

	public GameObject GameUIMask;
	public GameObject SuperFireTip;
	public Transform leftbutton;
	public UISprite[] bg;
	public bool TrySuperFire;
	public static bool IsUsedSuperFire=false;
	public TweenScale superfiretween;
	/// <summary>
	/// Starts the guided trial. It pauses play, clones GameUIMask and SuperFireTip and parents the
	/// clones under this bar and leftbutton. It raises the bg sprites to depth 100 and sets
	/// TrySuperFire, so the next UseStorageBullet press takes the purchase path. It also pulses the
	/// button and clears any stored bullet type to -1.
	/// </summary>
	public void SuperfireGui()
	{
		SystemControl.instance.GamePause ();
		// The fields are overwritten with the clones, so EndSuperfireGui destroys the clones; a
		// second call would clone the clones.
		this.GameUIMask=(GameObject)Instantiate(GameUIMask);
		this.GameUIMask.transform.parent=this.transform;
		this.GameUIMask.transform.localPosition=new Vector3(0,0,0);
		this.GameUIMask.transform.localScale=new Vector3(1,1,1);

		this.SuperFireTip=(GameObject)Instantiate(this.SuperFireTip);
		this.SuperFireTip.transform.parent=this.leftbutton;
		this.SuperFireTip.transform.localPosition=new Vector3(70,188,0);
		this.SuperFireTip.transform.localScale=new Vector3(1,1,1);
		foreach(var t in bg)
		{
			t.depth=100;
		}
		TrySuperFire=true;

		superfiretween.enabled=true;
		superfiretween.Play();
		if (GetFire().IsUsingStorageBullet)
		{
			GetFire().RestoreDefaultType();
		}
		GetFire().m_StorageBulletType=-1;
	}

	/// <summary>
	/// Destroys the two clones, drops the bg sprites to depth -100 and resumes play. TrySuperFire
	/// is left unchanged.
	/// </summary>
	public void EndSuperfireGui()
	{
		GameObject.DestroyObject(this.GameUIMask);
		GameObject.DestroyObject(this.SuperFireTip);
		foreach(var t in bg)
		{
			t.depth=-100;
		}
		SystemControl.instance.GameContinue();
	}

    /// <summary>
    /// Locks all four item buttons, greys their counts and disables the pause button.
    /// </summary>
    public void ButtonCannotClick()
    {
        BoomButton.isEnabled = false;
        BoomCountLabel.color = Color.gray;

        StorageBulletButton.isEnabled = false;

        ShieldButton.isEnabled = false;
        ShieldCountLabel.color=Color.gray;

        HealthPotsButton.isEnabled = false;
        HealthpotsLable.color = Color.gray;

        GameUIControl.instance.PauseButton.isEnabled = false;
    }

    /// <summary>
    /// Unlocks the buttons, and the label updates restore the yellow or red colours. The
    /// stored-bullet button is enabled whatever is stored.
    /// </summary>
    public void ButtonCanClick()
    {
        BoomButton.isEnabled = true;
        UpdateBoomLable();

        StorageBulletButton.isEnabled = true;

        ShieldButton.isEnabled = true;
        UpdateShildLable();

        HealthPotsButton.isEnabled = true;
        UpdateHealthpotsLable();

        GameUIControl.instance.PauseButton.isEnabled = true;
    }
}
