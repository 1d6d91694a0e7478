/*
 * While the help screen is up, player movement is forced off every frame. Closing the screen
 * resumes play and clears the first-game flag.
 */
using UnityEngine;

public class HelpUIControl : MonoBehaviour 
{
	public void CloseHelpUI()
	{
		this.gameObject.SetActive (false);
		SystemControl.instance.GameContinue ();
        DataManager.IsFirstGame = false;
	}
	
	void Update()
	{
        if (SystemControl.instance.Player.GetComponent<InputControl>().canMove)
		{
            SystemControl.instance.Player.GetComponent<InputControl>().canMove=false;
		}
	}
}
