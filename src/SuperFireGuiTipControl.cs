using UnityEngine;

/// <summary>
/// Tip over the charged-shot control. Clicking it fires the stored charged shot through the left
/// button.
/// </summary>
public class SuperFireGuiTipControl : MonoBehaviour
{
    private bool HealthWarnnningActive = false;
    private GameObject go;
    void OnClick()
    {
        GameUIControl.instance.Leftbutton.UseStorageBullet();
    }

    void OnEnable()
    {
        go = GameUIControl.instance.HealthWarnnning.gameObject;
        if (go.activeSelf)
        {
            HealthWarnnningActive = true;
            go.SetActive(false);
        }
    }

    void OnDisable()
    {
        // Shows the health warning again only if it was visible when this tip hid it.
        if (HealthWarnnningActive)
        {
            HealthWarnnningActive = false;
            go.SetActive(true);
        }
    }
}
