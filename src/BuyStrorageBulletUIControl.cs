/*
 * While this purchase dialog is active, the game is paused, the gold display is shown and the left
 * button is blocked. The price is shown either as free or as the jewel cost. Disabling undoes each
 * step and re-enables the pause button.
 */
using UnityEngine;

public class BuyStrorageBulletUIControl : MonoBehaviour {
    public GameObject CurrentGoldUI;
    public UILabel money;
    public UISprite gold;
    public UISprite SureButtonBackground;

    void OnEnable()
    {
        SystemControl.instance.GamePause();
        CurrentGoldUI.SetActive(true);
        GameUIControl.instance.Leftbutton.ButtonCannotClick();

        bool superFree = GameUIControl.instance.Leftbutton.TrySuperFire;
        // When TrySuperFire is set, the price reads 免费 with the gold icon hidden. The label is
        // shifted left, and the confirm button is raised above a 3/4-opaque mask.
        if(superFree)
        {
            gold.gameObject.SetActive(false);
            money.text = "免费";
            money.transform.localPosition = new Vector3(-22, 0, 0);

            SureButtonBackground.depth = 30;
            GameUIControl.instance.Leftbutton.GameUIMask.GetComponent<UISprite>().alpha = 3/4f;
        }
        else
        {
            gold.gameObject.SetActive(true);
            // Otherwise the price is JewelCostTab's SuperFire value, shown with the gold icon at
            // the normal label position.
            money.text = JewelCostTab.GetInstance().SuperFire.ToString();
            money.transform.localPosition = new Vector3(0, 0, 0);
        }
    }
    void OnDisable()
    {
        SystemControl.instance.GameContinue();
		SystemControl.instance.mGameUIControl.PauseButton.isEnabled = true;
        CurrentGoldUI.SetActive(false);
        GameUIControl.instance.Leftbutton.ButtonCanClick();
    }
}
