/*
 * Mirrors the bought state of one permanent store item onto two sets of objects, showing UnBuyShow
 * until the item is owned and BuyShow afterwards.
 */
using UnityEngine;

public class StorePlayerItem : MonoBehaviour {

    /// <summary>
    /// Order matters: UNBUY is 0 and Buy is 1, matching the bool-to-int mapping used when reading
    /// the owned flag.
    /// </summary>
    public enum ItemState
    {
        UNBUY,
        Buy
    }

    public string Item_KEY;
    public GameObject[] UnBuyShow;
    public GameObject[] BuyShow;

    public ItemState state;

    void Start()
    {
        UpdateItemInfo();
    }

    void Update()
    {
        // Once bought, the state is treated as final and the stored flag is no longer polled.
        if (state == ItemState.Buy)
            return;
        // Compares the enum's integer value with the owned flag mapped to 1 or 0, and refreshes
        // the objects only when the two differ.
        if ((int)state != (DataManager.GetInstance().GetPerpetualItemState(Item_KEY)?1:0))//状态不同更新
        {    
            UpdateItemInfo();
        }

    }
    private void UpdateItemInfo()
    {
        // Both object sets are switched on every refresh, so the result does not depend on their
        // earlier active state.
        state = (ItemState)(DataManager.GetInstance().GetPerpetualItemState(Item_KEY) ? 1 : 0);
        if (state == ItemState.UNBUY)
        {
            foreach (GameObject item in UnBuyShow)
            {
                item.SetActive(true);
            }
            foreach (GameObject item in BuyShow)
            {
                item.SetActive(false);
            }
        }
        else if (state == ItemState.Buy)
        {
            foreach (GameObject item in BuyShow)
            {
                item.SetActive(true);
            }
            foreach (GameObject item in UnBuyShow)
            {
                item.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 购买物品
    /// </summary>
    private void BuyItem()
    {
        ItemInfo.BuyPerpetualItem(Item_KEY);
    }

}
