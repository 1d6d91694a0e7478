using UnityEngine;

public class HangarPlaneItem : MonoBehaviour 
{
    
    public string PlaneKey;          //战机的口令(类型)
    public GameObject[] m_ShowItems; //替换预设显示
    public GameObject LockSprite;    //判断是否以购买未购买的图片
    
	// Update is called once per frame
	void Update () {
        // The lock icon is refreshed every frame from the saved ownership state.
        if (DataManager.GetInstance().GetPerpetualItemState(PlaneKey))
        {
            LockSprite.SetActive(false);
        }
        else
        {
            LockSprite.SetActive(true);
        }
	}
}
