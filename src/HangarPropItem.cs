/*
 * Per-plane equip button: OnEnable shows "装备" and enables it unless m_PropKey is the equipped
 * plane, in which case it shows "已装备" with the disabled sprite; EquipPlane makes this key the
 * equipped plane and switches to that state. UpdateProp raises the saved level by one, capped at
 * m_MaxLevel.
 */
using UnityEngine;

public class HangarPropItem : MonoBehaviour
{
    public string m_PropKey;//道具钥匙

    #region UIWidget

    public UIImageButton m_ButtonEquip;

    public UILabel m_ButtonEquip_Label;
    public UILabel m_LabelLevel;

    #endregion

    public int m_MaxLevel;

    private int m_CurrentLevel;

    void OnEnable()
    {
        if (m_PropKey != PlayerData.GetCurrentPlayerPlaneKey())
        {
            m_ButtonEquip_Label.text = "装备";
            m_ButtonEquip.enabled = true; ;
        }
        else
        {
            m_ButtonEquip_Label.text = "已装备";
            m_ButtonEquip.enabled = false;
            m_ButtonEquip.target.spriteName = m_ButtonEquip.disabledSprite;
        }

        // Loaded after the button setup; UpdateProp adds to this value.
        m_CurrentLevel = DataManager.GetSavedInt(m_PropKey);
    }

    public void UpdateProp()
    {
        m_CurrentLevel++;

        if (m_CurrentLevel > m_MaxLevel)
        {
            m_CurrentLevel = m_MaxLevel;
        }

        DataManager.SaveValue(m_PropKey, m_CurrentLevel);
    }

    public void EquipPlane()
    {
        PlayerData.SetCurrentPlayerPlane(m_PropKey);
        m_ButtonEquip.enabled = false;
        m_ButtonEquip.target.spriteName = m_ButtonEquip.disabledSprite;
        m_ButtonEquip_Label.text = "已装备";
    }
}
