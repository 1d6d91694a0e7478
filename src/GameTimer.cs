/*
 * Counts elapsed play time in seconds, advancing each frame only while a running flag is set.
 * Start subscribes Stop and Continue to the shared pause and recover events and starts the count.
 * Awake publishes the most recently awakened instance through the static field.
 */
using UnityEngine;

public class GameTimer : MonoBehaviour
{
    public static GameTimer instance;

    bool b_Tricking;
    float f_CurTime;
    float f_TriggerTime;

    public GameTimer(float second)
    {
        f_CurTime = 0;
        f_TriggerTime = second;
    }
    public GameTimer()
    {
        f_CurTime = 0;
        f_TriggerTime = 0;
    }

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    public void Start()
    {
        PauseDelegate.GetInstance().Pause += new PauseDelegate.PauseEventHandler(Stop);
        PauseDelegate.GetInstance().Recover += new PauseDelegate.RecoverEventHandler(Continue);

        b_Tricking = true;
    }

    // Update is called once per frame
    public void Update()
    {
        if (b_Tricking)
        {
            f_CurTime += Time.deltaTime;
        }
    }

    public void Stop()
    {
        b_Tricking = false;
    }
    public void Continue()
    {
        b_Tricking = true;
    }
    public void Restart()
    {
        b_Tricking = true;
        // Zeroes the count and resumes ticking even if it was stopped.
        f_CurTime = 0;
    }
    public void ResetTriggerTime(float second)
    {
        f_TriggerTime = second;
    }

    public float GetDurationTime()
    {
        return f_CurTime;
    }

    public int GetSecond()
    {
        // Seconds within the current minute, truncated: 125.7 s gives 5.
        return (int)(f_CurTime % 60);
    }
    public int GetMinute()
    {
        // Whole minutes elapsed, truncated: 125.7 s gives 2.
        return (int)(f_CurTime / 60);
    }
}
