using UnityEngine;

/// <summary>
/// Moves its object once along the iTweenPath on the same object, starting from where the object
/// is, and tells the observer when the path is done.
/// </summary>
public class BodyMoveByItween : MonoBehaviour {
	public float time = 2f;
	private Vector3[] path;
	private ActionComplete observer;

	public void SetObserver(ActionComplete observer) {
		this.observer = observer;
	}

	/// <summary>
	/// Shifts the path so its first node lands on the object's current position.
	/// </summary>
	public void GetPath() {
		Vector3[] nodes = GetComponent<iTweenPath>().nodes.ToArray();
		path = new Vector3[nodes.Length];
		for (int i = 0; i < nodes.Length; i++) {
			path[i] = transform.position + nodes[i] - nodes[0];
		}
	}

	public void Move() {
		iTween.MoveTo(gameObject, iTween.Hash("path", path, "movetopath", false, "time", time, "easetype", iTween.EaseType.linear, "oncomplete", "MoveComplete"));
	}

	void MoveComplete() {
		if (observer != null) {
			observer.OnComplete(gameObject);
		}
	}
}
