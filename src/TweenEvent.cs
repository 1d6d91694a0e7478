using UnityEngine;

/// <summary>
/// A floating label (score popup): PlayTweens shows it with a text and plays its tweens.
/// </summary>
public class TweenEvent : MonoBehaviour {
	public UILabel label;
	protected UITweener[] mTweens;

	void Awake()
	{
		mTweens = GetComponentsInChildren<UITweener>(true);
	}

	public void PlayTweens(string text)
	{
		gameObject.SetActive(true);
		label.text = text;
		label.gameObject.SetActive(true);

		for (int i = 0, imax = mTweens.Length; i < imax; ++i)
		{
			mTweens[i].PlayTween(true);
		}
	}
}
