/*
 * Applies the alternate look only when the Key_Plane_WANJIGUANG preference equals 1, by hiding
 * HideObjects and showing ShowObjects; any other value leaves everything unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChangeEquipState : MonoBehaviour {
	//所有要隐藏的对象
	public List<GameObject> HideObjects;
	//所有要显示的对象
	public List<GameObject> ShowObjects;
	
	/// <summary>
	/// 改变外形
	/// </summary>
	public void ChangeState()
	{
		//如果买了万激光，改变外形
		if(PlayerPrefs.GetInt("Key_Plane_WANJIGUANG") == 1)
		{
			foreach(var item in HideObjects)
			{
				item.SetActive(false);
			}
			foreach(var item in ShowObjects)
			{
				item.SetActive(true);
			}
		}
	}
}
