using UnityEngine;

public class GetFather : MonoBehaviour {
	public GameObject father;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Reparents on every enable, so a pooled object rejoins father each time it is reused; father
	/// must be assigned.
	/// </summary>
	void OnEnable(){
		this.transform.parent = father.transform;
	}
}
