/*
 * Whenever the object is enabled, shows the saved gold count and plays the slide-in tween forward.
 */
using UnityEngine;

public class CurrentGoldUIControl : MonoBehaviour {
    public UILabel money;
    public TweenPosition tween;

    void OnEnable()
    {
        int gold = DataManager.GetInstance().Value_Gold_Count;
        money.text = string.Empty + gold;

        tween.PlayTween(true);
    }

    /// <summary>
    /// Unity sends no message named Disable, so this runs only when called by name. It rewinds the
    /// tween and puts the object back at its from position.
    /// </summary>
    void Disable()
    {
        tween.ResetToBeginning();
        tween.tweenFactor = 0;
        tween.gameObject.transform.localPosition = tween.from;
    }
}
