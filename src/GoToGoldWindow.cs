/*
 * Swaps the current window for the gold shop, which parks it for reactivation and treats its own
 * close as a level-end resume.
 */
using UnityEngine;

public class GoToGoldWindow : MonoBehaviour {

    public GameObject CurruntWindow;
    void OnClick()
    {
        CurruntWindow.SetActive(false);

        SystemControl.instance.mGameUIControl.BuyGoldWindow.SetActive(true);

        GoldWindow.instance.HideGameobjects.Add(CurruntWindow);

        GoldWindow.instance.IsLevelEnd = true;
    }
}
