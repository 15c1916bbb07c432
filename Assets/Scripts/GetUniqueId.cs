/*
 * Returns the unique identifier that Unity's SystemInfo reports for the device.
 */
using UnityEngine;

public static class GetUniqueId
{
	public static string GetDeviceUniqueId()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}
}
