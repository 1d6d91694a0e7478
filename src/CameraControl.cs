/*
 * Moves the scene camera forward along world z at a speed that iTween eases, and adds each frame's
 * travel to SystemControl.instance.Distance. Start puts the camera under a new parent, sorts
 * TriggerPoints by distance and subscribes framePause and frameRecover to PauseDelegate. Each
 * Update fires at most the next trigger point whose distance has been reached. The tweens it
 * starts write back through the UpdateSpeed and UpdateHeight callbacks. The CurrentState switch
 * runs the Entace phase until the player's cached iTween compares equal to null, then hands firing
 * and input to the player and moves on to Run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serializable so a list of these can be edited in the Inspector through the paths field.
/// </summary>
[Serializable()]
public class CameraMovePath
{
	public float starttime;
	
	public float endtime;
	
	public CameraState state;

	public float entrace_time;

    public bool waitFortime;

	public float speed;

	public bool updateSpeed;
	
	public float updatetime;
	
	public float angspeed;
}

public class CameraControl : MonoBehaviour 
{
	const float delay = 0.5f;

    public Transform mTransform;

    public Camera CameraMain;

    public Camera CameraScence;

    public Camera CameraEnterAni;

    public UICamera UIcamera;

    public Vector3 Position;

    public Vector3 Angles;

	
	
    public float OrgionSpeed;

	public List<CameraMoveTriggerPoint> TriggerPoints = new List<CameraMoveTriggerPoint>();

	public List<CameraMovePath> paths = new List<CameraMovePath>();
	
	//跟随状态
    public CameraState CurrentState;

    public float speed;

	private float angspeed;
	
	private GameObject player;
	
	/// <summary>
	/// Filled by framePause and read again by frameRecover, so a recover re-enables only the tweens
	/// found at the last pause.
	/// </summary>
	private iTween[] parentTweens;
	
	private iTween[] uiCameraTweens;
	
	private iTween[] mainCameraTweens;//main跟着摄像机移动

	/// <summary>
	/// False until the first Entace frame has set the speed ramp; later Entace frames move the
	/// camera.
	/// </summary>
	private bool enter;//入场标记

	private PlayerFireControl fireControl;

	private Vector3 position;

	private float moveDistance;
	
	/// <summary>
	/// Index of the next unfired entry in the sorted TriggerPoints; it only moves forward, so each
	/// point fires once.
	/// </summary>
	private int  pointsIndex; //触发点
	
	private SystemControl mSystemControl;

    private iTween  playerITween;

    private InputControl playerInputControl;

    private float ShakeTime;
    
	public void framePause()
	{	
		if( null == gameObject)
		{
			Debug.LogError("No Camera");
			return;
		}
		
		// Collects the iTween components present at this moment under the camera parent, the UI
		// camera and the main camera; tweens added after this call are not paused.
		if(gameObject.transform.parent.gameObject!=null)
			parentTweens = gameObject.transform.parent.gameObject.GetComponentsInChildren<iTween>();
		if(UIcamera.gameObject!=null)
			uiCameraTweens = UIcamera.gameObject.GetComponentsInChildren<iTween>();
		if(SystemControl.instance.CameraMain.gameObject)
			mainCameraTweens = SystemControl.instance.CameraMain.gameObject.GetComponentsInChildren<iTween>();
				
		if(parentTweens!=null&&parentTweens.Length>0)
    	foreach (iTween t in parentTweens) 
			t.enabled = false;
		if(uiCameraTweens!=null&&uiCameraTweens.Length>0)
		foreach (iTween t in uiCameraTweens) 
			t.enabled = false;
		if(mainCameraTweens!=null&&mainCameraTweens.Length>0)
		foreach (iTween t in mainCameraTweens) 
			t.enabled = false;	
	}
	
	void frameRecover()
	{	
		if(parentTweens!=null&&parentTweens.Length>0)
    	foreach (iTween t in parentTweens) 
			t.enabled = true;
		if(uiCameraTweens!=null&&uiCameraTweens.Length>0)
		foreach (iTween t in uiCameraTweens) 
			t.enabled = true;
		if(mainCameraTweens!=null&&mainCameraTweens.Length>0)
		foreach (iTween t in mainCameraTweens) 
			t.enabled = true;
	}
	
	void Start()
	{
		CameraMain = SystemControl.instance.CameraMain;
		CameraScence = SystemControl.instance.CameraScence;
		if(SystemControl.instance.mGameUIControl)
			UIcamera = SystemControl.instance.mGameUIControl.uiCamera;
		
		// Pause and recover are driven from PauseDelegate events, so these handlers run outside
		// this component's own update order.
		PauseDelegate.GetInstance().Pause += new PauseDelegate.PauseEventHandler(this.framePause);
        PauseDelegate.GetInstance().Recover += new PauseDelegate.RecoverEventHandler(this.frameRecover);
		
		mSystemControl = SystemControl.instance;
		// The Shake methods tween this new parent rather than the camera transform that Update
		// moves.
		GameObject cameraParent = new GameObject();
		cameraParent.name = "CameraScence";
		mTransform = transform;
        transform.parent = cameraParent.transform;
        // Position and Angles are applied after reparenting, as world values.
        transform.position = Position;
        transform.eulerAngles = Angles;
        // Sorting ascending by triggerDistance lets Update test only the entry at pointsIndex.
        TriggerPoints.Sort((a, b) => a.triggerDistance.CompareTo(b.triggerDistance));
        pointsIndex = 0;
        
        if(SystemControl.instance!=null)
        {
			player = SystemControl.instance.Player;
			fireControl = player.GetComponent<PlayerFireControl>();
            playerITween = player.GetComponent<iTween>();
            playerInputControl = player.GetComponent<InputControl>();
		}
        // Runs one step before Unity's first Update, so the Entace setup or an already-reached
        // trigger is handled at once.
        Update();
	}
	
	void Update()
	{
	    // Only one point fires per frame: with points at 10 and 12 and Distance jumping from 9 to
	    // 13, the 10 fires this frame and the 12 fires on the next.
	    if ( pointsIndex < TriggerPoints.Count
	       && TriggerPoints[pointsIndex].triggerDistance <= mSystemControl.Distance  )
	    {
	    	if(TriggerPoints[pointsIndex]._editorSpeedState)
	        iTween.ValueTo(gameObject, iTween.Hash("from", speed, "to", TriggerPoints[pointsIndex].toSpeed, "time", TriggerPoints[pointsIndex].speedTime, "easetype", TriggerPoints[pointsIndex].speedType, "onupdate", "UpdateSpeed"));
	        if(TriggerPoints[pointsIndex]._editorHeightState)
	        iTween.ValueTo(gameObject, iTween.Hash("from", mTransform.position.y, "to", TriggerPoints[pointsIndex].toHeight, "time", TriggerPoints[pointsIndex].heightTime, "easetype", TriggerPoints[pointsIndex].heightType, "onupdate", "UpdateHeight"));
	        // Rotates the camera to pitch toAngle with yaw and roll at zero; the UpdateAngle
	        // callback does nothing, so the rotation comes from RotateTo itself.
	        if(TriggerPoints[pointsIndex]._editorAngleState)
	        iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(TriggerPoints[pointsIndex].toAngle, 0, 0), "time", TriggerPoints[pointsIndex].angleTime, "easetype", TriggerPoints[pointsIndex].angleType, "onupdate", "UpdateAngle"));
	        ++pointsIndex;
       	}
        switch (CurrentState)
        {
        	case CameraState.Entace:
				if(!enter)
				{
					Vector3[] enterPath = new Vector3[2];
					// The depth is the player's distance from Camera.main, so both points lie at
					// the player's depth, one below the bottom screen edge and one a third of the
					// way up.
					float depth = Camera.main.WorldToScreenPoint(player.transform.position).z;
					enterPath[0] = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, -Screen.height / 2, depth));
			        enterPath[1] = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 3, depth));
			        enter = true;
			        // Speed jumps to 30 and then falls linearly to OrgionSpeed over 2 seconds.
			        speed = 30;
					iTween.ValueTo(gameObject, iTween.Hash("from", speed, "to", OrgionSpeed, "time", 2f, "easetype", iTween.EaseType.linear, "onupdate", "UpdateSpeed"));
				}
				else
				{
					position = transform.position;
					// Frame-rate independent: at speed 30 and a 0.02 s frame the camera and
					// Distance advance 0.6 units.
					moveDistance = speed * Time.deltaTime;
					position.z += moveDistance;
					if(SystemControl.instance != null)
					{
						SystemControl.instance.Distance += moveDistance;
					}
					transform.position = position;

					// Firing and movement are given to the player only once this cached reference
					// compares equal to null.
					if(playerITween == null)
					{
						fireControl.SetFire(true);
						CurrentState = CameraState.Run;
                        playerInputControl.canMove = true;
                        playerInputControl.enabled = true;
                    }
				}
				break;
			case CameraState.Run:
				// The first Run frame calls InitScreenPos and switches the game to GameRunning;
				// later frames skip this.
				if(SystemControl.instance.CurrentState != GameState.GameRunning)
				{
					SystemControl.instance.InitScreenPos();
					SystemControl.instance.CurrentState = GameState.GameRunning;
				}
				
				moveDistance = speed * Time.deltaTime;
				position = mTransform.position;
				position.z += moveDistance;

				SystemControl.instance.Distance += moveDistance;
				mTransform.position = position;
				break;
        }
	}
	
	/// <summary>
	/// Public callbacks named in the iTween "onupdate" strings; their names and float parameter
	/// must match those strings.
	/// </summary>
	public void UpdateSpeed(float value)
	{
		speed = value;
	}
	
	/// <summary>
	/// Overrides only the y of the current position, so the forward z motion continues during the
	/// height tween.
	/// </summary>
	public void UpdateHeight(float value)
	{
		position = mTransform.position;
		position.y = value;
		mTransform.position = position;
	}
	
	public void UpdateAngle(float value)
	{
	}
	
	/// <summary>
	/// Same amplitudes as ShakeBig: 3 units on the camera parent, 0.015 on the UI camera and 1 on
	/// the main camera.
	/// </summary>
	public void Shake( float time)
	{
		iTween.ShakePosition(gameObject.transform.parent.gameObject, new Vector3(3, 3, 0), time);
		iTween.ShakePosition(UIcamera.gameObject, new Vector3(0.015f, 0.015f, 0.015f), time);
		iTween.ShakePosition(SystemControl.instance.CameraMain.gameObject, new Vector3(1f, 1f, 1f), time);
	}
	
	/// <summary>
	/// Half the parent and main-camera amplitudes of Shake, and the UI camera does not shake.
	/// </summary>
	public void ShakeSmall( float time)
	{
		iTween.ShakePosition(gameObject.transform.parent.gameObject, new Vector3(1.5f, 1.5f, 0), time);
		iTween.ShakePosition(SystemControl.instance.CameraMain.gameObject, new Vector3(0.5f, 0.5f, 0.5f), time);
	}
	
	/// <summary>
	/// Starts the same two shakes as ShakeSmall.
	/// </summary>
	public void ShakeSmallPhone( float time, bool shakePhone)
	{
		iTween.ShakePosition(gameObject.transform.parent.gameObject, new Vector3(1.5f, 1.5f, 0), time);
		iTween.ShakePosition(SystemControl.instance.CameraMain.gameObject, new Vector3(0.5f, 0.5f, 0.5f), time);
	}
	
	public void ShakeBig( float time)
	{
		iTween.ShakePosition(gameObject.transform.parent.gameObject, new Vector3(3, 3, 0), time);
		iTween.ShakePosition(UIcamera.gameObject, new Vector3(0.015f, 0.015f, 0.015f), time);
		iTween.ShakePosition(SystemControl.instance.CameraMain.gameObject, new Vector3(1f, 1f, 1f), time);
	}
}
