/*
 * Player bullet emitter that, while IsFire is set, spawns a bullet every intervalTime seconds
 * after a 0.1 s delay, aimed at angle plus this point's yaw.
 */
using UnityEngine;
/// <summary>
/// 玩家的子弹发射类
/// </summary>
public class FirePointPlayer : FireControl {
    public float intervalTime;//时间间隔
    public float speed;
    public float av_speed;
    public float angle;
    // Use this for initialization
    void Start() {
        IsFire = true;
        // CancelInvoke first, so running Start or Reset again never leaves two repeating
        // schedules.
        CancelInvoke("Onfire");
        InvokeRepeating("Onfire", 0.1f, intervalTime);
    }

    // Update is called once per frame
    void Update() {
        // Speed grows each second and every new bullet takes the current value: speed 5 with
        // av_speed 2 gives 7 one second later.
        speed+=av_speed*Time.deltaTime;
    }
    void Onfire() {
        if (IsFire) {
            FireBullet();
        }
    }
    void FireBullet() {
        GameObject Projectile = SystemControl.GetObject(bullet, transform.position, bullet.transform.rotation);
        BulletControl script = Projectile.GetComponent<BulletControl>();
        // Each spawned bullet is added to SystemControl's EnemyBullets list.
        SystemControl.instance.EnemyBullets.Add(script);
        script.angle =angle+transform.eulerAngles.y;
        script.speed = speed;
        script.av_speed = av_speed;
        script.Reset();
    }
    public override void Reset() {
        IsFire = true;
        CancelInvoke("Onfire");
        InvokeRepeating("Onfire", 0.1f, intervalTime);
    }
    public override void BeginFire() {
    }
    public override void EndFire() {
    }
}
