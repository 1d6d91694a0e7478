/*
 * One power level of a gun: switching it on activates this object and its spring and sets IsFire
 * on each FireControl point, calling Reset on it; switching off clears them and deactivates the
 * object 0.01 s later.
 */
using UnityEngine;

public class PlayerFirePowerControl : MonoBehaviour {
    public FireControl[] firePoint;
    public GameObject spring;
    public bool fire;
    // Use this for initialization
    void Awake() {
        // Starts inactive until SetFire(true).
        gameObject.SetActive(false);
    }
    /// <summary>
    /// 开火控制
    /// </summary>
    /// <param name="isfire"></param>
    public void SetFire(bool isfire) {
        if (fire != isfire) {
            fire = isfire;

            if (spring) {
                spring.SetActive(fire);
            }
            for (int i = 0; i < firePoint.Length; i++) {
                firePoint[i].IsFire = fire;
                firePoint[i].Reset();
            }

            if (fire) {
                // Cancels a pending UnFire, so a quick off-then-on keeps the object active.
                CancelInvoke("UnFire");
                gameObject.SetActive(true);
            }
            else {
                Invoke("UnFire", .01f);
            }
        }
    }
    public void UnFire() {
        gameObject.SetActive(false);
    }


}
