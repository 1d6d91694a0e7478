/*
 * On click, quits the application if Quit is set, otherwise closes MainUIControl's
 * quit-confirmation window.
 */
using UnityEngine;

public class QuitGame : MonoBehaviour {

	public bool Quit;
	void OnClick()
	{
		if(Quit)
		{
			Application.Quit();
		}
		else
		{
			MainUIControl.instance.ConfirmQuitGameWindow.SetActive(false);
		}
	}
}
