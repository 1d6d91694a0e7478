/*
 * Bridges game code to the current Android UnityPlayer activity through Unity's Java interop. It
 * forwards purchases, analytics events, sound-state queries and exit requests. Purchases are
 * asynchronous: pay queues the id and callback, and the result returns later through payCallback,
 * which PluginsManager calls after parsing the activity's JSON reply. Each method first checks the
 * static debugParms flags; when a flag is set, it logs and returns a local result without touching
 * Java.
 */
using UnityEngine;
using System.Collections;
using WyrmTale;

public class Operator
{
    public interface PayCallback {
        void payCallback(string id, bool isSucess, string args);
    }

    /// <summary>
    /// Pending purchase: the product id sent to the activity and the callback to run once its
    /// result arrives.
    /// </summary>
    class Pair {
        public string id;
        public PayCallback callback;
        public Pair(string id, PayCallback callback) {
            this.id = id;
            this.callback = callback;
        }
    }
    
    static DebugParms debugParms;

    private System.Collections.ArrayList mPays = new System.Collections.ArrayList();

    private static Operator mIns = null;

    /// <summary>
    /// Creates the shared instance on first call, so pay and PluginsManager's reply handler work on
    /// the same pending list.
    /// </summary>
    public static Operator Instance()
    {
        if (mIns == null)
        {
            mIns = new Operator();
        }
        return mIns;
    }

    public void pay(string id, PayCallback calback)
    {
        // With BuyGoldFree set, success is reported at once and nothing is queued, so no later
        // payCallback is expected.
        if( debugParms != null && debugParms.BuyGoldFree){			
			Debug.Log("------Operator------------------BuyGoldFree------------------------");						
			calback.payCallback(id,true,string.Empty);
			return;
		}		
        
        using (AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject joActivity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                joActivity.Call("pay",id, "tmp");
                Pair pair = new Pair(id, calback);
                // The pair stays queued until a payCallback with the same id removes it.
                mPays.Add(pair);
            }
        }
    }

    public void payCallback(string id, bool isSucess, string args) {
        // Matches the earliest pending request with this id, so repeated pays for one id are
        // answered in order; an unknown id is ignored.
        foreach (Pair p in mPays) {
            if (p.id.Equals(id)) {
                // The break right after Remove stops the enumeration, which cannot continue once
                // the ArrayList has changed.
                mPays.Remove(p);
                p.callback.payCallback(id, isSucess, args);
                break;
            }
        }
    }

    public void logEvent(string eventName, string eventParams, string eventParams2) {
    	if( debugParms != null && debugParms.DontUseOperator){			
			Debug.Log("------Operator------------------DontUseOperator------------------------");
			Debug.Log("cName:" + eventName);
			Debug.Log("cParams:" + eventParams);
			Debug.Log("cParams2:" + eventParams2);
			return;
		}
		
        // The three values travel as one JSON string with keys cName, cParams and cParams2.
        JSON j = new JSON();
        j["cName"] = eventName;
        j["cParams"] = eventParams;
        j["cParams2"] = eventParams2;
        string args = j.serialized;
        Debug.Log("args:" + args);
        using (AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject joActivity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                joActivity.Call<string>("Operator", "koodata", "onevent", args, string.Empty);
            }
        }
    }

    // 渠道id
    public string getChannelID()
    {
    	if( debugParms != null && debugParms.DontUseOperator){			
			Debug.Log("------Operator------------------DontUseOperator------------------------");			
			return "andriod-pc";
		}		
        return "andriod-pc";
    }

    public bool GetSystemSoundState()
    {
    	if( debugParms != null && debugParms.DontUseOperator){			
			Debug.Log("------Operator------GetSystemSoundState-------------");
			return true;
		}
		
        using (AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject joActivity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                string musicState = joActivity.Call<string>("getMusicState");
                // Only an exact "false" reports sound off; any other reply counts as on.
                if (musicState.Equals("true")) {
                    return true;
                }
                else if (musicState.Equals("false")) {
                    return false;
                }
                else {
                    return true;
                }
            }
        }
    }

    public void ExitGame()
    {
    	if( debugParms != null && debugParms.DontUseOperator){			
			Debug.Log("------Operator------ExitGame-------------");						
			return;
		}
		
        using (AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject joActivity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity")) {
                joActivity.Call("exitGame");
            }
        }
    }
}
