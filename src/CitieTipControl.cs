/*
 * Pauses the game while the tip is shown. Close and Sure both hide the tip and resume play, and
 * only Close re-enables the left-side item buttons.
 */
using UnityEngine;

public class CitieTipControl : MonoBehaviour
{
    void OnEnable()
    {
        SystemControl.instance.GamePause();
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
        SystemControl.instance.mGameUIControl.Leftbutton.ButtonCanClick();
        SystemControl.instance.GameContinue();
    }
    public void Sure()
    {
        Debug.Log("购买宝石收集科技");
        this.gameObject.SetActive(false);
        SystemControl.instance.GameContinue();
    }
}
