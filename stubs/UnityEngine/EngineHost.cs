// The host's side of the engine stand-in (the part Unity's player plays): only tests and the start call it.
// It registers scenes and resources, sets input and screen size, steps frames and resets everything.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static object AndroidActivity;
		public static string OpenedURL;
		public static bool QuitRequested;
		public static bool EchoLog;
		public static readonly List<string> Log = new List<string>();

		internal static void Write(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			Log.Add(line);
			if (EchoLog) Console.WriteLine(line);
		}

		static string s_TempSave;

		public static void Reset(string prefsFolder = null)
		{
			End();
			Time.Reset();
			Input.Reset();
			Random.InitState(1);
			Application.s_Level = -1;
			SetScreen(480, 800);
			AndroidActivity = null;
			OpenedURL = null;
			QuitRequested = false;
			Log.Clear();
			if (prefsFolder == null)
				prefsFolder = s_TempSave = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));
			PlayerPrefs.Open(prefsFolder);
		}

		// Ends a run: clears the engine and removes the save folder Reset made for itself (a folder
		// the host named stays).
		public static void End()
		{
			Engine.Clear();
			if (s_TempSave != null && Directory.Exists(s_TempSave))
				Directory.Delete(s_TempSave, true);
			s_TempSave = null;
		}

		public static void RegisterScene(string name, Action build) { Engine.Scenes.Add(new Engine.Scene { Name = name, Build = build }); }

		public static void RegisterResource(string path, Object asset) { Engine.Resources[path] = asset; }

		public static void LoadFirstScene() { Engine.LoadScene(0, false); }

		public static void Step(float dt = 1f / 30f) { Engine.Step(dt); }

		public static void Run(float seconds, float dt = 1f / 30f)
		{
			for (float t = 0f; t < seconds - 1e-4f; t += dt) Engine.Step(dt);
		}

		public static void SetKey(KeyCode key, bool down)
		{
			if (down) Input.s_Keys.Add(key);
			else Input.s_Keys.Remove(key);
		}

		public static void SetMouse(bool down, Vector3 position)
		{
			Input.s_Mouse = down;
			Input.mousePosition = position;
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour mb in Engine.Behaviours())
				if (mb.isActiveAndEnabled) Engine.Call(mb, "OnApplicationPause", paused);
		}
	}
}
