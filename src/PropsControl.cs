/*
 * Controls a pickup prop. Each frame it measures the horizontal distance to the player, pulls the
 * prop toward the player once it is inside an attraction radius, and applies the prop's effect
 * once it is within 3 units. OnEnable resets the pull state and, for props with icon animation,
 * picks an icon whose bullet type is not the player's default; Collision later converts that icon
 * back into a bullet type. A pickup ends by removing the prop from SystemControl.Props and
 * destroying its object.
 */
using UnityEngine;

//角色吃到道具后,通过SystemControl来执行handle,然后清除物品,传个类型参数就行了
public class PropsControl : MonoBehaviour
{
    public PropsType m_PropType;
    /// <summary>
    /// Attraction radius, compared in squared form against DistanceSquare.
    /// </summary>
    public float m_LifeTime;
    public float m_MinDistance;
    public bool m_HasNextTextureAnimation;
    public float m_SpriteDelayTime;
    /// <summary>
    /// Frames per icon; an icon's first frame is its index times this count.
    /// </summary>
    public int m_PerAniamtionCount;
    public int m_CurrentAnimationIndex;//当前的动画贴图faceIndex是哪个
    private float m_CurrentTime;
    private PropMoveControl m_PropMove;
    [HideInInspector]
    public NcSpriteAnimation m_SpriteAniamtion;

    private Transform m_Trasform;
    private Transform m_PlayerTrasform;
    private PlayerControl m_PlayerControl;
    private bool m_MoveToPlayer;





    // Use this for initialization
    void Awake()
    {
        m_SpriteAniamtion = GetComponent<NcSpriteAnimation>();
        m_PropMove = GetComponent<PropMoveControl>();
    }

    // Use this for initialization
    void Start()
    {
        m_Trasform = transform;
        m_PlayerTrasform = SystemControl.instance.Player.transform;
        m_PlayerControl = SystemControl.instance.playerControl;
        // Gold uses a 30-unit radius while DataManager.IsGetCiTie or GameUIControl.FirstCitie is
        // set, and 4 otherwise.
        if (m_PropType == PropsType.gold_1 || m_PropType == PropsType.gold_5)
        {
            if (DataManager.IsGetCiTie || GameUIControl.FirstCitie)
            {
                m_MinDistance = 30f;
            }
            else
                m_MinDistance = 4f;
        }

        movetime = 0;

    }

    private void OnEnable()
    {
        // Clears the pull state so a re-enabled prop does not keep moving toward the player at its
        // old speed.
        m_CurrentTime = 0;
        m_MoveToPlayer = false;
        movetime = 0;

        if (m_PropType == PropsType.gold_1 || m_PropType == PropsType.gold_5)
        {
            if (DataManager.IsGetCiTie || GameUIControl.FirstCitie)
            {
                m_MinDistance = 30f;
            }
            else
                m_MinDistance = 4f;
        }

        if (m_HasNextTextureAnimation)
        {
            int bulletType = SystemControl.instance.playerControl.GetComponent<PlayerFireControl>().m_DefaultBulletType;
            do
            {
                // Draws an icon from 0 to 3 until its bullet type differs from the default. For
                // example, a default bullet type of 0 rules out icon 2.
                m_CurrentAnimationIndex = Random.Range(0, 4);
            }
            while (iconToType(m_CurrentAnimationIndex) == bulletType);

            if (Application.loadedLevelName.Equals("Level_Study"))
            {
                // The Level_Study level always shows the icon for bullet type 2, which is icon 0.
                m_CurrentAnimationIndex = typeToIcon(2);
            }
            // For example, icon 3 with 4 frames per icon starts the animation at frame 12.
            m_SpriteAniamtion.m_nStartFrame = m_CurrentAnimationIndex * m_PerAniamtionCount;

        }
        m_PropMove.RestartMove();
    }

    //从子弹编号转换到贴图图标编号
    private int typeToIcon(int type) {
        // Swaps 0 and 2 and keeps 1 and 3, so this mapping is its own inverse. Any other input
        // logs an error and returns 0.
        if (type == 0)
        {
            return 2;
        }
        else if (type == 1)
        {
            return 1;
        }
        else if (type == 2)
        {
            return 0;
        }
        else if (type == 3)
        {
            return 3;
        }else
        {
            Debug.LogError("no find weapon type:" + type);
            return 0;
        }
    }

    //从贴图图标编号转换到子弹编号
    private int iconToType(int icon)
    {
        if (icon == 0)
        {
            return 2;
        }else if (icon == 1)
        {
            return 1;
        }
        else if (icon == 2)
        {
            return 0;
        }
        else if (icon == 3)
        {
            return 3;
        }else
        {
            Debug.LogError("no find weapon icon:" + icon);
            return 0;
        }
    }

    private void OnDisable()
    {
        // Cancels any pending Invoke calls on this behaviour while the prop is disabled.
        CancelInvoke();
    }

