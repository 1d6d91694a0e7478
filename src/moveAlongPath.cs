/*
 * Moves the object around the path of its own iTweenPath component forever at a linear pace,
 * turned to face along the path.
 */
using UnityEngine;

public class moveAlongPath : MonoBehaviour {
	private string pathName;
	public float speed;
    private iTweenPath m_iTweenPath;
	// Use this for initialization
	void Start () {
		
        m_iTweenPath = this.GetComponent<iTweenPath>();
        pathName = m_iTweenPath.pathName;
		

		// speed is passed as iTween's time for one lap, so larger values move slower; 10 means one
		// lap every 10 seconds.
		iTween.MoveTo(this.gameObject,iTween.Hash("path",iTweenPath.GetPath(m_iTweenPath.pathName),
                                                "time",speed,
                                                "easetype",iTween.EaseType.linear,
                                                "looptype",iTween.LoopType.loop,
                                                "orienttopath",true));

	}
	
	// Update is called once per frame
	void Update () {


	
	}

}
