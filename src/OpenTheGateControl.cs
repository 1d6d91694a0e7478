/*
 * Two button callbacks that both destroy this object: Close then loads build index 1
 * asynchronously, while Open sets DataManager.IsOpenTheGate and shows the start prop window.
 */
using UnityEngine;

public class OpenTheGateControl : MonoBehaviour {

	/// <summary>
	/// 关闭开始武器选择界面
	/// </summary>
	public void Close(){
		Debug.Log ("----Close-----");
		DestroyObject (gameObject);

		AsyncOperation async = Application.LoadLevelAsync(1);
		async.allowSceneActivation = true;

	}
	
	
	/// <summary>
	/// 开始战斗
	/// </summary>
	public  void Open(){
		Debug.Log ("----Open-----");
		DataManager.IsOpenTheGate = true;
		SystemControl.instance.mGameUIControl.StartGamePropWindowAndroid.SetActive(true);
		DestroyObject (gameObject);
	}
}
