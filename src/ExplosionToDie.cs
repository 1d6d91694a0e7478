/*
 * Plays a boss death sequence once startAnim is set. The ExplosionBody entries run in order: each
 * plays a random big-explosion sound, spawns its effect at its body and shakes the camera, then
 * waits its delay plus duration. After the last entry, if an observer is set, props drop,
 * OnComplete is called, the sequence stops and the renderers hide. Separately, once
 * DelayHideBossTime runs out, the renderers hide and the fight end time is recorded.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.XPath;


public class ExplosionToDie : MonoBehaviour {

    [HideInInspector]
    public bool startAnim = false;
    float delayTime = 0;		
    float durationTime = 0;	
    int explosionCount=0;		
    public List<ExplosionBody> ExplosionBodys = new List<ExplosionBody>();

    private ActionComplete mActionCompleteObserver;


    public float DelayHideBossTime;
    bool hideBoss = false;

    /// <summary>
    /// The sequence finishes only with an observer set; without one, the final branch does nothing
    /// and Explosion keeps running every frame.
    /// </summary>
    public void SetObserver( ActionComplete ac ) {
        mActionCompleteObserver = ac;
    }	
    void Awake ()
    {
        delayTime = 0;
        durationTime = 0;
        explosionCount = 0;
    }

    // Use this for initialization
    void Start () {
	
    }
    /// <summary>
    /// Hides every renderer on this object and its children but leaves the object active, so Update
    /// keeps running.
    /// </summary>
    void HideBoss()
    {
        Renderer[] renderers = this.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].enabled = false;
        }
    }
    

    // Update is called once per frame
    void Update () {
        if (startAnim)
        {
            Explosion();
            DelayHideBossTime -= Time.deltaTime;
            if (DelayHideBossTime <= 0 && !hideBoss)
            {
                HideBoss();
                // Stores the elapsed fight time from GameTimer at the moment the boss is hidden,
                // once per sequence.
                DataConfigs.EndFightBossSencond = GameTimer.instance.GetDurationTime();
                hideBoss = true;
            }
        }
    }

    //爆炸音乐
    string getExplosionMusicstring( )
    {
        // The int overload excludes the maximum, so the suffix is 1, 2 or 3.
        int ExPRandom = UnityEngine.Random.Range(1, 4);
        return "game_explodebig_0" + ExPRandom;
    }

    void PlayExplosionMusic()
    {
        MusicManager.Instance.Play(getExplosionMusicstring());
    }



    void Explosion()
    {
        // && short-circuits, so durationTime counts down only after delayTime is spent. Both start
        // at 0, so the first entry fires on the first frame. An entry with delay 0.5 and duration
        // 1 then waits about 1.5 s before the next one.
        if (HourMeter(ref delayTime) &&	HourMeter(ref durationTime))
        {
            if(explosionCount < ExplosionBodys.Count)
            {
                PlayExplosionMusic();

                ExplosionBody entry = ExplosionBodys[explosionCount];
                delayTime = entry.mDelayTime;
                durationTime = entry.mDurationTime;
                SystemControl.GetObject(entry.mExplosion, entry.mBody.transform.position, entry.mExplosion.transform.rotation);
                SystemControl.instance.CameraScence.GetComponent<CameraControl>().ShakeSmallPhone(entry.mShakeTime, entry.mShakePhone);
                explosionCount ++;
            }else {
                if( mActionCompleteObserver != null ) {
                    PropDropOutControl dropOut = this.gameObject.GetComponent<PropDropOutControl>();
                    if (dropOut != null)
                    {
                        dropOut.DropPropAfterDead(this.gameObject.transform);
                    }
                    mActionCompleteObserver.OnComplete( this.gameObject );
                    startAnim=false;
                    HideBoss();
                }		
            }
        }
    }

    /// <summary>
    /// Counts the timer down in place and reports whether it has run out; the value keeps going
    /// negative.
    /// </summary>
    bool HourMeter (ref float time)
    {
        time -= Time.deltaTime;
        return time <=0 ;
    }
}

/// <summary>
/// One step of the sequence: mBody gives the spawn position and mExplosion is the effect whose
/// rotation is reused. The two times set the wait before the next step, and the shake fields go to
/// ShakeSmallPhone.
/// </summary>
[System.Serializable]
public class ExplosionBody
{
    public GameObject mBody;
    public GameObject mExplosion;
    public float mDelayTime;
    public float mDurationTime;
    public float mShakeTime;
    public bool mShakePhone;
}
