// Stand-in for iTween (tweening plug-in): each call adds an iTween component that moves, turns,
// shakes or interpolates a value over scaled time and sends its callbacks by SendMessage.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	// Families of three (In, Out, InOut), then linear.
	public enum EaseType
	{
		/// <summary>
		/// Only these families and linear exist here; iTween's own EaseType also has spring,
		/// bounce, back, elastic and punch.
		/// </summary>
		easeInQuad, easeOutQuad, easeInOutQuad,
		easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart,
		easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine,
		easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc,
		linear
	}

	public enum LoopType { none, loop, pingPong }

	private enum Kind { Move, Rotate, Value, Shake }

	private Kind kind;
	private Hashtable args;
	private bool started, stopped, reverse, local;
	private float waited, elapsed, duration, delay;
	private EaseType ease;
	private LoopType loop;
	private Vector3 from, to;   // positions, euler angles, Vector3 values or the shake's start
	private Vector3[] path;
	private bool isVector, isInt; // ValueTo: what kind of value onupdate gets

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		// An odd last argument is silently dropped here, while iTween logs an error and returns
		// null.
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[((string)args[i]).ToLower()] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }

	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Hash("amount", amount, "time", time, "easetype", EaseType.linear), Kind.Shake);
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>())
		{
			t.stopped = true;
			Destroy(t);
		}
	}

	private static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.duration = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		t.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		t.ease = (EaseType)ToEnum(typeof(EaseType), args["easetype"], EaseType.easeOutExpo);
		t.loop = (LoopType)ToEnum(typeof(LoopType), args["looptype"], LoopType.none);
		t.local = args.Contains("islocal") && (bool)args["islocal"];
	}

	private static object ToEnum(Type type, object value, object fallback)
	{
		if (value == null)
			return fallback;
		if (value is string)
			return Enum.Parse(type, (string)value, true);
		return value;
	}

	void Update()
	{
		if (stopped)
			return;
		if (!started)
		{
			waited += Time.deltaTime;
			if (waited < delay)
				return;
			started = true;
			Begin();
			Callback("onstart", null);
		}
		// Scaled deltaTime is always used here; iTween switches to unscaled time when
		// "ignoretimescale" is set.
		elapsed += Time.deltaTime;
		float p = duration > 0f ? Math.Min(elapsed / duration, 1f) : 1f;
		Apply(Ease(ease, reverse ? 1f - p : p));
		if (p < 1f)
			return;
		if (loop == LoopType.none)
		{
			stopped = true;
			Callback("oncomplete", args["oncompleteparams"]);
			Destroy(this);
			return;
		}
		elapsed = 0f;
		if (loop == LoopType.pingPong)
			reverse = !reverse;
	}

	// Reads the start values once the delay is over.
	private void Begin()
	{
		switch (kind)
		{
			case Kind.Move:
				from = local ? transform.localPosition : transform.position;
				if (args.Contains("path"))
				{
					path = ReadPath(args["path"]);
					bool moveToPath = !args.Contains("movetopath") || (bool)args["movetopath"];
					if (moveToPath && path[0] != from)
					{
						Vector3[] longer = new Vector3[path.Length + 1];
						longer[0] = from;
						Array.Copy(path, 0, longer, 1, path.Length);
						path = longer;
					}
				}
				else
				{
					// Only a Vector3 is read here, and the "x", "y" and "z" keys are ignored;
					// iTween also takes a Transform as the target, or single axes.
					to = (Vector3)args["position"];
				}
				if (args.Contains("speed"))
					duration = Length() / Convert.ToSingle(args["speed"]);
				break;
			case Kind.Rotate:
				from = local ? transform.localEulerAngles : transform.eulerAngles;
				// Only a Vector3 is read; iTween also accepts a Transform here, and single "x",
				// "y" and "z" angles.
				to = (Vector3)args["rotation"];
				break;
			case Kind.Value:
				// Only numbers and Vector3 are handled; anything else goes through
				// Convert.ToSingle and fails, while iTween's ValueTo also tweens Color, Vector2
				// and Rect.
				isVector = args["from"] is Vector3;
				isInt = args["from"] is int && args["to"] is int;
				from = isVector ? (Vector3)args["from"] : new Vector3(Convert.ToSingle(args["from"]), 0f, 0f);
				to = isVector ? (Vector3)args["to"] : new Vector3(Convert.ToSingle(args["to"]), 0f, 0f);
				break;
			case Kind.Shake:
				from = transform.localPosition;
				to = (Vector3)args["amount"];
				break;
		}
	}

	private void Apply(float e)
	{
		switch (kind)
		{
			case Kind.Move:
				Vector3 now = PointAt(e);
				SetPosition(now);
				if (args.Contains("orienttopath") && (bool)args["orienttopath"])
				{
					Vector3 dir = PointAt(Math.Min(e + 0.05f, 1f)) - now;
					if (dir.sqrMagnitude > 0f)
					{
						Vector3 angles = new Vector3(-Mathf.Atan2(dir.y, Mathf.Sqrt(dir.x * dir.x + dir.z * dir.z)) * Mathf.Rad2Deg, Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg, 0f);
						if (local)
							transform.localEulerAngles = angles;
						else
							transform.eulerAngles = angles;
					}
				}
				Callback("onupdate", null);
				break;
			case Kind.Rotate:
				Vector3 a = new Vector3(Mathf.LerpAngle(from.x, to.x, e), Mathf.LerpAngle(from.y, to.y, e), Mathf.LerpAngle(from.z, to.z, e));
				if (local)
					transform.localEulerAngles = a;
				else
					transform.eulerAngles = a;
				Callback("onupdate", null);
				break;
			case Kind.Value:
				Vector3 v = from + (to - from) * e;
				object value = isVector ? v : isInt ? (object)(int)Math.Round(v.x) : v.x;
				Callback("onupdate", value);
				break;
			case Kind.Shake:
				// Random offsets within the amount, fading to none (the start) at the end.
				transform.localPosition = from + new Vector3(UnityEngine.Random.Range(-to.x, to.x), UnityEngine.Random.Range(-to.y, to.y), UnityEngine.Random.Range(-to.z, to.z)) * (1f - e);
				break;
		}
	}

	private void SetPosition(Vector3 p)
	{
		if (local)
			transform.localPosition = p;
		else
			transform.position = p;
	}

	private static Vector3[] ReadPath(object value)
	{
		Transform[] ts = value as Transform[];
		if (ts == null)
			return (Vector3[])((Vector3[])value).Clone();
		Vector3[] points = new Vector3[ts.Length];
		for (int i = 0; i < ts.Length; i++)
			points[i] = ts[i].position;
		return points;
	}

	// A point on the straight move or on the Catmull-Rom curve through the path nodes.
	private Vector3 PointAt(float u)
	{
		if (path == null)
			return from + (to - from) * u;
		int n = path.Length;
		if (n == 1)
			return path[0];
		float s = u * (n - 1);
		int i = Math.Min((int)s, n - 2);
		float t = s - i;
		Vector3 p0 = i > 0 ? path[i - 1] : path[0] * 2f - path[1];
		Vector3 p1 = path[i];
		Vector3 p2 = path[i + 1];
		Vector3 p3 = i + 2 < n ? path[i + 2] : path[n - 1] * 2f - path[n - 2];
		return (p1 * 2f + (p2 - p0) * t + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * (t * t) + (p1 * 3f - p0 - p2 * 3f + p3) * (t * t * t)) * 0.5f;
	}

	private float Length()
	{
		if (path == null)
			return (to - from).magnitude;
		float length = 0f;
		int steps = path.Length * 10;
		for (int i = 1; i <= steps; i++)
			length += (PointAt((float)i / steps) - PointAt((float)(i - 1) / steps)).magnitude;
		return length;
	}

	private static float Ease(EaseType type, float t)
	{
		if (type == EaseType.linear)
			return t;
		int family = (int)type / 3;
		switch ((int)type % 3)
		{
			case 0: return EaseIn(family, t);
			case 1: return 1f - EaseIn(family, 1f - t);
			default: return t < 0.5f ? EaseIn(family, 2f * t) / 2f : 1f - EaseIn(family, 2f - 2f * t) / 2f;
		}
	}

	private static float EaseIn(int family, float t)
	{
		switch (family)
		{
			case 0: return t * t;
			case 1: return t * t * t;
			case 2: return t * t * t * t;
			case 3: return t * t * t * t * t;
			case 4: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
			case 5: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
			default: return 1f - Mathf.Sqrt(1f - t * t);
		}
	}

	// Method names go to their target (the tweened object unless "<key>target" is set).
	private void Callback(string key, object value)
	{
		string method = args[key] as string;
		if (method == null)
			return;
		GameObject target = args[key + "target"] as GameObject;
		if (target == null)
			target = gameObject;
		target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
	}
}
