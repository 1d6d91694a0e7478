/*
 * Runs the cooldown overlay on the shield button. StartCooldown sets the duration and enables the
 * component. Update then empties the fill as time passes and stops while the player is dead. When
 * the time runs out, the button is enabled again and the player's shield is opened.
 */
using UnityEngine;

public class ShieldManager : MonoBehaviour
{

    public UISprite m_Sprite;                       //cd时间相关
    public float m_RemainingTime;

    UIButton m_Button;
    UITweener m_Tween;

    /// <summary>
    /// Holds the tween of whichever instance last ran Awake.
    /// </summary>
    public static UITweener Tween;

    private PlayerControl player;

    [HideInInspector]
    public GameUIControl gameUIControl;

    public GameUIControl UIControl;

    void Awake()
    {
        m_Button = GetComponent<UIButton>();
        m_Tween = GetComponent<UITweener>();
        Tween = m_Tween;
    }

    void Start()
    {
        gameUIControl = SystemControl.instance.mGameUIControl;

        player = SystemControl.instance.playerControl;
        // The component stays idle until StartCooldown starts a countdown. Without this, Update
        // would run with a zero duration.
        enabled = false;
    }

    private float duration;
    public void StartCooldown(float d)
    {
        duration = d;
        m_RemainingTime = duration;
        enabled = true;
        m_Sprite.fillAmount = 1;
        m_Sprite.gameObject.SetActive(true);

        UIControl = gameUIControl;
        player = SystemControl.instance.playerControl;
    }

    void Update()
    {
        if (player.IsDie)
            return;

        m_RemainingTime -= Time.deltaTime;
        // The fill is the fraction of time left; for example, after 2.5 s of a 10 s cooldown it is
        // 0.75.
        m_Sprite.fillAmount = m_RemainingTime / duration;

        if (m_RemainingTime <= 0)        //cd完成了
        {
            enabled = false;
            m_Sprite.gameObject.SetActive(false);
            m_Button.isEnabled = true;
            player.OpenShild();
        }

    }

    public void ResetTime()
    {
        // With the time left at zero, the next Update, if the component is enabled and the player
        // is alive, finishes the cooldown and opens the shield.
        m_RemainingTime = 0;
        m_Sprite.fillAmount = 0;
    }

}
