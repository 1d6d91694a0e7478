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
        // Keeps player input blocked for every frame this help screen is shown.
        bool canMove = SystemControl.instance.Player.GetComponent<InputControl>().canMove;
        if (canMove)
		{
            SystemControl.instance.Player.GetComponent<InputControl>().canMove=false;
		}
	}
}
