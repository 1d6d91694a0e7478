/*
 * Drives the buy and equip buttons of one shop entry from saved data, re-reading the entry's state
 * every frame.
 */
using UnityEngine;

public class LiaojiItem : MonoBehaviour
{
    public string m_Key;
    public PlayerData.LiaojiType m_Type;
    public UIImageButton m_BuyItemButton;
    public UIImageButton m_EquipButton;

    /// <summary>
    /// Derived on each read: a saved value of zero or less under m_Key means not bought; otherwise
    /// the entry counts as equipped only when the current type equals m_Type.
    /// </summary>
    public PlayerItemState m_State
    {
        get
        {
            if (DataManager.GetSavedInt(m_Key) <= 0)
                return PlayerItemState.Unbuy;
            if (PlayerData.GetCurrentLiaojiType() != m_Type)
            {
                return PlayerItemState.Buy;
            }
            else
            {
                return PlayerItemState.Equip;
            }
        }
    }

    void Update()
    {
        // m_State is read up to three times per frame, and each read queries saved data again.
        if(m_State == PlayerItemState.Unbuy)
        {
            m_BuyItemButton.gameObject.SetActive(true);
            m_EquipButton.gameObject.SetActive(false);
        }
        else if(m_State == PlayerItemState.Buy)
        {
            m_BuyItemButton.gameObject.SetActive(false);
            m_EquipButton.gameObject.SetActive(true);
            m_EquipButton.isEnabled = true;
            m_EquipButton.GetComponentInChildren<UILabel>().text = "装备";
        }
        else if (m_State == PlayerItemState.Equip)
        {
            m_BuyItemButton.gameObject.SetActive(false);
            m_EquipButton.gameObject.SetActive(true);
            m_EquipButton.isEnabled = false;
            m_EquipButton.GetComponentInChildren<UILabel>().text = "已装备";
        }
    }
    //购买

    public void BuyItem()
    {
        // Saving 1 makes the saved value positive, so the next Update shows the equip button
        // instead of the buy button.
        DataManager.SaveValue(m_Key, 1);
    }
    //装备

    public void EquidItem()
    {
        // Equipping is done by key, while m_State compares types, so the entry shows as equipped
        // once GetCurrentLiaojiType returns m_Type.
        PlayerData.SetCurrentLiaoji(m_Key);
    }
}