    // Update is called once per frame
    void Update()
    {
        if (DataManager.IsGetCiTie || GameUIControl.FirstCitie)
        {
            if (m_PropType == PropsType.gold_1 || m_PropType == PropsType.gold_5)
            {
                m_MinDistance = 30f;
            }
            else
                m_MinDistance = 4f;
        }

        // While the player is in the notBeHit state, the prop stops being pulled and its normal
        // movement resumes.
        if (m_Trasform == null || m_PlayerControl.status == BodyStatus.notBeHit)
        {
            if (!m_PropMove.enabled)
            {
                m_PropMove.Resume();
            }
            m_MoveToPlayer = false;
            return;
        }

        //计算Player和物体距离
        float dis = DistanceSquare(m_Trasform.position, m_PlayerTrasform.position);
        // Squared distance 9 means a horizontal distance of 3 units, so the prop is collected
        // there.
        if (dis <= 3f * 3f)
        {
            Collision();
            return;
        }

        // With a radius of 30, any squared distance up to 900 starts the pull.
        if (dis <= m_MinDistance * m_MinDistance)
        {
            //吸收飘的速度慢慢增加
            //移动一定的距离才会被吸过去
            if (m_PropType == PropsType.gold_1 || m_PropType == PropsType.gold_5)
            {
                PropGoldMove goldmove = this.GetComponent<PropGoldMove>();
                // Gold waits until its own PropGoldMove has run for delayTime before it can be
                // pulled.
                if (goldmove.MoveTime < delayTime)
                {
                    return;
                }
            }
            m_MoveToPlayer = true;
            // Pausing PropMoveControl stops its movement from working against the pull.
            m_PropMove.Pause();

        }
        if (m_MoveToPlayer)
        {
            movetime += Time.deltaTime;
            // Lerp clamps movetime to 1, so the step grows from 2.5 to 5 over the first second of
            // the pull. For example, at 0.5 s the step is 3.75, applied each frame.
            float speed = Mathf.Lerp(2.5f, 5.0f, movetime);
            m_Trasform.position = Vector3.MoveTowards(m_Trasform.position, m_PlayerTrasform.position, speed);
        }
    }

    /// <summary>
    /// Seconds spent being pulled, reset in Start and OnEnable.
    /// </summary>
    float movetime;
    public float delayTime;
    float d;
    //获得距离的平方
    public static float DistanceSquare(Vector3 a, Vector3 b)
    {
        Vector3 c = new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        // Uses only x and z, so height differences do not affect pickup or attraction.
        return c.x * c.x + c.z * c.z;
    }


    //玩家碰撞道具
    public void Collision()
    {
        if (m_PropType == PropsType.gold_1)
        {
            MusicManager.Instance.Play("game_coinsingle");
            SystemControl.instance.AddGold(SystemControl.Gold_1_Num);
        }
        else if (m_PropType == PropsType.gold_5)
        {
            MusicManager.Instance.Play("game_coinmultiple");
            SystemControl.instance.AddGold(SystemControl.Gold_5_Num);
        }
        else if (m_PropType == PropsType.hpPlus)
        {
            MusicManager.Instance.Play("game_cure");
            SystemControl.instance.AddPlayerHp(50);
            m_PlayerControl.eatPropsEffect();

        }
        else if (m_PropType == PropsType.bullet)
        {
            PlayerFireControl playerFireControl = SystemControl.instance.Player.GetComponent<PlayerFireControl>();
            MusicManager.Instance.Play("game_powerup");
            // The icon chosen in OnEnable determines the stored bullet type.
            playerFireControl.m_StorageBulletType = iconToType(m_CurrentAnimationIndex);
            SystemControl.instance.mGameUIControl.Leftbutton.UpdateStorageBulletIcon();
            m_PlayerControl.eatPropsEffect();
            StorageBulletManager.Tween.PlayTween(true);

        }
        else if (m_PropType == PropsType.timeSlow)
        {
            SystemControl.instance.TimeSlow();
            m_PlayerControl.eatPropsEffect();
        }
        else if (m_PropType == PropsType.PowerUp)
        {
            PlayerFireControl playerFireControl = SystemControl.instance.Player.GetComponent<PlayerFireControl>();
            MusicManager.Instance.Play("game_powerup");
            playerFireControl.PowerUp();
            GameUIControl.instance.ShowPowerUpTips();
            m_PlayerControl.eatPropsEffect();
        }

        // Every prop type, including any that matches no branch, is removed after pickup.
        GetDestroy();

    }

    //获得后就销毁
    public void GetDestroy()
    {
        if (gameObject.GetComponent<MoveRandom>() != null)
        {

            // Resets the prop's MoveRandom component, when present, before the object is
            // destroyed.
            gameObject.GetComponent<MoveRandom>().Reset();
        }
        // Removing the prop from the list before destroying it keeps SystemControl.Props free of
        // destroyed entries.
        SystemControl.instance.Props.Remove(this);
        SystemControl.DestroyObject(gameObject);
    }


}
