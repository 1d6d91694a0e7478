// Stand-in for FingerGestures (input plug-in): only the Finger type the events carry; the mouse
// (or first touch) is finger 0.
public class FingerGestures
{
	public class Finger
	{
		public int Index;
	}
}
