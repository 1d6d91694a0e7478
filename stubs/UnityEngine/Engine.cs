// Stand-in for the Unity player loop: calls the game's scripts in Unity's order (Awake, OnEnable, Start,
// FixedUpdate, Update, Invoke timers, coroutines, LateUpdate, end-of-frame Destroy, scene loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		class Invocation
		{
			public MonoBehaviour Target;
			public string Method;
			public float At, Repeat;
		}

		internal class Scene
		{
			public string Name;
			public Action Build;
		}

		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<Invocation> s_Invokes = new List<Invocation>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo[]> s_Methods = new Dictionary<string, MethodInfo[]>();
		internal static readonly List<Scene> Scenes = new List<Scene>();
		internal static readonly Dictionary<string, Object> Resources = new Dictionary<string, Object>();
		internal static AsyncOperation PendingLoad;
		static readonly Queue<AsyncOperation> s_LoadQueue = new Queue<AsyncOperation>();
		static float s_FixedTime;

		internal static void Clear()
		{
			foreach (GameObject go in s_Objects) MarkDestroyed(go);
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_Invokes.Clear();
			s_Coroutines.Clear();
			s_Destroys.Clear();
			Scenes.Clear();
			Resources.Clear();
			s_LoadQueue.Clear();
			PendingLoad = null;
			s_FixedTime = 0f;
		}

		static void MarkDestroyed(GameObject go)
		{
			go.m_Destroyed = true;
			foreach (Component c in go.m_Components) c.m_Destroyed = true;
		}

		internal static void Register(GameObject go) { s_Objects.Add(go); }

		internal static List<GameObject> Objects() { return s_Objects.FindAll(o => !o.m_Destroyed); }

		internal static List<MonoBehaviour> Behaviours() { return s_Behaviours.FindAll(b => !b.m_Destroyed); }

		// ---- activation ----

		internal static void Added(MonoBehaviour mb)
		{
			s_Behaviours.Add(mb);
			if (mb.gameObject.activeInHierarchy) Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Call(mb, "Awake", null);
			}
			if (mb.isActiveAndEnabled && !mb.m_Destroyed) Call(mb, "OnEnable", null);
		}

		internal static void Activate(GameObject root)
		{
			foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true))
				s_Behaviours.Add(mb);
			foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true))
				if (mb.gameObject.activeInHierarchy && !mb.m_Destroyed) Wake(mb);
		}

		internal static List<KeyValuePair<MonoBehaviour, bool>> ActiveStates(GameObject root)
		{
			var list = new List<KeyValuePair<MonoBehaviour, bool>>();
			foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true))
				list.Add(new KeyValuePair<MonoBehaviour, bool>(mb, mb.gameObject.activeInHierarchy));
			return list;
		}

		internal static void ApplyActivation(GameObject root, List<KeyValuePair<MonoBehaviour, bool>> before)
		{
			foreach (var pair in before)
			{
				MonoBehaviour mb = pair.Key;
				if (mb.m_Destroyed) continue;
				bool now = mb.gameObject.activeInHierarchy;
				if (now && !pair.Value) Wake(mb);
				else if (!now && pair.Value)
				{
					if (mb.enabled) Call(mb, "OnDisable", null);
					StopCoroutines(mb);
				}
			}
		}

		internal static void EnabledChanged(MonoBehaviour mb, bool wasActive)
		{
			bool now = mb.isActiveAndEnabled;
			if (now && !wasActive) Wake(mb);
			else if (!now && wasActive) Call(mb, "OnDisable", null);
		}

		// ---- messages ----

		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			if (s_Methods.TryGetValue(key, out MethodInfo[] found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract && !m.ContainsGenericParameters) list.Add(m);
			found = list.ToArray();
			s_Methods[key] = found;
			return found;
		}

		internal static object Invoke(MonoBehaviour mb, string name, object value)
		{
			MethodInfo pick = null;
			foreach (MethodInfo m in Methods(mb.GetType(), name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && value != null && ps[0].ParameterType.IsInstanceOfType(value)) { pick = m; break; }
				if (ps.Length == 0 && (pick == null || value == null)) pick = m;
				else if (ps.Length == 1 && pick == null && value == null) pick = m;
			}
			if (pick == null) return Missing.Value;
			object[] args = pick.GetParameters().Length == 0 ? null : new[] { value ?? Default(pick.GetParameters()[0].ParameterType) };
			try
			{
				return pick.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
		}

		static object Default(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

		internal static bool Call(MonoBehaviour mb, string name, object value)
		{
			object result = Invoke(mb, name, value);
			if (result == Missing.Value) return false;
			if (result is IEnumerator routine && !mb.m_Destroyed && mb.gameObject.activeInHierarchy) StartCoroutine(mb, routine);
			return true;
		}

		// ---- Invoke timers ----

		internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float repeat)
		{
			s_Invokes.Add(new Invocation { Target = mb, Method = method, At = Time.time + delay, Repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string method)
		{
			s_Invokes.RemoveAll(i => i.Target == (object)mb && (method == null || i.Method == method));
		}

		internal static bool IsInvoking(MonoBehaviour mb, string method)
		{
			return s_Invokes.Exists(i => i.Target == (object)mb && (method == null || i.Method == method));
		}

		static void RunInvokes()
		{
			foreach (Invocation inv in s_Invokes.ToArray())
			{
				for (int n = 0; n < 10 && inv.At <= Time.time && s_Invokes.Contains(inv); n++)
				{
					if (inv.Repeat > 0f) inv.At += inv.Repeat;
					else s_Invokes.Remove(inv);
					if (inv.Target.m_Destroyed) { s_Invokes.Remove(inv); break; }
					if (inv.Target.gameObject.activeInHierarchy) Call(inv.Target, inv.Method, null);
					if (inv.Repeat <= 0f) break;
				}
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { m_Owner = mb };
			co.m_Stack.Push(routine);
			s_Coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
				if (c.m_Owner == (object)mb)
				{
					c.m_Done = true;
					s_Coroutines.Remove(c);
				}
		}

		static void Advance(Coroutine co)
		{
			while (true)
			{
				IEnumerator top = co.m_Stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					more = false;
					co.m_Stack.Clear();
				}
				if (!more)
				{
					if (co.m_Stack.Count > 0) co.m_Stack.Pop();
					if (co.m_Stack.Count == 0)
					{
						co.m_Done = true;
						s_Coroutines.Remove(co);
						return;
					}
					continue;
				}
				object wait = top.Current;
				if (wait is IEnumerator nested)
				{
					co.m_Stack.Push(nested);
					continue;
				}
				co.m_Wait = wait;
				co.m_WaitFrame = Time.frameCount;
				if (wait is WaitForSeconds w) co.m_WaitUntil = Time.time + w.m_Seconds;
				return;
			}
		}

		static bool Ready(Coroutine co)
		{
			object wait = co.m_Wait;
			if (wait is WaitForSeconds) return Time.time >= co.m_WaitUntil;
			if (wait is Coroutine inner) return inner.m_Done;
			if (wait is AsyncOperation op) return op.isDone;
			if (wait is WWW www) return www.isDone;
			// Anything else, null included, resumes on the next frame's coroutine pass.
			// WaitForEndOfFrame and WaitForFixedUpdate get no special timing here, while Unity
			// resumes them after rendering and after a physics step.
			return Time.frameCount > co.m_WaitFrame;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done || co.m_Owner.m_Destroyed) { s_Coroutines.Remove(co); continue; }
				if (Ready(co)) Advance(co);
			}
		}

		// ---- destruction ----

		internal static void Destroy(Object obj, float delay)
		{
			if (!obj) return;
			s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				for (int i = go.transform.childCount - 1; i >= 0; i--) DestroyNow(go.transform.GetChild(i).gameObject);
				foreach (Component c in go.m_Components.ToArray()) DestroyComponent(c);
				go.m_Destroyed = true;
				Transform parent = go.transform.parent;
				if (parent != null) parent.m_Children.Remove(go.transform);
				s_Objects.Remove(go);
			}
			else if (obj is Transform t) DestroyNow(t.gameObject);
			else if (obj is Component c)
			{
				DestroyComponent(c);
				c.gameObject.m_Components.Remove(c);
			}
			else obj.m_Destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.m_Destroyed) return;
			if (c is MonoBehaviour mb)
			{
				if (mb.isActiveAndEnabled) Call(mb, "OnDisable", null);
				if (mb.m_Awoken) Call(mb, "OnDestroy", null);
				s_Behaviours.Remove(mb);
				CancelInvoke(mb, null);
				StopCoroutines(mb);
			}
			c.m_Destroyed = true;
		}

		static void RunDestroys()
		{
			foreach (var pair in s_Destroys.ToArray())
				if (pair.Value <= Time.time)
				{
					s_Destroys.Remove(pair);
					DestroyNow(pair.Key);
				}
		}

		// ---- scenes ----

		internal static int SceneIndex(string name) { return Scenes.FindIndex(s => s.Name == name); }

		internal static AsyncOperation QueueLoad(int index, bool async)
		{
			if (index < 0 || index >= Scenes.Count)
			{
				Debug.LogError("Level couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			var op = new AsyncOperation { m_Level = index };
			if (!async) op.m_Sync = true;
			s_LoadQueue.Enqueue(op);
			return op;
		}

		internal static void LoadScene(int index, bool notify)
		{
			foreach (GameObject go in Objects())
				if (go.transform.parent == null && !go.m_DontDestroy) DestroyNow(go);
			Application.s_Level = index;
			Time.timeSinceLevelLoad = 0f;
			Scenes[index].Build?.Invoke();
			if (!notify) return;
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.isActiveAndEnabled) Call(mb, "OnLevelWasLoaded", index);
		}

		static void RunLoads()
		{
			if (PendingLoad == null && s_LoadQueue.Count > 0) PendingLoad = s_LoadQueue.Dequeue();
			AsyncOperation op = PendingLoad;
			if (op == null) return;
			if (!op.m_Sync && op.progress < 0.9f)
			{
				// Progress rises by a fixed 0.3 a frame, whatever the scene. It goes 0.3, 0.6,
				// then 0.9, so the scene activates on the fourth pass at the earliest; in Unity
				// the rate depends on the real loading work.
				op.progress = Mathf.Min(0.9f, op.progress + 0.3f);
				return;
			}
			if (!op.m_Sync && !op.allowSceneActivation) return;
			PendingLoad = null;
			LoadScene(op.m_Level, true);
			op.progress = 1f;
			op.isDone = true;
		}

		// ---- the frame ----

		internal static void Step(float dt)
		{
			Time.Advance(dt);
			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.m_Started && mb.m_Awoken && mb.isActiveAndEnabled)
				{
					mb.m_Started = true;
					Call(mb, "Start", null);
				}
			s_FixedTime += Time.deltaTime;
			// At most five FixedUpdate steps run per frame, and leftover time stays in
			// s_FixedTime; Unity bounds the catch-up by Time.maximumDeltaTime instead. With
			// fixedDeltaTime 0.02, a 0.15 s frame runs five steps and carries 0.05 s into the
			// next.
			for (int n = 0; n < 5 && s_FixedTime >= Time.fixedDeltaTime; n++)
			{
				s_FixedTime -= Time.fixedDeltaTime;
				Each("FixedUpdate");
			}
			Each("Update");
			RunInvokes();
			RunCoroutines();
			Each("LateUpdate");
			RunDestroys();
			RunLoads();
			Input.EndFrame();
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.m_Started && !mb.m_Destroyed && mb.isActiveAndEnabled) Call(mb, message, null);
		}
	}
}
