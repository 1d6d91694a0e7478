using UnityEngine;

/// <summary>
/// While this tip is enabled, it hides the health warning if it was showing and brings it back on
/// disable. Clicking the tip uses the storage bullet.
/// </summary>
public class SuperFireGuiTipControl : MonoBehaviour
{
    private bool HealthWarnnningActive = false;
    private GameObject healthWarning;
    void OnClick()
    {
        GameUIControl.instance.Leftbutton.UseStorageBullet();
    }

    void OnEnable()
    {
        healthWarning = GameUIControl.instance.HealthWarnnning.gameObject;
        if (healthWarning.activeSelf)
        {
            HealthWarnnningActive = true;
            healthWarning.SetActive(false);
        }
    }

    void OnDisable()
    {
        if (HealthWarnnningActive)
        {
            HealthWarnnningActive = false;
            healthWarning.SetActive(true);
        }
    }
}
