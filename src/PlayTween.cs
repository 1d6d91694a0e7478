/*
 * Plays an alpha fade from 1 to 0 on each enable and rewinds it on disable; Update toggles the
 * label off and on every frame.
 */
using UnityEngine;

public class PlayTween : MonoBehaviour {

	public TweenAlpha LabelTween;
	public UILabel label;
	void OnEnable()
	{
		Debug.Log("------OnEnable------");
		
		LabelTween.from = 1;
		LabelTween.to = 0;
		LabelTween.PlayTween(true);
		
	}
	
	void Update()
	{
		label.enabled = false;
		label.enabled = true;
	}
	
	void OnDisable()
	{
		LabelTween.ResetToBeginning();
	}
}
