/// <summary>
/// Score server addresses. The server is given by the SCORE_SERVER_URL setting (environment),
/// else the one on this machine.
/// </summary>
public static class HttpConfigs
{
	public static float HTTPTimeOut = 10f;

	static string ServerURL
	{
		get { return System.Environment.GetEnvironmentVariable("SCORE_SERVER_URL") ?? "http://127.0.0.1:8765"; }
	}

	public static string UploadScoreURL { get { return ServerURL + "/score/upload"; } }
	public static string DownloadScoresURL { get { return ServerURL + "/score/tables"; } }
}
