/*
 * On Awake, hides every object in Bodys, then shows one of them: a random one if randomModel is
 * set, otherwise the one at modelNum.
 */
using UnityEngine;
using System.Collections.Generic;

public class SetBodyModel : MonoBehaviour {
	public List<GameObject>	Bodys = new List<GameObject>();
	public List<GameObject> BodyLimbs = new List<GameObject>();
	
	//产生物体的方式
	public	bool randomModel = false;
	public	int modelNum = 0;		
		
	
	void Awake () {
		for (int i = 0; i < Bodys.Count; i++ )
		{
			Bodys[i].gameObject.SetActive(false);
		}
		
		//随机产生
		if(randomModel){
			// The int overload excludes Count, so every index can be picked; Bodys must not be
			// empty.
			int ranBody = UnityEngine.Random.Range(0, Bodys.Count);
			Bodys[ranBody].gameObject.SetActive(true);

		}else{
			Bodys[modelNum].gameObject.SetActive(true);
		}
	}
	
	
	void Start () {
	}

	void Update () {
	
	}
}
