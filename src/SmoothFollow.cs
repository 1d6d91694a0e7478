/*
 * Plays a camera intro. The camera starts at a fixed pose, and the player's exhaust is enlarged.
 * After one second the camera chases the player while tweens change its height and distance over
 * five seconds. Once it nears the scene camera's height, it and the player tween into place, and
 * complete() shrinks the exhaust, fades the smoke trails, hands over to the scene camera and shuts
 * the intro down. The follow flag gates both the chase and the handover check.
 */
using System;
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	private Transform target;

	public float distance;

	public float height;

	public float heightDamping;

	public float rotationDamping;

	public float finaldistance;

	public float finalheight;

	public GameObject EnterScence;

	private Vector3 startpos;

	private Vector3 endpos;

	public float time;

	private Transform player;

	private Vector3 position;

	private TrailRenderer[] trs;

	private bool follow;

	private Vector3 newposition;

	private float _RefRotation;

	private float _RefHigh;

	private void Start()
	{
		follow = false;
		// This fixed starting pose is what BeginFollow later chases away from.
		base.transform.position = new Vector3(0f, 8f, -215f);
		base.transform.eulerAngles = new Vector3(18f, 0f, 0f);
		// These flare sizes and speeds apply only during the intro. complete() overwrites them
		// with smaller values.
		PlayerControl playerControl = SystemControl.instance.Player.GetComponent<PlayerControl>();
		ParticleEmitter[] bigFlares = playerControl.flaringback_big;
		foreach (ParticleEmitter particleEmitter in bigFlares)
		{
			particleEmitter.minSize = 3f;
			particleEmitter.maxSize = 4f;
			Vector3 localVelocity = particleEmitter.localVelocity;
			localVelocity.z = -10f;
			particleEmitter.localVelocity = localVelocity;
		}
		ParticleEmitter[] smallFlares = playerControl.flaringback_small;
		foreach (ParticleEmitter particleEmitter in smallFlares)
		{
			particleEmitter.minSize = 0.8f;
			particleEmitter.maxSize = 1f;
			particleEmitter.minEmission = 10f;
			particleEmitter.maxEmission = 10f;
			Vector3 localVelocity = particleEmitter.localVelocity;
			localVelocity.z = -1.5f;
			particleEmitter.localVelocity = localVelocity;
		}
		// The scene camera stays hidden until complete() turns it back on.
		SystemControl.instance.CameraScence.gameObject.SetActive(false);
		SystemControl.instance.CameraScence.cullingMask = 8720;
		// Invoke and the iTween callbacks find methods by their string names, so renaming them
		// silently breaks the sequence.
		Invoke("BeginFollow", 1f);
	}

	public void BeginFollow()
	{
		target = SystemControl.instance.Player.transform;
		startpos = base.transform.position;
		follow = true;
		base.transform.parent = SystemControl.instance.Player.transform;
		// Both tweens run for 5 s, and iTween calls updateheight and updatedistance by name each
		// frame. Those fields feed followLateUpdate. With easeInQuart, the height barely changes
		// at first.
		iTween.ValueTo(base.gameObject, iTween.Hash("from", height, "to", finalheight, "time", 5, "easetype", iTween.EaseType.easeInQuart, "onupdate", "updateheight"));
		iTween.ValueTo(base.gameObject, iTween.Hash("from", distance, "to", finaldistance, "time", 5, "easetype", iTween.EaseType.linear, "onupdate", "updatedistance"));
	}

	private void Update()
	{
		time -= Time.deltaTime;
		if (follow)
		{
			// The result is the scene camera's y minus this camera's y. The check passes once this
			// camera is less than 0.1 below it, or anywhere above it. For example, y values of 5
			// and 4.95 give 0.05, which triggers the handover.
			float heightDifference = (SystemControl.instance.CameraScence.transform.position - base.transform.position).y;
			if (heightDifference < 0.1f)
			{
				// Moving the camera to the player's parent stops it from riding along with the
				// player while both are tweened.
				base.transform.parent = SystemControl.instance.Player.transform.parent;
				Camera.main.clearFlags = CameraClearFlags.Depth;
				player = SystemControl.instance.Player.transform;
				// The player's depth from the scene camera is kept while the point is remapped to
				// the horizontal centre and a third of the way up the screen. At 1920x1080 that
				// point is (960, 360).
				float z = SystemControl.instance.CameraScence.WorldToScreenPoint(player.transform.position).z;
				position = SystemControl.instance.CameraScence.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 3, z));
				// Clearing follow stops followLateUpdate and keeps this block from running twice.
				follow = false;
				iTween.MoveTo(base.gameObject, iTween.Hash("position", SystemControl.instance.CameraScence.transform.position, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "complete"));
				iTween.MoveTo(player.gameObject, iTween.Hash("position", position, "time", 0.5f, "easetype", iTween.EaseType.linear));
				// The player needs at least two NcCurveAnimation components, or these lines throw.
				SystemControl.instance.Player.GetComponents<NcCurveAnimation>()[0].enabled = false;
				SystemControl.instance.Player.GetComponents<NcCurveAnimation>()[1].enabled = false;
			}
		}
		followLateUpdate();
	}

	private void _LateUpdate()
	{
		followLateUpdate();
	}

	public void updatesmoke(float value)
	{
		// trs is null until complete() assigns it, and only that method starts this callback.
		foreach (TrailRenderer trailRenderer in trs)
		{
			trailRenderer.GetComponent<TrailRenderer>().time = value;
		}
	}

	public void complete()
	{
		Camera.main.cullingMask = 28161;
		SystemControl.instance.CameraScence.gameObject.SetActive(true);
		SystemControl.instance.CameraScence.cullingMask = 106752;
		PlayerControl playerControl = SystemControl.instance.Player.GetComponent<PlayerControl>();
		trs = playerControl.smokes;
		// Requires at least one smoke trail. The first trail's current time is tweened to 0 over
		// 1.5 s, and every trail gets the same value.
		iTween.ValueTo(base.gameObject, iTween.Hash("from", trs[0].GetComponent<TrailRenderer>().time, "to", 0, "time", 1.5f, "easetype", iTween.EaseType.linear, "onupdate", "updatesmoke"));
		ParticleEmitter[] bigFlares = playerControl.flaringback_big;
		foreach (ParticleEmitter particleEmitter in bigFlares)
		{
			particleEmitter.minSize = 1.5f;
			particleEmitter.maxSize = 1.5f;
			Vector3 localVelocity = particleEmitter.localVelocity;
			localVelocity.z = -5f;
			particleEmitter.localVelocity = localVelocity;
		}
		ParticleEmitter[] smallFlares = playerControl.flaringback_small;
		foreach (ParticleEmitter particleEmitter in smallFlares)
		{
			particleEmitter.minSize = 0.5f;
			particleEmitter.maxSize = 1f;
			particleEmitter.minEmission = 5f;
			particleEmitter.maxEmission = 5f;
			Vector3 localVelocity = particleEmitter.localVelocity;
			localVelocity.z = -0.5f;
			particleEmitter.localVelocity = localVelocity;
		}
		CameraControl[] cameraControls = SystemControl.instance.CameraScence.GetComponents<CameraControl>();
		foreach (CameraControl cameraControl in cameraControls)
		{
			cameraControl.CurrentState = CameraState.Entace;
		}
		// Disabling the component stops Update, which ends the intro.
		base.enabled = false;
		UnityEngine.Object.Destroy(EnterScence);
	}

	public void updateheight(float value)
	{
		height = value;
	}

	public void updatedistance(float value)
	{
		distance = value;
	}

	private void followLateUpdate()
	{
		if (!follow)
		{
			return;
		}
		if (!target)
		{
			return;
		}
		// Yaw and height move a fraction of the way toward the target each frame. With
		// rotationDamping 3 and a frame time of 0.02 s, that fraction is 6%.
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		float currentRotationAngle = base.transform.eulerAngles.y;
		float currentHeight = base.transform.position.y;
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		Quaternion currentRotation = Quaternion.Euler(0f, currentRotationAngle, 0f);
		// The rotation has only a yaw, so stepping back along it changes x and z only. The y is
		// then replaced by the damped height.
		base.transform.position = target.position;
		base.transform.position -= currentRotation * Vector3.forward * distance;
		newposition = base.transform.position;
		newposition.y = currentHeight;
		base.transform.position = newposition;
		base.transform.LookAt(target);
	}
}
