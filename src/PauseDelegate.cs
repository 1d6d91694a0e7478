/// <summary>
/// Pause and resume events of a level; the camera and the game timer listen.
/// </summary>
public class PauseDelegate
{
	public delegate void PauseEventHandler();
	public delegate void RecoverEventHandler();

	public event PauseEventHandler Pause;
	public event RecoverEventHandler Recover;

	static PauseDelegate mInstance;

	public static PauseDelegate GetInstance()
	{
		if (mInstance == null)
		{
			mInstance = new PauseDelegate();
		}
		return mInstance;
	}

	/// <summary>
	/// Drops the listeners of the last level; called when a level starts.
	/// </summary>
	public void InitDelegate()
	{
		Pause = null;
		Recover = null;
	}

	public void BluePress()
	{
		if (Pause != null)
		{
			Pause();
		}
	}

	public void BlueRelease()
	{
		if (Recover != null)
		{
			Recover();
		}
	}
}
