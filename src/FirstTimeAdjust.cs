/*
 * When shown, pauses play, locks the item buttons and lays out the dialog's buttons. Disabling the
 * dialog unlocks the item buttons again.
 */
using UnityEngine;

public class FirstTimeAdjust : MonoBehaviour
{
    public UIButton cancel;
    public UIButton sure;

    public UILabel Describe;

    public bool ShawAll;
    public int LocalY;
    public int space;
    public void ShowWindow()
    {
        SystemControl.instance.GamePause();
        GameUIControl.instance.Leftbutton.ButtonCannotClick();
        // With ShawAll, both buttons sit mirrored on row LocalY; for example, space 100 puts
        // cancel at x -100 and sure at x 100. Otherwise only sure shows, centred at x 0.
        if (ShawAll)
        {
            cancel.gameObject.SetActive(true);
            cancel.transform.localPosition = new Vector3(-space, LocalY, 0);
            sure.transform.localPosition = new Vector3(space, LocalY, 0);
        }
        else
        {
            cancel.gameObject.SetActive(false);
            sure.transform.localPosition = new Vector3(0, LocalY, 0);
        }
    }

    void OnDisable()
    {
        GameUIControl.instance.Leftbutton.ButtonCanClick();
    }
}
