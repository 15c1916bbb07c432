using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Loads the game's configs and signs the player in on start; keeps the player's data, inventory
/// and the server's time.
/// </summary>
public class UserDataManager : Singleton<UserDataManager>
{
	public UserData userData;
	public GameConfig config;
	public BowlingInventoryData inventory = new BowlingInventoryData();

	private TimeSpan serverTimeOffset;

	private void Awake()
	{
		config = new GameConfig();
		config.itemsData = LoadConfig<ItemsDataConfig>("items");
		config.iaps = LoadConfig<IAPConfig>("iaps");
		config.constants = LoadConfig<ConstantsConfig>("constants");
		config.hintsConfig = LoadConfig<HintsConfig>("hints");
		config.ladderConfig = LoadConfig<LadderConfig>("ladders");
		BelviniaWithFacebookManager.Instance.Login(() =>
		{
			BelviniaWithFacebookManager.Instance.GetProfile(data =>
			{
				userData = data;
				Singleton<DataProviders>.Instance.belvinia.GetInventory(items => inventory.items = new Dictionary<string, uint>(items), Debug.LogError);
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

	private static T LoadConfig<T>(string name) where T : new()
	{
		T loaded = new T();
		BelviniaSerializer.FromDictionary(loaded, (Dictionary<string, object>)Belvinia.JSONConverter.ToObject(Resources.Load<TextAsset>("Configs/" + name).text));
		return loaded;
	}

	public void IncreaseSCPurchased(int amount)
	{
		userData.SCPurchased += amount;
	}

	public void IncreaseHCPurchased(int amount)
	{
		userData.HCPurchased += amount;
	}

	public void IncreaseMinigamesPurchased(int amount)
	{
		userData.minigamesPurchased += amount;
	}

	/// <summary>
	/// The average of the player's Bowling Master scores, 0 before the first.
	/// </summary>
	public int GetBowlingMasterAverage()
	{
		return userData.BMScores.Count == 0 ? 0 : (int)userData.BMScores.Average();
	}

	/// <summary>
	/// Counts a fresh start in Bowling Master and saves it: only the first one is free.
	/// </summary>
	public void IncreaseFreeFreshStartCounter()
	{
		userData.BMFreeStartCounter++;
		SaveData(true);
	}
}
