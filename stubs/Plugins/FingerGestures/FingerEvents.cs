// Stand-in for FingerGestures' finger events: which finger and where on the screen.
using UnityEngine;

public enum FingerMotionPhase { None, Started, Updated, Ended }

public class FingerEvent
{
	public FingerGestures.Finger Finger;
	public Vector2 Position;
}

public class FingerDownEvent : FingerEvent { }

public class FingerUpEvent : FingerEvent { }

public class FingerMotionEvent : FingerEvent
{
	public FingerMotionPhase Phase;
}
