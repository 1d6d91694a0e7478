/*
 * Posts a JSON score string to the configured upload URL as a coroutine and keeps the outcome in
 * public fields. Its object survives scene loads. It destroys itself once the request reports full
 * progress, or after the configured timeout if progress is still below 1, disposing the request
 * first.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class UpScore : MonoBehaviour
{

    public    string jsonstring;
    public    float mJindu = 0;
    public    bool IsOk = false;
	private   float TimeOut;
    private      WWW request;
    public string result = string.Empty;

    IEnumerator Start()
    {

        TimeOut = HttpConfigs.HTTPTimeOut;
        DontDestroyOnLoad(this.gameObject);


        yield return StartCoroutine(POST(HttpConfigs.UploadScoreURL, jsonstring));

        if (mJindu == 1)
        {
            ReSet();
            Destroy(this.gameObject);
        }
    }

	void Update(){
		TimeOut -= Time.deltaTime;
        // The countdown starts on the first frame and only fires while progress is below 1.
        if (TimeOut < 0 && mJindu < 1)
		{
            request.Dispose();
            ReSet();
			Debug.LogWarning("连接超时，正在关闭连接！！！");
            Destroy(this.gameObject);
		}
	}

    public IEnumerator POST(string postScoreURL, string jsonString)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        Hashtable postHeader = new Hashtable();
        byte[] body = encoding.GetBytes(jsonString);
        // Content-Length is the UTF-8 byte count, not the character count, so non-ASCII text is
        // sized correctly.
        postHeader.Add("Content-Type", "text/json");
        postHeader.Add("Content-Length", body.Length);

        request = new WWW(postScoreURL, body, postHeader);
        yield return request;

        mJindu = request.progress;
        if (request.error != null)
        {
            IsOk = false;
            result = request.error;
        }
        else
        {
            IsOk = true;
            result = request.text;
        }
    }

    public void ReSet(){
        mJindu = 0;
        IsOk = false;
        result = string.Empty;
        request = null;
	}
}
