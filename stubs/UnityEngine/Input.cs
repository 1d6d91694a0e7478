// Stand-in for UnityEngine.Input and Screen: keys, the mouse/first touch and the screen size, set by the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Escape = 27 }

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_Last = new HashSet<KeyCode>();
		internal static bool s_Mouse;
		static bool s_LastMouse;

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyDown(KeyCode key) { return s_Keys.Contains(key) && !s_Last.Contains(key); }

		/// <summary>
		/// Only button 0 is tracked in this stub; Unity also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && s_Mouse; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Mouse && !s_LastMouse; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && !s_Mouse && s_LastMouse; }

		internal static void EndFrame()
		{
			s_Last.Clear();
			s_Last.UnionWith(s_Keys);
			s_LastMouse = s_Mouse;
		}

		internal static void Reset()
		{
			s_Keys.Clear();
			s_Last.Clear();
			s_Mouse = s_LastMouse = false;
			mousePosition = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 480;

		public static int height { get; internal set; } = 800;

		public static int sleepTimeout { get; set; }

		/// <summary>
		/// Mirrors the set window size in this stub, while Unity reports the display's resolution.
		/// </summary>
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.Resources.TryGetValue(path, out Object o) ? o : null; }

		public static Object Load(string path, System.Type systemTypeInstance)
		{
			Object o = Load(path);
			return systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { EngineHost.Write(message); }

		public static void Log(object message, Object context) { EngineHost.Write(message); }

		public static void LogWarning(object message) { EngineHost.Write(message); }

		public static void LogWarning(object message, Object context) { EngineHost.Write(message); }

		public static void LogError(object message) { EngineHost.Write(message); }

		public static void LogError(object message, Object context) { EngineHost.Write(message); }

		public static void LogException(System.Exception exception) { EngineHost.Write("Exception: " + exception); }

		/// <summary>
		/// Empty body, so nothing is drawn, while Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }

		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}

	public sealed class HideInInspector : System.Attribute { }

	public sealed class SerializeField : System.Attribute { }

	[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : System.Attribute
	{
		internal System.Type m_Type0;

		public RequireComponent(System.Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
