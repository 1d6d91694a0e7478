/*
 * On Awake, picks one BodysForRandom group at random and applies each entry's offset to its mBody.
 * The position is added to the world position, and the rotation is applied as Euler degrees about
 * local axes. Other groups are left untouched.
 */
using UnityEngine;
using System.Collections.Generic;

public class SetPositionAndRotation : MonoBehaviour {
	//
	//子物体随机生成起始状态
	//
    //子物体被随机初始化状态的组数,每组内元素数代表每组列表picker
	//
	public List<BodysForRandom> RandomStatus = new List<BodysForRandom>();
	
	void Awake () {
		SetStatus();
	}
	
	void Start (){
		
	}
	
	// Update is called once per frame
	void Update () {        
	}
	
	void SetStatus(){
		// RandomStatus must not be empty, since the picked index is used directly to read the
		// list.
		int ranStatus = RandomStatus.Count;
		
		
		//Random.Range(min,max). <- max not included for int.
		int ranStatusPicker = UnityEngine.Random.Range(0, ranStatus);
		
		Vector3 aimVector3;
		Vector3 angleVector3;
		
		BodysForRandom bodysRandomStatus = RandomStatus[ranStatusPicker];
		
		for(int i = 0; i < bodysRandomStatus.bodys.Count; ++i){
			//位置
			aimVector3 = bodysRandomStatus.bodys[i].position;
			//角度
			angleVector3 = bodysRandomStatus.bodys[i].rotation;
			
			// Offsets are relative to the pose at Awake, not absolute positions.
			bodysRandomStatus.bodys[i].mBody.transform.position += aimVector3;
			bodysRandomStatus.bodys[i].mBody.transform.Rotate(angleVector3.x, angleVector3.y, angleVector3.z, Space.Self);
		}
	}
}

/// <summary>
/// One candidate layout; when it is picked, all of its entries are applied together.
/// </summary>
[System.Serializable]
public class BodysForRandom{
	//将该组子物体放入该列表内.
	public List<BodyStatusScrap> bodys = new List<BodyStatusScrap>();
}

//子物体
//包括相对壳的位置变化.
//相对壳的旋转角度变化.
[System.Serializable]
public class BodyStatusScrap {
	public GameObject mBody;
	/// <summary>
	/// position is a world-space offset, and rotation is Euler degrees about the body's own axes.
	/// </summary>
	public Vector3 position;
	public Vector3 rotation;
}
