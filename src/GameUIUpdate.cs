using UnityEngine;

/// <summary>
/// Shows the current score from SystemControl, rewritten every frame.
/// </summary>
public class GameUIUpdate : MonoBehaviour {
	private SystemControl systemControl;
	public UILabel scoreLabel;

	// Use this for initialization
	void Start () {
		// SystemControl.instance must already be set when this Start runs.
		systemControl = SystemControl.instance;
	}
	
	// Update is called once per frame
	void Update () {
		scoreLabel.text = "Score : " + systemControl.GetScore ();
	}

}
