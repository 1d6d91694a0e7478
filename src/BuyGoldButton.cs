/*
 * Starts a gold purchase on click: when enabled it activates collider, keeps it in the static
 * _collider so it can be reached without an instance, and calls PluginsManager.Purchas with
 * CostItem and m_Type's integer value, e.g. RMB_18_iOS passes 10000.
 */
using UnityEngine;

public class BuyGoldButton : MonoBehaviour
{
    #region Public Var

    /// <summary>
    /// 购买金币数量
    /// </summary>
    public enum MoneyCount : int
    {
        RMB_6_iOS = 3000,
        RMB_18_iOS = 10000,
        RMB_30_iOS = 18000,
        RMB_68_iOS = 50000,
    }
    #endregion
    public MoneyCount m_Type;
    public int BuyCount;
    public int CostItem;
    public MoneyType m_CostType;

    public AudioClip m_PayScucessSound;

    public AudioClip m_PayFailSound;

    public GameObject collider;

    public static GameObject _collider;

    #region Public Function



    void OnClick()
    {
        if (enabled)
        {
            collider.SetActive(true);
            _collider = collider;
            PluginsManager.Purchas(CostItem, (int)m_Type);
            NGUITools.PlaySound(m_PayScucessSound);
        }
    }

    #endregion
}
