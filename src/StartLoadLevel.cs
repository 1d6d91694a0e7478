/*
 * Handles one level tab in the level select list: a click on a loadable tab plays a sound and asks
 * MainUIControl to load the level, while a locked tab plays a hint tween instead. Dragging and
 * centering play fade tweens on whichever tab the parent UICenterOnChild has centered: its
 * FinishTween runs backward when a drag starts and forward from transparent when centering ends.
 */
using UnityEngine;

/// <summary>
/// 关卡选择界面上每个关卡标签上挂载的脚本，用于响应关卡标签点击并加载游戏主界面。
/// </summary>
public class StartLoadLevel : MonoBehaviour
{
    // 各种点击声音
    public AudioClip SucessAudio;
    public AudioClip FailAudio;


    // 关卡不可访问时播放的提示动画
    public UITweener tween;
    public UITweener DragTween;
    public UITweener FinishTween;
    // UIGrid的居中组件对象，确保当前居中位置的是在第一位的关卡界面
    private UICenterOnChild center;


    // 点击间隔时间
    float IntervalTime = 2;  //点击事件的缓冲区域
    // 最后点击时间，用于控制点击事件发生的频率.
    float LaskClickTime = 0.0f;
    //是否正在拖动标志位
    public bool Draging = false;
    /// <summary>
    /// 脚本启动函数。UIGrid的位置改变时，将其激活的关卡显示在最前。
    /// </summary>
    void Start()
    {
        // Requires a UICenterOnChild on the parent; each tab under it subscribes, so the centered
        // tab's Show can run once per subscribed tab when centering finishes.
        center = transform.parent.GetComponent<UICenterOnChild>();
        center.onFinished += OnDragFinished;
    }
    /// <summary>
    /// 处理当前关卡被点击的事件，调用正式游戏场景的关卡加载主函数。
    /// </summary>
    void OnClick()
    {
        if (enabled)
        {
                // 若当前标签可访问，则播放成功音效，同时加载当前关卡
            if(CanLoad) 
            {
                // Uses Time.time, which follows timeScale; a second click within two seconds of
                // the last load is ignored. CurrentLevelNum is assigned after LoadLevel returns.
                if (Time.time - LaskClickTime < IntervalTime)
                {
                    return;
                }
                //记录本次点击时间
                LaskClickTime = Time.time;

                NGUITools.PlaySound(SucessAudio);
                mainUIControl.LoadLevel();
                Debug.Log("调用MainUIControl.LoadLevel()");
                DataConfigs.CurrentLevelNum = UpdateCurrentLevelButton.levelIndex;
            }
            else		// 若当前标签不可访问，则播放失败音效，播放提示动画
            {
                tween.ResetToBeginning();
                tween.PlayTween(true);

                NGUITools.PlaySound(FailAudio);
            }
        }
    }

    public bool CanLoad = false;

    public MainUIControl mainUIControl;

    public GameObject[] DiifficultyObjects;
    public GameObject[] HideObjects;

    /// <summary>
    /// 处理拖动中事件,播放拖动动画
    /// </summary>
    void OnDrag(Vector2 delta)
    {
        if (enabled && NGUITools.GetActive(gameObject))
        {
            if (!Draging)
            {
                Draging = true;
                // Assumes the centering component already has a centered object; that tab's tween
                // is sampled at its end and played backward.
                GameObject centered = center.mCenteredObject;
                centered.GetComponent<StartLoadLevel>().FinishTween.ResetToBeginning();
                centered.GetComponent<StartLoadLevel>().FinishTween.tweenFactor = 1;
                centered.GetComponent<StartLoadLevel>().FinishTween.Sample(1, false);
                centered.GetComponent<StartLoadLevel>().FinishTween.Play(false);

            }

        }

    }
    /// <summary>
    /// 处理拖动结束事件，播放拖动完成后的效果
    /// </summary>
    void OnDragFinished()
    {
        if (enabled)
        {
            GameObject centered = center.mCenteredObject;

            centered.GetComponent<StartLoadLevel>().Show();

            // Draging is cleared here and in Show, so the next drag plays the backward tween
            // again.
            Draging = false;
        }
    }
    public void Show()
    {
        Draging = false;

        FinishTween.tweenFactor = 0;

        FinishTween.Sample(0, false);
        FinishTween.ResetToBeginning();

        FinishTween.GetComponent<UISprite>().alpha = 0;

        FinishTween.PlayTween(true);
    }
}
