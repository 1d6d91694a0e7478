/*
 * Main switch for the player's weapons: it picks which PlayerFireTypeControl in fireType fires and
 * at which power level, and sends firing to StorageBullet instead while a stored weapon or a
 * breakOut burst is active. The fire field is the player's trigger; SetFire, setBulletType,
 * setBulletPower and ChangeWeaponState switch the current gun off before moving to another type or
 * level. UseStorageBullet saves the current power, switches to the stored type at maximum power
 * and passes timing to the StorageBulletManager. Update restores the default type when that
 * manager's remaining time runs out, ends a burst when its timer expires and keeps the laser music
 * going.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 玩家开火的总控制
/// </summary>
public class PlayerFireControl : MonoBehaviour {
    /// <summary>
    /// Indexed by bullettype; each entry's FirePower array is indexed by power level.
    /// </summary>
    public PlayerFireTypeControl[] fireType;

    public List<ProtectorControl> Protectors = new List<ProtectorControl>();

    //激光枪的小龙塔真名是破甲武器
    public PlayerFireTypeControl BreakOut;

    private int protectPower =0;

    public int bullettype;

    /// <summary>
    /// Stays -1 until setLiaojiPower is called; only the values 1 and 2 are passed on to liaoJi.
    /// </summary>
    private int liaojiPower=-1;
    /// <summary>
    /// 激光枪的等级
    /// </summary>
    public int bulletpower;
    /// <summary>
    ///  储存武器的时间。
    ///  The time of the weapon with storage, from 0.
    /// </summary>
    private float m_StorageRemainTime = 0;
    //储存武器默认威力
    /// <summary>
    /// 储存状态下的激光枪威力
    /// </summary>
    public int m_SaveBulletPower = 0;

    /// <summary>
    /// 储存武器的类型
    /// </summary>
    public int m_StorageBulletType = -1;

    /// <summary>
    /// 储存武器枪对象
    /// </summary>
    public PlayerFireTypeControl StorageBullet;

    /// <summary>
    /// 默认武器的类型
    /// </summary>
    public int m_DefaultBulletType = -1;

    public bool fire;
    /// <summary>
    /// Taken from SystemControl.instance in Start; its BulletType steps 0, 1, 2, 0 each time the
    /// gun changes while firing.
    /// </summary>
    private PlayerLiaoJiControl liaoJi;
    private bool isPauser;
    /// <summary>
    /// While true, StorageBullet fires at index bullettype in place of the normal gun.
    /// </summary>
    public bool breakOut;
    public bool IsUsingStorageBullet;
    private StorageBulletManager manager;
    /// <summary>
    /// 原本威力
    /// </summary>
    public int DefaultPower = -1;
    /// <summary>
    /// Full burst length in seconds; each SmallBreakOut or repeated max-level PowerUp reloads the
    /// countdown from it.
    /// </summary>
    private float breakOutTime = 5;
    /// <summary>
    /// Remaining burst time, counted down in Update only while fire is true.
    /// </summary>
    private float _breakOutTime = 2;

    //开始储存状态，开始激光枪的使用时间。
    //The storage is now open,start to count the time of the laser
    public void UseStorageBullet() {
        // -1 means no stored weapon; the type is cleared at the end of this method, so a second
        // call does nothing until a new type is set.
        if (m_StorageBulletType != -1) {
            IsUsingStorageBullet = true;
            //结束破甲，开始储存状态前先关闭点
            if (breakOut) {
                // Any running burst is ended first so StorageBullet can serve the stored weapon.
                ReSetBreakOut();
            }
            fireType[bullettype].SetFire(false,bulletpower);

            // This saved power is what RestoreDefaultType gives back when storage ends.
            m_SaveBulletPower = bulletpower;
            Debug.Log("m_SaveBulletPower:"+m_SaveBulletPower);
            // IsUsingStorageBullet is already true, so the new gun is not switched on; the power
            // is then set to the last FirePower index (5 levels gives 4) and is stored without the
            // DefaultPower floor.
            setBulletType(m_StorageBulletType);
            //储存状态下的威力设置成最大
            setBulletPower(fireType[m_StorageBulletType].FirePower.Length-1);


            fireType[bullettype].SetFire(false, bulletpower);
            // StorageBullet's FirePower is indexed by weapon type, so the stored type is passed in
            // the power position.
            StorageBullet.SetFire(true, m_StorageBulletType);
            m_StorageBulletType = -1;
            CancelInvoke("RestoreDefaultType");
			// The ZHIJIGUANG plane uses its level's SuperPowerDuration; other planes get 10.
			float duration = (DataManager.GetInt("Key_CurrentPlaneType") == (int)PlayerData.PlaneType.ZHIJIGUANG)?  PlaneLevelControl.Instance().SetPlaneLevel(PlaneLevelControl.Instance().ThirdPlaneLevel).SuperPowerDuration : 10;
			manager.UseStorgeBullet(duration);
			manager.fire = true;
        }
    }
    void Start() {
		// Without the game UI the manager stays null.
		if(SystemControl.instance.mGameUIControl){
			manager = SystemControl.instance.mGameUIControl.Leftbutton.storageBulletManager;
		}
		// Loads type and power before the first SetFire below uses them.
		InitPlayerFire();
        if ((liaoJi) == null) {
            liaoJi = SystemControl.instance.liaoJi;
            setLiaojiPower(PlayerData.GetCurrentLiaojiPowerLevel());

            // The liaoJi starts off; SetFire(true) switches it on.
            liaoJi.FireOff();
        }
        fireType[bullettype].SetFire(fire, bulletpower);
		if(SystemControl.instance.mGameUIControl){
			SystemControl.instance.mGameUIControl.Leftbutton.UpdateStorageBulletIcon();
		}
    }

    // 战斗开始前就要更新这些变量
public void InitPlayerFire()
{
	// The current plane's enum value is used as both the default type and the index into fireType.
	int defaultbullettype = (int)PlayerData.GetCurrentPlayerPlane();
	m_DefaultBulletType = defaultbullettype;
	bullettype = defaultbullettype;

	// DefaultPower is the player level minus one and serves as the floor: at level 3, a stored
	// fire power of 1 becomes 2, while 4 stays 4.
	DefaultPower = (PlayerData.GetCurrentPlayerLevel() - 1);

	if (DataConfigs.CurrentFirePower >= DefaultPower)
	{
		bulletpower = DataConfigs.CurrentFirePower;
	}
	else
	{
		bulletpower = DefaultPower;
	}
	// A stored weapon can carry over from DataConfigs; -1 means none.
	m_StorageBulletType = DataConfigs.CurrentStorageBulletType;
	int evilAttribute = -1;
	
	if (DataConfigs.WeiXingAttribute)
	{
		evilAttribute = 0;
	}
}


    /// <summary>
    ///结束储存状态,复原默认状态。
    /// </summary>
    public void RestoreDefaultType() {
        Debug.Log("2222222222");
        // ChangeWeaponState does nothing while firing if type and power are unchanged, so the
        // explicit SetFire below makes sure the default gun is on again.
        StorageBullet.SetFire(false);
        ChangeWeaponState(m_DefaultBulletType,m_SaveBulletPower);
        if(fire)
            fireType[bullettype].SetFire(true, bulletpower);
        IsUsingStorageBullet = false;
    }

    // Update is called once per frame
    void Update() {
        #region
        if (breakOut) {
            if (fire) {
                _breakOutTime -= Time.deltaTime;
                // Starts StorageBullet again at the current type if that entry is not firing.
                if (!StorageBullet.FirePower[bullettype].fire)//有时改变升级的类型，辄发不了
                {
                    Debug.Log("StorageBullet.fire");
                    StorageBullet.SetFire(getFire(), bullettype);
                }
            }
            // The timer only drops while firing, so a burst lasts five seconds of firing;
            // CloseBreakOut sets it to -1 to end the burst on the next frame.
            if (_breakOutTime <= 0) {
                _CloseBreakOut();
            }
        }
        //判断储存武器是否已经用完
        if(IsUsingStorageBullet && manager.m_RemainingTime <= 0)
        {
            // Storage mode ends here once the manager's remaining time reaches zero or less.
            RestoreDefaultType();
        }
        if (fire ||IsUsingStorageBullet) {
            // Called every frame, but each Play helper skips a track that is already playing.
            if (MusicManager.MusicOn) {
                PlayMusic();
            }
        }
#endregion
    }
    public bool getFire() {
        // True while the trigger is held or a stored weapon is in use.
        return fire||IsUsingStorageBullet;
    }
    /// <summary>
    /// 开火
    /// </summary>
    /// <param name="fireState"></param>
    public void SetFire(bool fireState) {
        // Repeated calls with the same state are ignored, including the UI update below.
        if (fire != fireState) {
            fire = fireState;
            if (fire) {
                // Firing goes to the burst first, then to the stored weapon, and only otherwise to
                // the normal gun.
                if (breakOut)
                {//第一个条件添加对StoregeBullet的支持
                    StorageBullet.SetFire(fire, bullettype);
                }
               
                else if (IsUsingStorageBullet)
                {
                    StorageBullet.SetFire(fire, bullettype);
                    manager.fire = true;
					manager.enabled = true;

                }
                else {
                    fireType[bullettype].SetFire(fire, bulletpower);
                }
                if (liaoJi)
                    liaoJi.FireOn();
                PlayMusic();
            }
            else {
                // On release every path is stopped and the normal gun is switched off either way.
                if (IsUsingStorageBullet)
                {
                    StorageBullet.SetFire(fire);
                    manager.fire = false;
                }
                fireType[bullettype].SetFire(fire, bulletpower);
                if (breakOut)
                { //由于saveStorageBullet,再加上第一个条件
                    StorageBullet.SetFire(false);
                }
                MusicManager.Instance.StopMusic();
                liaoJi.FireOff();
            }

			// The left button can only be clicked while firing.
			if(SystemControl.instance.mGameUIControl)
			{

				SystemControl.instance.mGameUIControl.Leftbutton.UpdateStorageBulletIcon();
				if(fireState)
					SystemControl.instance.mGameUIControl.Leftbutton.ButtonCanClick();
				else
					SystemControl.instance.mGameUIControl.Leftbutton.ButtonCannotClick();
			}
        }
    }
    /// <summary>
    /// 获取子弹的类型
    /// </summary>
    /// <returns></returns>
    public int getBulletType() {
        return bullettype;
    }
    public void PowerUp() {
        int power = bulletpower;
        int powernum = fireType[bullettype].FirePower.Length;
        // At the top level (power 4 of 5) power stays 4 and a burst starts if neither a burst nor
        // storage is active; during a burst the timer is refilled instead.
        if (power + 1 >= powernum) {
            power = powernum - 1;
            if (!breakOut) {
                if (!IsUsingStorageBullet)//条件加IsUsingStorageBullet
                SmallBreakOut();
                
            }
            else {
                _breakOutTime = breakOutTime;
            }
        }
        else {
            power++;
        }
        setBulletPower(power);

        // In storage the saved power also goes up so the restore keeps the pickup: 2 becomes 3
        // when there are 5 levels.
        if (IsUsingStorageBullet && m_SaveBulletPower + 1 < powernum)
        {//以再keepBreakUp状态下，再用storageBullet把他的攻击再次上调。
            m_SaveBulletPower++;
        }
    }
    public void PowerupLoop() {
        int power = bulletpower;
        // Wraps back to level 0 after the last level.
        power = (power + 1) % fireType[bullettype].FirePower.Length;
        setBulletPower(power);
    }
    public void NextBulletType() {
        int type = bullettype;
        // Cycles through fireType and wraps to 0.
        type = (bullettype + 1) % fireType.Length;
        setBulletType(type);
    }
    /// <summary>
    /// 设置子弹类型
    /// </summary>
    /// <param name="type"></param>
    public void setBulletType(int type) {
        if (type != bullettype) {
            // An unchanged type returns early; an out-of-range type is logged and ignored.
            if (type < 0 || type >= fireType.Length) {
                Debug.LogError("type is out of range!!!--->type:" + type);
                return;
            }
            // In storage mode, the type changes without switching the new gun on, because the
            // storage gun is the one firing; during a burst the new gun stays off too.
            if (fire && !IsUsingStorageBullet) {
                fireType[bullettype].SetFire(false, bulletpower);
                bullettype = type;
                // During a burst the new gun stays off because StorageBullet is doing the firing.
                if (!breakOut)
                    fireType[bullettype].SetFire(true, bulletpower);
                PlayMusic();
                liaoJi.BulletType += 1;
                if (liaoJi.BulletType >= 3) {
                    liaoJi.BulletType = 0;
                }
            }
            else {
                // When not firing, the old gun is switched off and only the index changes;
                // SetFire(true) starts the new gun later.
                fireType[bullettype].SetFire(false, bulletpower);
                bullettype = type;
            }
        }
    }
    /// <summary>
    /// 获取子弹的威力
    /// </summary>
    /// <returns></returns>
    public int getBulletPower() {
        return bulletpower;
    }
    /// <summary>
    /// 设置子弹的威力
    /// </summary>
    /// <param name="power"></param>
    public void setBulletPower(int power) {
        // In storage or a burst the value is only stored; otherwise it is raised to DefaultPower
        // (0 becomes 2 when DefaultPower is 2) and a firing gun moves to that level.
        if (IsUsingStorageBullet || breakOut) {//这会存在问题，本来想在storageBullet状态下依旧能在进行升级判断条件中加入IsUsingStorageBullet
            bulletpower=power;
        }
        else
        {
            bulletpower = power;
            if (bulletpower < DefaultPower)
            {
                bulletpower = DefaultPower;
            }


            if (fire)
            {
                fireType[bullettype].SetFire(true, bulletpower);
            }
        }
    }
    /// <summary>
    /// 改变子弹类型和威力，外部调用
    /// </summary>
    /// <param name="type"></param>
    /// <param name="power"></param>
    public void ChangeWeaponState(int type, int power) {
        if (fire) {
            // While firing, nothing happens if type and power are unchanged; when not firing the
            // values are only stored, with the same floor.
            if (type != bullettype || power != bulletpower)
            {
                fireType[bullettype].SetFire(false,bulletpower);
                bullettype = type;
                bulletpower = power;
                if (bulletpower < DefaultPower) {
                    bulletpower = DefaultPower;
                }
                fireType[bullettype].SetFire(true, bulletpower);
                PlayMusic();
                liaoJi.BulletType = liaoJi.BulletType + 1;
                if (liaoJi.BulletType >= 3) {
                    liaoJi.BulletType = 0;
                }
            }
        }
        else {
            bullettype = type;
            bulletpower = power;
            if (bulletpower < DefaultPower) {
                bulletpower = DefaultPower;
            }
        }
    }
    public void RestDefault() {
        // Power 0 is raised to DefaultPower inside ChangeWeaponState before the trigger is
        // switched on.
        m_SaveBulletPower = 0;
        ChangeWeaponState(m_DefaultBulletType, m_SaveBulletPower);
        SetFire(true);
    }

    /// <summary>
    /// 恢复默认状态
    /// </summary>
    public void ClearWeapon() {
        m_StorageBulletType = -1;
        SystemControl.instance.mGameUIControl.Leftbutton.UpdateStorageBulletIcon();
    }

    /// <summary>
    /// 激光枪养护七大规格之外的类型
    /// </summary>
    /// <returns></returns>
    public int getLiaojiPower() {
        return liaojiPower;
    }
    /// <summary>
    /// 设置激光枪养护七大规格之外的类型
    /// </summary>
    /// <returns></returns>
    public void setLiaojiPower(int power) {
        liaojiPower = power;
        // Only 1 and 2 are forwarded; 0, -1 and values of 3 or more leave liaoJi's power
        // unchanged.
        if (liaojiPower > 0 && liaojiPower < 3) {
            liaoJi.BulletPower = liaojiPower;
        }
    }
    /// <summary>
    /// 是否是激光枪
    /// </summary>
    /// <returns></returns>
    public bool isLarser() {
        // Only types 1 and 2 count as lasers here.
        if (bullettype == 1 || bullettype == 2) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 激光枪小龙塔
    /// </summary>
    public void SmallBreakOut() {
        breakOut = true;
        _breakOutTime = breakOutTime;
        // StorageBullet fires at the current type only if the trigger or storage is active; the
        // normal gun is switched off at every level.
        StorageBullet.SetFire(getFire(), bullettype);
        fireType[bullettype].SetFire(false);
    }
    /// <summary>
    /// 小龙塔完成
    /// </summary>
    private void _CloseBreakOut() {
        StorageBullet.SetFire(false);
        ReSetBreakOut();
        // The normal gun comes back only if getFire is true.
        fireType[bullettype].SetFire(getFire(),bulletpower);

    }
    private void ReSetBreakOut() {
        breakOut = false;
        _breakOutTime = breakOutTime;
    }
    /// <summary>
    /// 关闭小龙塔
    /// </summary>
    public void CloseBreakOut() {
        // Ends an active burst in the next Update through the _breakOutTime <= 0 check.
        _breakOutTime = -1;
    }
    //播放小龙塔的声音
    public void PlayBlueMusic() {
        if (!MusicManager.Instance.IsPlay("game_bluelaser")) {
            MusicManager.Instance.Play("game_bluelaser");
        }
    }
    public void PlayGreenMusic() {
        if (!MusicManager.Instance.IsPlay("game_greenlaser")) {
            MusicManager.Instance.Play("game_greenlaser");
        }
    }
    public void PlayMusic() {
        // Type 2 plays the blue laser track and type 3 the green one.
        if (bullettype == 2) {
            PlayBlueMusic();
        }
        if (bullettype == 3) {
            PlayGreenMusic();
        }
        //在开始store状态
        if (IsUsingStorageBullet) 
        {
            if (m_StorageBulletType == 2) {
                PlayBlueMusic();
            }
            if (m_StorageBulletType == 3) {
                PlayGreenMusic();
            }
        }
    }
}
