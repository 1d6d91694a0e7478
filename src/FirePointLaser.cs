/*
 * Drives a player laser through start, sustained and end phases by watching the inherited IsFire
 * flag each frame. When IsFire turns on, the start effect is shown and a wait of fireStartTime
 * begins. Once that wait has passed and the start sprite animation is no longer playing, the
 * bullet and its background, spark and spring parts are switched on and the laser joins
 * SystemControl.instance.LaserAll. When IsFire turns off, ScaleSelf parts are flagged to hide and
 * a countdown of FireEndAnimationTime runs, after which the laser leaves the list, is reset and is
 * hidden; while firing, FireTimeMeter turns IsFire off when the firing duration runs out.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 玩家的激光枪类型
/// </summary>
public class FirePointLaser : FireControl {
    /// <summary>
    /// Optional start effect: it is switched on when firing starts, and while its NcSpriteAnimation
    /// is playing the beam is held back.
    /// </summary>
    public GameObject StartFireAnimation; // 开响的特效
    /// <summary>
    /// Loaded into fireOverTime by Reset; teardown happens once the countdown drops below zero, so
    /// with -0.01 it runs in the same Update that sees firing stop.
    /// </summary>
    public float FireEndAnimationTime = -0.01f; // 结束的时间 
    /// <summary>
    /// Last IsFire value seen; comparing the two is how Update detects firing starting or stopping.
    /// </summary>
    private bool fire;
    /// <summary>
    /// Taken from bullet when the beam appears or is torn down; while it is null, the stop branch
    /// and AddToCheck/RemoveFromCheck skip it.
    /// </summary>
    private BulletLaserControl Laser;
    private bool fireOver;
    private bool fireStart;
    private float fireOverTime;
    /// <summary>
    /// Counts down from fireStartTime; the beam can only appear after it goes negative.
    /// </summary>
    private float fireWaiteTime;
    private Vector3 localDistance;
    /// <summary>
    /// Copy of fireEndTime taken when firing starts, so the length of this shot is fixed at that
    /// moment.
    /// </summary>
    private float mFireEndTime;
    private float mFireTime;
    private GameObject begin;
    private GameObject doing;
    public string beginMusic;
    public string doingMusic;
    public string endMusic;
	
    void Start() {
        Reset();
    }

    // Update is called once per frame
    void Update() {
        // Runs only on a change of IsFire, so the start and stop work below happens once per edge
        // and not every frame.
        if (fire != IsFire) {
            fire = IsFire;
            if (fire) {
                fireStart = true;
                // Restarting mFireTime at zero gives each shot the full duration checked in
                // FireTimeMeter.
                mFireEndTime = fireEndTime;
                mFireTime = 0;
                if (StartFireAnimation != null) {
                    StartFireAnimation.SetActive(true);
                    if (!string.IsNullOrEmpty(beginMusic)) {
                        if (!MusicManager.Instance.IsPlay(beginMusic)){
                        MusicManager.Instance.Play(beginMusic);
						}
                    }
                }
            }
            else {
                fireOver = true;
                fireStart = false;
                if (!string.IsNullOrEmpty(endMusic)) {
                    if (!MusicManager.Instance.IsPlay(endMusic)) {
                        MusicManager.Instance.Play(endMusic);
                    }
                }
				// Parts with ScaleSelf are only flagged notActive here; teardown later disables
				// only parts without ScaleSelf, so these are left to hide themselves.
				if (Laser != null && Laser.Spring != null) {
					if( Laser.Spring.GetComponent<ScaleSelf>() ){//如果含有ScaleSelf组件
						if( !Laser.Spring.GetComponent<ScaleSelf>().notActive ){//如果开始动画没有播放完毕
							Laser.Spring.GetComponent<ScaleSelf>().notActive = true;
						}
					}
				}
				if (Laser != null && Laser.Spark != null) {
					if( Laser.Spark.GetComponent<ScaleSelf>() ){//如果含有ScaleSelf组件
						if( !Laser.Spark.GetComponent<ScaleSelf>().notActive ){//如果开始动画没有播放完毕
							Laser.Spark.GetComponent<ScaleSelf>().notActive = true;
						}
					}
				}
				if (Laser != null) {
					if( bullet.GetComponent<ScaleSelf>() ){//如果含有ScaleSelf组件
						if( !bullet.GetComponent<ScaleSelf>().notActive ){//如果开始动画没有播放完毕
							bullet.GetComponent<ScaleSelf>().notActive = true;
						}
					}
				}
            }
        }
        if (fireOver) {
            // The end countdown only runs once the stop branch has set fireOver.
            fireOverTime -= Time.deltaTime;
            if (fireOverTime < 0) {
                RemoveFromCheck();
                // Laser is fetched from bullet here even if the start branch never set it.
                Laser = bullet.GetComponent<BulletLaserControl>();
                if (Laser.LaserBg) {
                    Laser.LaserBg.gameObject.SetActive(false);
                }
                if (Laser.Spark) {
					if( Laser.Spark.GetComponent<ScaleSelf>() == null ){//如果不包含ScaleSelf组件
	                    Laser.Spark.gameObject.SetActive(false);
					}
                }
                if (Laser.Spring) {
					if( Laser.Spring.GetComponent<ScaleSelf>() == null ){//如果不包含ScaleSelf组件
	                    Laser.Spring.gameObject.SetActive(false);
					}
                }
                // The bullet is active while Laser.Reset runs and is switched off right after, so
                // the beam ends hidden.
                bullet.gameObject.SetActive(true);
                Laser.Reset();
                bullet.gameObject.SetActive(false);
                // Clears fireOver and reloads both countdowns so the next start begins fresh.
                Reset();
            }
        }
        else if (fireStart) {
            fireWaiteTime -= Time.deltaTime;
            // Both the wait and the start animation must be finished; with no StartFireAnimation
            // only the wait counts.
            if (fireWaiteTime < 0 && StartFireAnimationIsOver()) {
                if (!string.IsNullOrEmpty(doingMusic)) {
                    if (!MusicManager.Instance.IsPlay(doingMusic)){
                        MusicManager.Instance.Play(doingMusic);
					}
                }
				
                bullet.gameObject.SetActive(true);
                Laser = bullet.GetComponent<BulletLaserControl>();
                if (Laser.LaserBg) {
                    Laser.LaserBg.gameObject.SetActive(true);
                }
                if (Laser.Spark) {
                    Laser.Spark.gameObject.SetActive(true);
                }
                if (Laser.Spring) {
                    Laser.Spring.gameObject.SetActive(true);
                }
                // Registered only after Laser is assigned, because AddToCheck skips a null Laser.
                AddToCheck();
                fireStart = false;
            }
        }
        // Only runs while firing, so the shot timer stops once IsFire goes false.
        if (fire) {
            FireTimeMeter();
        }
    }
    /// <summary>
    /// 重置
    /// </summary>
    public override void Reset() {
        // Leaves fire, fireStart and Laser alone, so it re-arms the timers without causing a new
        // start or stop edge.
        fireOverTime = FireEndAnimationTime;
        fireWaiteTime = fireStartTime;
        fireOver = false;
    }
    /// <summary>
    /// 开火
    /// </summary>
    public override void BeginFire() {
    }
    /// <summary>
    /// 关火
    /// </summary>
    public override void EndFire() {
    }
    /// <summary>
    /// 开火时间
    /// </summary>
    private void FireTimeMeter() {
        mFireTime += Time.deltaTime;
        // With fireStartTime 0.5 and fireEndTime 3, IsFire is cleared after 3.5 s, which the next
        // Update treats as firing stopping.
        if (IsFire && mFireTime >= mFireEndTime + fireStartTime) {
            IsFire = false;
        }
    }
    void OnEnable() {
        // Keeps the laser's place in LaserAll in step with whether this component is enabled.
        AddToCheck();
    }
    void OnDisable() {
        RemoveFromCheck();
    }
    /// <summary>
    /// 加入碰撞检测
    /// </summary>
    public void AddToCheck() {
        if (SystemControl.instance == null) {
            return;
        }
        // The Contains check stops the same laser from being added twice.
        if (Laser != null && !SystemControl.instance.LaserAll.Contains(Laser)) {
            SystemControl.instance.LaserAll.Add(Laser);
        }
    }
    /// <summary>
    /// 碰撞检测
    /// </summary>
    public void RemoveFromCheck() {
        if (SystemControl.instance == null) {
            return;
        }
        if (Laser != null && SystemControl.instance.LaserAll.Contains(Laser)) {
            SystemControl.instance.LaserAll.Remove(Laser);
        }
    }
    /// <summary>
    /// 开火动画是否已经结束
    /// </summary>
    /// <returns></returns>
    private bool StartFireAnimationIsOver() {
        // Without a start effect there is nothing to wait for.
        if (StartFireAnimation == null) {
            return true;
        }
        NcSpriteAnimation ncspranim = StartFireAnimation.GetComponent<NcSpriteAnimation>();
        if (ncspranim == null) {
            // A missing NcSpriteAnimation is logged and treated as finished, so the beam is not
            // blocked forever.
            Debug.LogError("NcSpriteAnimation is null!!!");
            return true;
        }
        if (ncspranim.GetAnimationState() == NcSpriteAnimation.AnimationState.Playing) {
            return false;
        }
        return true;
    }
}
