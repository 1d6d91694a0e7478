/*
 * Once DataManager.IsGetCiTie turns true, this object hides itself and shows ActivatedButton
 * instead.
 */
using UnityEngine;

public class ChangeState : MonoBehaviour {

	public GameObject ActivatedButton;
	
	public void Update()
	{
		if(DataManager.IsGetCiTie && gameObject.activeSelf)
		{
			gameObject.SetActive(false);
			ActivatedButton.SetActive(true);
		}
	}
}
