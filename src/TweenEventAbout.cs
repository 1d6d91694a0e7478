using UnityEngine;

/// <summary>
/// Shows the object at the given scale with the label set to text, then restarts every tween in
/// mTweens forward with its duration set to ShowTime.
/// </summary>
public class TweenEventAbout : TweenEvent {
    public void PlayTweens( string text ,UnityEngine.Vector3 Scale , float ShowTime )
    {
        gameObject.SetActive(true);
        gameObject.transform.localScale = Scale;
        label.text = text;
        label.gameObject.SetActive(true);

        for (int i = 0, imax = mTweens.Length; i < imax; ++i)
        {
            UITweener tw = mTweens[i];
            tw.duration = ShowTime;
            tw.PlayTween(true);
        }

    }
}
