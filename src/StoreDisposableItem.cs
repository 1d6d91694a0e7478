/*
 * Shows the stored count of one consumable store item on a label each frame and buys one unit at a
 * time. A purchase is refused when a cap key is set and the saved count has reached the cap.
 */
using UnityEngine;

public class StoreDisposableItem : MonoBehaviour {

    public string m_KeyForItem;
    public UILabel m_LabelCount;
    public string MaxNumKey = string.Empty;

    public string m_StringForward;
    public string m_StringBack;
    void Start () 
    {
	
	}
	
	void Update () {
        string text = DataManager.GetInstance().GetDisposableItemCount(m_KeyForItem).ToString();
        // m_StringBack goes before the count and m_StringForward after it, e.g. "x" and "" with a
        // count of 3 give "x3".
        text = m_StringBack + text + m_StringForward;
        m_LabelCount.text = text;
	}

    public void BuyItem()
    {
        // With MaxNumKey left empty, purchases are not capped.
        if(MaxNumKey != string.Empty)
        {
            int maxNum = DataManager.GetSavedInt(MaxNumKey);
            int curNum = DataManager.GetSavedInt(m_KeyForItem);
            if (curNum >= maxNum)
                return;
        }
        ItemInfo.BuyDisposableItem(m_KeyForItem,1);
    }
}
