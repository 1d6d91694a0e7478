/*
 * Credits ad-wall gold: GetFreeGold asks PluginsManager for the amount, reads the saved
 * "AdWallGold" value, adds a positive value to DataManager's gold count, shows it with a tween and
 * resets the saved value to 0.
 */
using UnityEngine;

/// <summary>
/// 动旗广告请求脚本
/// </summary>
public class AdWall : MonoBehaviour 
{
    #region Public Var
    /// <summary>
    /// 广告墙获取金币后的动格动画Label标签
    /// </summary>
    public UITweener LabelTween;
    /// <summary>
    /// 动旗墙获取的金币数量
    /// </summary>
    public UILabel adLabel;
    #endregion

    #region Public Function
    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// 获取动棋墙免费金币数量
    /// </summary>
    public void GetFreeGold()
    {
        PluginsManager.GetAdWallGoldNum();

        int GoldNum = DataManager.GetSavedInt("AdWallGold");
        if (GoldNum <= 0)
        {
            GoldNum = 0;
            return;
        }
        else
        {
            DataManager.GetInstance().Value_Gold_Count += GoldNum;
        }
        if (GoldNum > 0)
        {
            adLabel.text = "你已获得" + GoldNum + "水晶";
        }
        LabelTween.PlayTween(true);

        // Resetting to 0 stops a later call from crediting the same amount twice; zero or negative
        // values returned earlier and are left as stored.
        DataManager.SaveValue("AdWallGold", 0);
    }
    /// <summary>
    /// 打开动旗墙对应Id号的互动界面
    /// </summary>
    /// <param name="Id">广告墙唯一Id标识</param>
    public void OpenAdWall(string Id)
    {
        Debug.Log("Open AdWall " + int.Parse(Id));
    }
    #endregion
}
