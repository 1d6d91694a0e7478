using UnityEngine;

/// <summary>
/// The warning line Boss_1 shows before a dash: Active moves it to x, turns it to the dash's
/// heading and hides it again after ShowTime (the dash starts 1 s after the warning).
/// </summary>
public class Arrow : MonoBehaviour {
	public static Arrow Instance;
	public float ShowTime = 1f;

	void Awake() {
		// Registers the instance then hides itself until Active.
		Instance = this;
		gameObject.SetActive(false);
	}

	public void Active(float x, float angle) {
		Vector3 position = transform.localPosition;
		position.x = x;
		transform.localPosition = position;
		transform.localEulerAngles = new Vector3(0f, angle, 0f);
		gameObject.SetActive(true);
		CancelInvoke("Hide");
		Invoke("Hide", ShowTime);
	}

	void Hide() {
		gameObject.SetActive(false);
	}
}
