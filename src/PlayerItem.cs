/*
 * Shows or hides a plane shop entry's purchase widgets each frame from the saved state of its
 * plane type. Either buy handler records the purchase. A saved value of -1 means not bought and
 * shows HideObjs. Any value of zero or more hides them and marks the entry bought or equipped,
 * depending on whether it is the current plane. Values below -1 leave m_State unchanged.
 */
using UnityEngine;

public class PlayerItem : MonoBehaviour {

    public PlayerItemState m_State;
    public PlayerData.PlaneType m_Type;
    public UISprite PlaneSprite;
    public UISprite WeaponSprite;

    public GameObject[] HideObjs;

    // Update is called once per frame
    void Update()
    {
        string key = PlayerData.TypeToKey(m_Type);
        int state = DataManager.GetSavedInt(key);
        if (state == -1)
        {
            m_State = PlayerItemState.Unbuy;
            Show();
        }
        else if(state >= 0 && PlayerData.GetCurrentPlayerPlane() != m_Type)
        {
            Hide();
            m_State = PlayerItemState.Buy;
        }
        else if (state >= 0 && PlayerData.GetCurrentPlayerPlane() == m_Type)
        {
            Hide();
            m_State = PlayerItemState.Equip;
        }
    }

    public void Hide()
    {
        foreach(GameObject obj in HideObjs)
        {
            obj.SetActive(false);
        }
    }

    public void Show()
    {
        foreach (GameObject obj in HideObjs)
        {
            obj.SetActive(true);
        }
    }

    /// <summary>
    /// The gold and diamond handlers both end in the same BuyPlane call.
    /// </summary>
    public void BuyPlaneUseGold()
    {
        BuyPlane();
    }
    public void BuyPlaneUseDiamond()
    {
        BuyPlane();
    }
    //购买

    private void BuyPlane()
    {
        string key = PlayerData.TypeToKey(m_Type);
        DataManager.SaveValue(key, 1);
        // Saving 1 makes the next Update treat the plane as bought; the info window is then closed
        // through the MainUIControl on the UI root.
        NGUITools.GetRoot(gameObject).GetComponent<MainUIControl>().ClosePlaneInfoWindow();
    }

    void OnEnable()
    {
        // The sprite name is built from the enum value plus one, e.g. value 2 gives "Plane_03";
        // the fixed zero only pads values up to 8.
        PlaneSprite.spriteName = "Plane_0" + ((int)m_Type + 1);
        PlaneSprite.MakePixelPerfect();
        PlaneSprite.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
    }
}
