/*
 * Shows one Liaoji's level on its toggle and keeps the toggle selected when its key matches the
 * player's current Liaoji. A saved level of -1 hides the level label and disables the collider, so
 * the toggle cannot be picked.
 */
using UnityEngine;

public class LiaoJIToggleInfo : MonoBehaviour
{
    public const int MAX_LiaoJILevel = 2;
    public string m_KeyLiaoji;
    public UILabel m_LabelLevel;
    private int m_CurrentLevel;

    void OnEnable()
    {
        // Any level of 0 or above is shown as a number; the 0 case and the default case do the
        // same thing.
        m_CurrentLevel = PlayerData.GetLiaojiLevel(m_KeyLiaoji);
        m_LabelLevel.gameObject.SetActive(true); ;
        gameObject.GetComponent<Collider>().enabled = true;
        switch (m_CurrentLevel)
        {
            case -1:
                m_LabelLevel.gameObject.SetActive(false); ;
                gameObject.GetComponent<Collider>().enabled = false;
                break;
            case 0:
                m_LabelLevel.text = m_CurrentLevel.ToString();
                break;
            default:
                m_LabelLevel.text = m_CurrentLevel.ToString();
                break;
        }

        string savedKey = PlayerData.GetCurrentPlayerLiaojiKey();
        // OnEnable only ever sets the toggle to true; Awake also clears it when the key does not
        // match.
        if (savedKey == m_KeyLiaoji)
        {
            UIToggle tg = this.GetComponent<UIToggle>();
            tg.value = true;
        }
    }

    void Awake()
    {
        string savedKey = PlayerData.GetCurrentPlayerLiaojiKey();
        if (savedKey == m_KeyLiaoji)
        {
            UIToggle tg = this.GetComponent<UIToggle>();
            tg.value = true;
        }
        else
        {
            UIToggle tg = this.GetComponent<UIToggle>();
            tg.value = false;
        }
    }

    public void ChangeCurrentLiaoji()
    {
        PlayerData.SetCurrentLiaoji(m_KeyLiaoji);
    }

    /// <summary>
    /// Upgrades the player's currently selected Liaoji, which may not be this toggle's own key, by
    /// one level up to MAX_LiaoJILevel; a level of 2 stays at 2. All sibling toggles under the same
    /// parent then run OnEnable again to refresh their labels.
    /// </summary>
    public void UpdateCurrentLiaoji()
    {
        string currentLiaoji = PlayerData.GetCurrentPlayerLiaojiKey();
        Debug.Log(currentLiaoji);
        int saveLiaojiLevel = DataManager.GetSavedInt(currentLiaoji);
        saveLiaojiLevel++;
        if (saveLiaojiLevel > MAX_LiaoJILevel)
        {
            saveLiaojiLevel = MAX_LiaoJILevel;
        }
        DataManager.SaveValue(currentLiaoji, saveLiaojiLevel);

        LiaoJIToggleInfo[] liaojis = this.transform.parent.GetComponentsInChildren<LiaoJIToggleInfo>();
        foreach (LiaoJIToggleInfo info in liaojis)
        {
            info.OnEnable();
        }
    }
}
