/*
 * Starts an asynchronous load of the scene named in Global.loadLevelName and holds back its
 * activation. Activation is released once a minimum time has elapsed, the load has reached 0.9
 * progress and the progress slider is full. The object survives the scene change so that
 * OnLevelWasLoaded can play the closing tween.
 */
using UnityEngine;

public class LoadingManager : MonoBehaviour
{
    public static AsyncOperation async;
    public static LoadingManager Instance;
    public LoadingSpriteTween m_ProgressTween;
    public UITweener Tween;
    public GameObject Sprite;
    public float m_MinLoadTime = 5.0f;

    void Start()
    {

        DontDestroyOnLoad(gameObject);
        async = null;
        Application.backgroundLoadingPriority = ThreadPriority.Low;
        if (Global.loadLevelName != null)
        {
            async = Application.LoadLevelAsync(Global.loadLevelName);
            // With activation off, Unity reports progress no higher than 0.9, which is why Update
            // tests for 0.9 rather than 1.
            async.allowSceneActivation = false;
        }
        else
        {
            Debug.LogWarning("No Scence In this Application!");
        }
        System.GC.Collect();
    }

    // Update is called once per frame  
    private void Update()
    {
        m_MinLoadTime -= Time.deltaTime;
        if (m_MinLoadTime < 0.0f && async.progress >= 0.9f && m_ProgressTween.m_TargetSlider.value >= 1.0f)
        {
            async.allowSceneActivation = true;
        }
    }

    void OnLevelWasLoaded(int level)
    {
        // Scene index 2 is excluded from the closing tween and keeps the sprite shown.
        if (level != 2)
        {
            Tween.PlayTween(true);
            Sprite.SetActive(false);
        }
    }

    public void End()
    {
        Destroy(gameObject);
    }

}
