using UnityEngine;

public class RandomAngleStart : MonoBehaviour {
	public Vector3 angleMin;
	public Vector3 angleMax;
	
	private Vector3 angle;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Picks a new random rotation each time the object is enabled, so pooled copies differ on
	/// reuse.
	/// </summary>
	void OnEnable()
	{
		angle.x = Random.Range(angleMin.x, angleMax.x);
		angle.y = Random.Range(angleMin.y, angleMax.y);
		angle.z = Random.Range(angleMin.z, angleMax.z);
		
		this.transform.eulerAngles = angle;
	}
}
