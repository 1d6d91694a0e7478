/*
 * Gold shop window reached through a static instance. Enabling it pauses play and locks the item
 * buttons, and Update copies the gold count into the label every frame. CloseWindow undoes this
 * and reactivates any objects that other screens parked in HideGameobjects. OnEnable resets
 * IsLevelEnd to false, so callers must set it after activating the window.
 */
using UnityEngine;
using System.Collections.Generic;


public class GoldWindow : MonoBehaviour {

	public static GameObject CurrentWindow = null;

    public List<GameObject> HideGameobjects = new List<GameObject>();
    public List<GameObject> CiTieBackground = new List<GameObject>();

	public UILabel label;
    [HideInInspector]
	public bool IsLevelEnd;

    [HideInInspector]
    public static GoldWindow instance; 

	void Awake()
	{
        instance = this;
	}
	void Start () 
	{
        
	}
    void OnEnable()
    {
        IsLevelEnd = false;
		SystemControl.instance.GamePause ();
        GameUIControl.instance.Leftbutton.ButtonCannotClick();
        foreach (var t in CiTieBackground)
        {
            t.transform.localPosition = new Vector3(0, 115, 0);
        }
    }
	void Update () 
	{
		label.text = DataManager.GetInstance ().Value_Gold_Count.ToString ();
	}

	public void CloseWindow()
	{
        SystemControl.instance.mGameUIControl.Leftbutton.gameObject.SetActive(true);
        // A level-end opening resumes by restoring timeScale to 1 and calling BlueRelease, instead
        // of calling GameContinue.
        if (IsLevelEnd)
        {
            Time.timeScale = 1;

            PauseDelegate.GetInstance().BlueRelease();
        }
        else
        {
		    SystemControl.instance.GameContinue ();
        }
        GameUIControl.instance.Leftbutton.ButtonCanClick();
		this.gameObject.SetActive (false);

        foreach (var t in HideGameobjects)
        {
            t.SetActive(true);
        }
        // The list is cleared so the next opening starts with no parked objects.
        HideGameobjects.Clear();
	}

	public void ShowWindow()
	{
        foreach (var t in HideGameobjects)
        {
            t.SetActive(false);
        }
        SystemControl.instance.mGameUIControl.Leftbutton.gameObject.SetActive(false);
	}

}
