/*
 * Boss firing point that runs a timed pattern from LateUpdate while IsFire is set. Onfire first
 * waits out fireWaiteTime, then for fireOverTime seconds alternates bursts of fireTime, firing a
 * volley every bulletIntervalTime while the aim turns, with pauses of fireIntervalTime that hide
 * the fire animation. Each FireBullet volley spreads fireCount bullets sideways and by angle,
 * parents them here and copies the inherited motion settings onto them. Reset reloads the
 * countdowns and aim, and it runs on Start, enable, disable and BeginFire.
 */
using UnityEngine;
/// <summary>
/// BOSS的子弹发射类
/// </summary>
public class FirePointViewMode : FireControl {
    public string music;//子弹射出的声音
    public GameObject fireAnimation;
    [HideInInspector]
    public float fire;
    [HideInInspector]
    public float fireInterval;//发射间隔
    [HideInInspector]
    public float fireBullet;
    [HideInInspector]
    public float fireAngle;//发射角度
    [HideInInspector]
    public float angle_y;
    [HideInInspector]
    public float fireOverTime;//发射结束时间
    [HideInInspector]
    public float fireWaiteTime;//发射等待时间
    private static FirePointManager firePointManager;
    [HideInInspector]
    public float Delaytime;
    private Vector3 position;
    public bool debug = false;
    // Use this for initialization
    void Start() {
        Reset();
        if (fireAnimation != null) {
            // The animation's own delay is read and then zeroed, so the delay is applied by
            // BeginFire's Invoke of PlayAni instead.
            Delaytime = fireAnimation.gameObject.GetComponent<NcSpriteAnimation>().m_fDelayTime;
            fireAnimation.gameObject.GetComponent<NcSpriteAnimation>().m_fDelayTime = 0;
        }
    }
    void OnEnable() {
        Reset();
    }
    void OnDisable() {
        Reset();
    }
    void LateUpdate() {
        if (IsFire) {
            Onfire();
        }
    }
    /// <summary>
    /// 开火
    /// </summary>
    public void Onfire() {
        //开火等待
        if (fireWaiteTime >= 0) {
            fireWaiteTime -= Time.deltaTime;
        }
            //可以开火
        else if (fireOverTime > 0) {
            // This total countdown only starts once the wait is over; when it reaches zero, Onfire
            // does nothing until Reset.
            fireOverTime -= Time.deltaTime;
            if (fire > 0) {
                fire -= Time.deltaTime;
                fireBullet -= Time.deltaTime;
                // fireBullet starts at bulletIntervalTime, so the first volley comes one interval
                // into the burst; fireTime 1 with an interval of 0.25 gives about four volleys.
                if (fireBullet <= 0) {
                    FireBullet();
                    fireBullet = bulletIntervalTime;
                }
                FireAngle();
            }
                //关闭开火动画
            else {
                // Pause phase: while fireInterval is not negative the animation is told to hide,
                // and once it goes negative the burst counters reload.
                if (fireInterval >= 0) {
                    //播放完成之后就隐藏自己
                    if ((fireAnimation != null) && (fireAnimation.activeSelf)) {
                        fireAnimation.GetComponent<ScaleSelf>().notActive = true;
                    }
                }
                    //间隔结束后重置条件
                else {
                    fire = fireTime;
                    fireInterval = fireIntervalTime;
                    fireBullet = bulletIntervalTime;
                    // changeDirection reverses the turn rate so the next burst sweeps back;
                    // otherwise the rate is restored and angle_y is zeroed so every burst starts
                    // from angleStart.
                    if (changeDirection) {
                        fireAngle = -fireAngle;
                    }
                    else {
                        fireAngle = angleSpeed;
                        angle_y = 0;
                    }
                }
                // Also runs in the reload frame, so the new pause starts already reduced by one
                // frame.
                fireInterval -= Time.deltaTime;
            }
        }
    }
    /// <summary>
    /// 算出角度
    /// </summary>
    private void FireAngle() {
        // angle_y follows fireAngle and fireAngle follows angleAvSpeed: a rate of 90 with no
        // acceleration turns the aim 45 degrees in 0.5 s.
        angle_y += fireAngle * Time.deltaTime;
        fireAngle += angleAvSpeed * Time.deltaTime;
    }
    /// <summary>
    /// 开火
    /// </summary>
    public override void FireBullet() {
        base.FireBullet();
        bulletMusic();
        for (int i = 0; i < fireCount; i++) {
            // Offsets are centred on the point: fireCount 3 with distanceInterval 1 gives -1, 0
            // and 1.
            float distance = (i + 1 - (fireCount + 1f) / 2f) * distanceInterval;
            float angle_x;
            // FireFollow adds this point's yaw; the angle is negated and converted from degrees to
            // radians before being split into x and z offsets.
            if (FireFollow)
                angle_x = -(angleStart + angle_y + transform.eulerAngles.y) / 180 * Mathf.PI;
            else
                angle_x = -(angleStart + angle_y) / 180 * Mathf.PI;
            float x = distance * Mathf.Cos(angle_x);
            float z = distance * Mathf.Sin(angle_x);
            position = transform.position;
            // Height is this point's y plus the bullet prefab's own y.
            position.y = transform.position.y+bullet.transform.position.y;
            position.x = transform.position.x + x;
            position.z = transform.position.z + z;
            position += DistanceFire;
            GameObject Projectile = SystemControl.GetObject(bullet, position, bullet.transform.rotation);
            // Parented to the firing point, so bullets already in flight move with it.
            Projectile.transform.parent = transform;
            BulletControl r = Projectile.GetComponent<BulletControl>();
            for (int j = 0; j < r.bulletSonControls.Count; j++) {
                r.bulletSonControls[j].gameObject.SetActive(true);
            }
            // Headings step by angleInterval: angleStart 0, angleInterval 15 and fireCount 3 give
            // 0, 15 and 30, each plus angle_y.
            if (FireFollow)
                r.angle = angleStart + i * angleInterval + angle_y + transform.eulerAngles.y;
            else
                r.angle = angleStart + i * angleInterval + angle_y;

            r.speed = bulletSpeed;
            r.av_speed = bulletAvSpeed;
            r.avByTime = avByTime;
            r.avTime = bulletAvTime;
            r.changeDirection = bulletChangeDirection;
            r.changeTime = changeTime;
            r.changeSpeed = changeSpeed;
            r.changeAvSpeed = changeAvSpeed;
            r.changeAngle = changeAngle;
            r.changeToPlayer = changeToPlayer;
            // Reset runs after every setting is copied, so the bullet starts from the new values.
            r.Reset();
        }
        FireSpringStart();
    }
    /// <summary>
    /// 子弹声音
    /// </summary>
    public void bulletMusic() {
        // A null or empty music name plays nothing.
        if (music != null && !music.Equals(string.Empty)) {
            MusicManager.Instance.Play(music);
        }
    }
    public override void Reset() {
        fire = fireTime;
        fireInterval = fireIntervalTime;
        fireBullet = bulletIntervalTime;
        fireAngle = angleSpeed;
        fireOverTime = fireEndTime;
        fireWaiteTime = fireStartTime;
        angle_y = 0;
    }
    public override void BeginFire() {
        Reset();
        // PlayAni runs after Delaytime and checks IsFire again, so firing that has already ended
        // shows no animation.
        Invoke("PlayAni", Delaytime);
    }
    public override void EndFire() {
        if ((fireAnimation != null) && fireAnimation.activeSelf) {
            fireAnimation.GetComponent<ScaleSelf>().notActive = true;
        }
    }
    public void PlayAni() {
        // Only activates the animation if it is not already active.
        if (IsFire && fireAnimation != null) {
            if (!fireAnimation.activeSelf)
                fireAnimation.SetActive(true);
        }
    }
}
