/*
 * CreatYanwu spawns a pooled copy of sfx at this object. From then on, each frame keeps that copy
 * at this object's position plus AddPosition.
 */
using UnityEngine;

public class ParticleEmit : MonoBehaviour {
	//修改特效起始位置
	public ParticleSystem sfx;
	[HideInInspector]
	public ParticleSystem sfxObject;
	public Vector3 AddPosition;
#region
	
	public void Update()
	{
		//修改特效起始位置
		if(sfxObject!=null)
		{
			// The copy follows only after CreatYanwu has run, and only its position is updated,
			// not its rotation.
			sfxObject.transform.position = this.transform.position + AddPosition;
		}	
	}


	//
	//把这个脚本放在敌机身上
	//
	void OnEnable()
	{	}

	public void CreatYanwu()
	{
		//修改特效起始位置
        sfxObject = SystemControl.GamePool.Spawn(sfx, transform.position, transform.rotation);
		// The spawned instance takes the loop setting of the sfx prefab.
		sfxObject.gameObject.GetComponent<ParticleSystem> ().loop = sfx.gameObject.GetComponent<ParticleSystem> ().loop;

    }
	
#endregion
}
