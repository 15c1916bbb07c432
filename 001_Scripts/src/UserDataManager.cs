using System;
using UnityEngine;

/// <summary>
/// Signs the player in on start, keeps the player's data and the server's time.
/// </summary>
public class UserDataManager : Singleton<UserDataManager>
{
	public UserData userData;

	private TimeSpan serverTimeOffset;

	private void Awake()
	{
		BelviniaWithFacebookManager.Instance.Login(() =>
		{
			BelviniaWithFacebookManager.Instance.GetProfile(data =>
			{
				userData = data;
				BelviniaWithFacebookManager.Instance.GetTime(time => serverTimeOffset = time - DateTime.Now, Debug.LogError);
			}, Debug.LogError);
		}, Debug.LogError);
	}

	/// <summary>
	/// The server's time.
	/// </summary>
	public DateTime GetCurrentTime()
	{
		return DateTime.Now + serverTimeOffset;
	}

	/// <summary>
	/// Saves userData to the player's profile; callback runs once it is saved. Every caller
	/// passes true for saveNow.
	/// </summary>
	public void SaveData(bool saveNow, Action callback = null)
	{
		BelviniaWithFacebookManager.Instance.SaveProfile(userData, 0, () =>
		{
			if (callback != null)
			{
				callback();
			}
		}, Debug.LogError);
	}
}
