using UnityEngine;

/// <summary>
/// What the platform tells about the device.
/// </summary>
public class PlatformPlugin
{
	public static PlatformPlugin m_Plugins = new PlatformPlugin();

	public string GetDeviceUniqueIdentifier()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}
}
