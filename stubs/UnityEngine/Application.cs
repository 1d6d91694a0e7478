// Stand-in for UnityEngine.Application: scene loading over the scenes the host registers, URLs and quitting.
namespace UnityEngine
{
	public static class Application
	{
		internal static int s_Level = -1;

		public static int targetFrameRate { get; set; } = -1;

		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;

		public static string loadedLevelName { get { return s_Level < 0 ? "" : Engine.Scenes[s_Level].Name; } }

		public static void LoadLevel(int index) { Engine.QueueLoad(index, false); }

		public static void LoadLevel(string name) { Engine.QueueLoad(Engine.SceneIndex(name), false); }

		public static AsyncOperation LoadLevelAsync(int index) { return Engine.QueueLoad(index, true); }

		public static AsyncOperation LoadLevelAsync(string name) { return Engine.QueueLoad(Engine.SceneIndex(name), true); }

		/// <summary>
		/// Only records the URL for the host, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { EngineHost.OpenedURL = url; }

		/// <summary>
		/// Only flags the request; Unity shuts the player down.
		/// </summary>
		public static void Quit() { EngineHost.QuitRequested = true; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal int m_Level;
		internal bool m_Sync;

		public bool isDone { get; internal set; }

		public float progress { get; internal set; }

		public bool allowSceneActivation { get; set; } = true;
	}
}
