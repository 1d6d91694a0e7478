/*
 * Drives a cooldown dial on a button. StartCooldown sets the duration and enables the component.
 * Update then drains the sprite's fill from 1 toward 0 while the player is alive. When time runs
 * out, it hides the sprite, re-enables the button and turns itself off. Start disables the
 * component, so Update only runs during a cooldown.
 */
using UnityEngine;

public class HealthPotManager : MonoBehaviour
{
    public UISprite m_Sprite;
    public float m_RemainingTime;

    private UIButton m_Button;
    private UITweener m_Tween;
    /// <summary>
    /// Static handle to the tweener of the most recently awakened instance.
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
        enabled = false;
    }
    float duration;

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
        if (player.IsDie) return;
        m_RemainingTime -= Time.deltaTime;
        // For a duration of 2, after 0.5 s of live time the fill is 1.5 / 2 = 0.75. A dead player
        // freezes the dial.
        m_Sprite.fillAmount = m_RemainingTime / duration;
        if (m_RemainingTime <= 0)
        {
            enabled = false;
            m_Sprite.gameObject.SetActive(false);
            m_Button.isEnabled = true;
        }
    }

    public void ResetTime()
    {
        // Zeroing the remaining time lets the next live Update end the cooldown and re-enable the
        // button.
        m_RemainingTime = 0;
        m_Sprite.fillAmount = 0;
    }
}
