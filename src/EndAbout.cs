/*
 * Plays the end-of-level exit. When SystemControl's distance reaches ExitDistance, the player
 * loses movement and firing and is flown by iTween straight up off screen over 3 seconds. After a
 * 4 second countdown the game UI reloads the game and this component disables itself. The player
 * is set invincible in Start, before the exit begins.
 */
using UnityEngine;

public class EndAbout : MonoBehaviour {

	private bool exit;
	public float ExitDistance;
	bool reloaded;
	float delay;
	GameObject Player;
	void Start () {
		exit = false;
		reloaded = false;
		delay = 4;
		Player = SystemControl.instance.Player;
		Player.GetComponent<PlayerControl>().status = BodyStatus.invincible;
	}

	void Update () 
	{
		float dis = SystemControl.instance.Distance;
		if (dis >= ExitDistance && !exit)
		{
			PlayerExitScence();
			// Set right after the call so the exit path is started once, not every frame the
			// distance stays past the threshold.
			exit = true;
		}

		if (exit) 
		{
			delay -= Time.deltaTime;
			// reloaded keeps the reload from running twice even if the component is enabled again.
			if (delay <= 0 && !reloaded) 
			{
				ExitAbout();
				reloaded = true;
				enabled = false;
			}
		}

	}
	
	public void ExitAbout()
	{
		SystemControl.instance.mGameUIControl.GameReload(false);
	}

	public void PlayerExitScence()
	{
		Player.GetComponent<InputControl>().canMove = false;
		Player.GetComponent<PlayerFireControl>().SetFire(false);
		Vector3[] paths = new Vector3[2];
		// The player's screen x and depth are kept so the target sits straight above the player at
		// the same distance from the camera.
		float z = Camera.main.WorldToScreenPoint(Player.transform.position).z;
		float x = Camera.main.WorldToScreenPoint(Player.transform.position).x;
		paths[0] = Player.transform.position;
		// Screen.height is an int, so this is integer math: 1080 / 2 * 3 = 1620, one and a half
		// screen heights, well past the top edge.
		paths[1] = Camera.main.ScreenToWorldPoint(new Vector3(x, Screen.height / 2 * 3, z));
		
		iTween.MoveTo(SystemControl.instance.Player, iTween.Hash(
			"movetopath", false,
			"path",paths,
			"time",3,
			"easetype",iTween.EaseType.linear));
	}
}
