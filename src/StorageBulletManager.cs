/*
 * Runs the cooldown overlay on the storage-bullet button. It counts down and empties the fill,
 * e.g. 3 s into a 6 s cooldown the fill is 0.5. When the time runs out, it enables the button
 * again and updates the left button's storage-bullet icon.
 */
using UnityEngine;

public class StorageBulletManager : MonoBehaviour
{

    public UISprite m_Sprite;                       //cd时间相关
    public float m_RemainingTime;

    UIButton m_Button;
    UITweener m_Tween;

    public static UITweener Tween;

    [HideInInspector]
    public GameUIControl gameUIControl;

    /// <summary>
    /// Static, so the last call to UseStorgeBullet sets it for every instance.
    /// </summary>
    public static GameUIControl UIControl;

    private PlayerFireControl playerfire;

    void Awake()
    {
        m_Button = GetComponent<UIButton>();
        m_Tween = GetComponent<UITweener>();
        Tween = m_Tween;
    }

    void Start()
    {
        gameUIControl = SystemControl.instance.mGameUIControl;

        playerfire = SystemControl.instance.playerControl.playerFire;
    }

    private float duration;
    [HideInInspector]
    public bool fire = true;
    public void UseStorgeBullet(float d)
    {
        duration = d;
        m_RemainingTime = duration;
        enabled = true;
        m_Sprite.fillAmount = 1;
        m_Sprite.gameObject.SetActive(true);

        UIControl = gameUIControl;
    }

    void Update()
    {
        if (!fire)
            return;

        m_RemainingTime -= Time.deltaTime;
        m_Sprite.fillAmount = m_RemainingTime / duration;

        if (m_RemainingTime <= 0)        //cd完成了
        {
            enabled = false;
            m_Sprite.gameObject.SetActive(false);
            m_Button.isEnabled = true;

            gameUIControl.Leftbutton.UpdateStorageBulletIcon();
        }

    }

    public void ResetTime()
    {
        m_RemainingTime = 0;
        m_Sprite.fillAmount = 0;
    }

}
