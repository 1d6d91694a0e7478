/*
 * While this dialog is active, the game is paused, the gold display is shown and the left button
 * is blocked. Disabling the dialog undoes each of these and re-enables the pause button.
 */
using UnityEngine;

public class BuyBoomUIControl : MonoBehaviour {
    public	GameObject CurrentGoldUI;

    void OnEnable()
    {
        SystemControl.instance.GamePause();
        CurrentGoldUI.SetActive(true);
        GameUIControl.instance.Leftbutton.ButtonCannotClick();
    }
    void OnDisable()
    {
        SystemControl.instance.GameContinue();
		SystemControl.instance.mGameUIControl.PauseButton.isEnabled = true;
        CurrentGoldUI.SetActive(false);
        GameUIControl.instance.Leftbutton.ButtonCanClick();
    }
}
