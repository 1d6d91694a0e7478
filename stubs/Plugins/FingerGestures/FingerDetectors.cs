// Stand-in for FingerGestures' detectors: each reads the engine's mouse input every Update and
// sends OnFingerDown / OnFingerMove / OnFingerUp with its event to its own GameObject.
using UnityEngine;

public abstract class FingerEventDetector<T> : MonoBehaviour where T : FingerEvent, new()
{
	private static FingerGestures.Finger mouseFinger = new FingerGestures.Finger();

	protected T NewEvent()
	{
		Vector3 p = Input.mousePosition;
		T e = new T();
		e.Finger = mouseFinger;
		e.Position = new Vector2(p.x, p.y);
		return e;
	}

	protected void Send(string message, T e)
	{
		gameObject.SendMessage(message, e, SendMessageOptions.DontRequireReceiver);
	}
}

public class FingerDownDetector : FingerEventDetector<FingerDownEvent>
{
	void Update()
	{
		if (Input.GetMouseButtonDown(0))
			Send("OnFingerDown", NewEvent());
	}
}

public class FingerUpDetector : FingerEventDetector<FingerUpEvent>
{
	void Update()
	{
		if (Input.GetMouseButtonUp(0))
			Send("OnFingerUp", NewEvent());
	}
}

// Started on the first move after the press, Updated on each later move, Ended on release.
public class FingerMotionDetector : FingerEventDetector<FingerMotionEvent>
{
	private bool moving;
	private Vector2 last;

	void Update()
	{
		FingerMotionEvent e = NewEvent();
		if (Input.GetMouseButtonDown(0))
		{
			moving = false;
			last = e.Position;
		}
		else if (Input.GetMouseButton(0))
		{
			if (e.Position.x == last.x && e.Position.y == last.y)
				return;
			e.Phase = moving ? FingerMotionPhase.Updated : FingerMotionPhase.Started;
			moving = true;
			last = e.Position;
			Send("OnFingerMove", e);
		}
		else if (Input.GetMouseButtonUp(0) && moving)
		{
			moving = false;
			e.Phase = FingerMotionPhase.Ended;
			Send("OnFingerMove", e);
		}
	}
}
