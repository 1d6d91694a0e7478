using UnityEngine;
using System.Collections;

/// <summary>
/// Fetches the ranking percent tables from the score server and saves them (Key_AllPercentInfos);
/// removes itself when done.
/// </summary>
public class DownScores : MonoBehaviour
{
	IEnumerator Start()
	{
		WWW request = new WWW(HttpConfigs.DownloadScoresURL);
		yield return request;

		if (request.error != null)
		{
			Debug.LogWarning("下载排行失败: " + request.error);
		}
		else
		{
			AllPercentInfos infos = new AllPercentInfos();
			infos.ParseJson(request.text);
			infos.SaveData();
		}
		Destroy(gameObject);
	}
}
