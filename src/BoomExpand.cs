using UnityEngine;

public class BoomExpand : MonoBehaviour {
    public  GameObject father;
    public float Distance;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // Follows father every frame, held Distance units back along world Z.
        this.transform.position = father.transform.position - new Vector3(0, 0, Distance);
	
	}
}
