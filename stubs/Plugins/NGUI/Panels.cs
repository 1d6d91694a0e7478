// Stand-in for NGUI's panels and layout (UIPanel, UIGrid, UIScrollView, SpringPanel, UICenterOnChild):
// clipping is kept as state; the grid lays out its children and the spring moves a panel over time.
using UnityEngine;

public class UIPanel : UIRect
{
	float mAlpha = 1f;

	// Clip area in the panel's space: x, y = centre, z, w = width, height.
	public Vector4 clipRange;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}
}

public class UIGrid : UIWidgetContainer
{
	public float cellWidth = 200f;

	// Puts the active children, in child order, on one row from the origin rightward.
	public void Reposition()
	{
		int x = 0;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf) continue;
			t.localPosition = new Vector3(cellWidth * x++, 0f, t.localPosition.z);
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	// Pulls the content back inside the clip area in NGUI. Widget bounds are not measured here, so the
	// content counts as inside and nothing moves.
	public bool RestrictWithinBounds(bool instant)
	{
		return false;
	}
}

// Moves its object's localPosition to target, exponentially at strength per second of real time,
// then stops and calls onFinished. A panel's clip is shifted back by the same amount, so the visible
// area stays in place while the content moves.
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target;
	public float strength = 10f;
	public OnFinished onFinished;

	void Update()
	{
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, 1f - (float)System.Math.Exp(-strength * Time.unscaledDeltaTime));
		bool done = (target - after).sqrMagnitude < 0.0001f;
		if (done) after = target;
		transform.localPosition = after;

		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			panel.clipRange.x -= after.x - before.x;
			panel.clipRange.y -= after.y - before.y;
		}

		if (done)
		{
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}

	// Starts (or restarts) the spring on go toward pos; the caller may set onFinished on the result.
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}

// Keeps one child of its object (a grid inside a scroll view) in the middle of the view.
public class UICenterOnChild : MonoBehaviour
{
	public float springStrength = 8f;
	public SpringPanel.OnFinished onFinished;
	// Public here: the game reads it and sets it when it centres a child itself.
	public GameObject mCenteredObject;

	// What NGUI does when a drag ends: picks the active child nearest the middle of the clip area
	// and springs the scroll view so that child sits there, calling onFinished when it arrives.
	public void Recenter()
	{
		UIScrollView view = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (view == null || view.panel == null) return;
		Transform pt = view.transform;
		Vector3 middle = new Vector3(view.panel.clipRange.x, view.panel.clipRange.y, 0f);

		Transform closest = null;
		Vector3 offset = Vector3.zero;
		float best = float.MaxValue;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf) continue;
			Vector3 d = pt.InverseTransformPoint(t.position) - middle;
			d.z = 0f;
			if (d.sqrMagnitude < best)
			{
				best = d.sqrMagnitude;
				closest = t;
				offset = d;
			}
		}
		if (closest == null) return;

		mCenteredObject = closest.gameObject;
		SpringPanel.Begin(view.gameObject, pt.localPosition - offset, springStrength).onFinished = onFinished;
	}
}
