/*
 * Shows a plane's saved level as a bar that is 22 units wide per level, with a marker at the bar's
 * right end. It switches between the upgrade buttons and a maxed marker, and re-reads the level
 * every frame, so changes made by the buttons below show up on the next frame.
 */
using UnityEngine;

public class PlayerUpdateWindow : MonoBehaviour
{
    public string m_Key;
    public UISprite m_PlaneLevel;
    public UISprite m_PlaneLevelNonius;

    public UIImageButton ButtonUpdateGold;
    public UIImageButton ButtonUpdateDiamond;
    public GameObject ButtonMaxed;

    public int Level;
    void Update()
    {
        Level = DataManager.GetSavedInt(m_Key);

        // For example, level 3 moves the marker 66 units right and makes the bar 66 wide.
        m_PlaneLevelNonius.transform.localPosition = m_PlaneLevel.transform.localPosition + new Vector3(Level * 22, 0, 0);

        // At level 0 or below, the bar is hidden but the marker and both upgrade buttons stay
        // shown.
        if (Level <= 0)
        {
            m_PlaneLevel.gameObject.SetActive(false);
            ButtonUpdateDiamond.gameObject.SetActive(true); ;
            ButtonUpdateGold.gameObject.SetActive(true);
            ButtonMaxed.gameObject.SetActive(false); ;
            m_PlaneLevelNonius.gameObject.SetActive(true);
            return;
        }

        // At MaxPlaneLevel or above, both upgrade buttons and the marker are hidden in favour of
        // the maxed marker.
        if (Level >= PlayerData.MaxPlaneLevel)
        {
            ButtonUpdateDiamond.gameObject.SetActive(false); ;
            ButtonUpdateGold.gameObject.SetActive(false); ;
            ButtonMaxed.gameObject.SetActive(true); ;
            m_PlaneLevelNonius.gameObject.SetActive(false);
        }
        else
        {
            m_PlaneLevelNonius.gameObject.SetActive(true);
            ButtonUpdateDiamond.gameObject.SetActive(true); ;
            ButtonUpdateGold.gameObject.SetActive(true); ;
            ButtonMaxed.gameObject.SetActive(false);
        }

        m_PlaneLevel.gameObject.SetActive(true);

        m_PlaneLevel.width = Level * 22;
    }

    public void UpdatePlane()
    {
        int level = DataManager.GetSavedInt(m_Key);
        // Adds one to the saved level; this method does not cap it. Update treats any value at or
        // above MaxPlaneLevel as maxed.
        DataManager.SaveValue(m_Key, level + 1);
    }

    public void UpdatePlaneToMax()
    {
        // Jumps straight to the highest level.
        DataManager.SaveValue(m_Key, PlayerData.MaxPlaneLevel);
    }

    public void BuyWEIXING()
    {
        // Owns the satellite for one run: the run's start reads it as active at 1 or above, then
        // resets it to -1.
        DataManager.SaveValue("Key_FANGYUWEIXING", 1);
    }

}
