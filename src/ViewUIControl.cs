/*
 * Controls which Liaoji views are shown in the hangar. On each enable, it refreshes the hangar
 * buttons and the Liaoji visibility.
 */
using UnityEngine;

public class ViewUIControl : MonoBehaviour
{
    public HangarControl hangarControl;
    public string currentPlaneKey;
    public GameObject[] PlaneViews;
    public GameObject[] LiaojiViews;

    public GameObject[] PlaneSprites;
    public GameObject PlaneLock;

    public GameObject[] LiaojiSprites;
    public GameObject LiaojiLock;

    public UILabel PlaneName;
    public UISprite PlaneLevelSprite;

    public GameObject WeixingView;


    public GameObject zhixiandanliaoji;
    public GameObject sandanliaoji;
    public GameObject zhijiguangliaoji;
    public GameObject wanjiguangliaoji;
    void Start()
    {
        currentPlaneKey = null;
    }

    void OnEnable()
    {
        hangarControl.UpdateButton();
        UpdateLiaojiState();
    }

    public void ShowPlane(int index, bool lockstate)
    {
    }

    public void ShowLiaoji(int index, bool lockstate)
    {
    }

    public void ShowWeiXing(bool show)
    {
    }

    /// <summary>
    /// Each of the four Liaoji objects is shown when its plane's level is above 2. For the second
    /// to fourth planes, a saved plane value below 0 also shows it, and the first plane has no such
    /// saved-value check. For example, a second plane at level 1 with "Key_Plane_SANDAN" at -1
    /// still shows its object.
    /// </summary>
    public void UpdateLiaojiState()
    {
        int firstPlaneLevel = PlaneLevelControl.Instance().FirstPlaneLevel;
        if (firstPlaneLevel > 2)
        {
            zhixiandanliaoji.SetActive(true);
        }
        else
        {
            zhixiandanliaoji.SetActive(false);
        }

        int secondPlaneLevel = PlaneLevelControl.Instance().SecondPlaneLevel;
        if (secondPlaneLevel > 2)
        {
            sandanliaoji.SetActive(true);
        }
        else
        {
            int result = DataManager.GetSavedInt("Key_Plane_SANDAN");
            if (result < 0)
            {
                sandanliaoji.SetActive(true);
            }
            else
            {
                sandanliaoji.SetActive(false);
            }
        }


        int thridPlaneLevel = PlaneLevelControl.Instance().ThirdPlaneLevel;
        if (thridPlaneLevel > 2)
        {
            zhijiguangliaoji.SetActive(true);
        }
        else
        {
            int result = DataManager.GetSavedInt("Key_Plane_ZHIJIGUANG");
            if (result < 0)
            {
                zhijiguangliaoji.SetActive(true);
            }
            else
            {
                zhijiguangliaoji.SetActive(false);
            }
        }


        int fourthPlaneLevel = PlaneLevelControl.Instance().FourthPlaneLevel;
        if (fourthPlaneLevel > 2)
        {
            wanjiguangliaoji.SetActive(true);
        }
        else
        {
            int result = DataManager.GetSavedInt("Key_Plane_WANJIGUANG");
            if (result < 0)
            {
                wanjiguangliaoji.SetActive(true);
            }
            else
            {
                wanjiguangliaoji.SetActive(false);
            }
        }

    }
}
