using System;
using System.Collections.Generic;
using Belvinia.Entities;
using static Belvinia.Entities.Inventory;

/// <summary>
/// The player's inventory: item id to amount held.
/// </summary>
public class BowlingInventoryData
{
	public const string SOFT_CURRENCY = "soft";
	public const string HARD_CURRENCY = "hard";
	public const string MINIGAME_CURRENCY = "minigame";
	public const string POWER_UP = "powerUp";

	public Dictionary<string, uint> items = new Dictionary<string, uint>();

	public uint hardCurrency
	{
		get
		{
			uint amount;
			items.TryGetValue(HARD_CURRENCY, out amount);
			return amount;
		}
	}

	/// <summary>
	/// Whether every currency of the price is held in at least its amount.
	/// </summary>
	public bool CanBuyItem(Price price)
	{
		foreach (KeyValuePair<string, uint> cost in price)
		{
			uint held;
			items.TryGetValue(cost.Key, out held);
			if (held < cost.Value)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Adds the items on the backend, then to items, then calls back. source names the scene that
	/// asks; the backend does not take it.
	/// </summary>
	public void AddItem(ItemsCollection added, string source, Action callback, Action<Exception> error)
	{
		Singleton<DataProviders>.Instance.belvinia.AddItem(added, () =>
		{
			foreach (KeyValuePair<string, uint> item in added)
			{
				uint held;
				items.TryGetValue(item.Key, out held);
				items[item.Key] = held + item.Value;
			}
			callback();
		}, error);
	}

	/// <summary>
	/// Removes the amount on the backend, which refuses more than is held, then from items, then
	/// calls back.
	/// </summary>
	public void RemoveItem(string itemId, uint amount, string source, Action callback, Action<Exception> error)
	{
		Singleton<DataProviders>.Instance.belvinia.RemoveItem(itemId, amount, () =>
		{
			uint held;
			items.TryGetValue(itemId, out held);
			items[itemId] = held - amount;
			callback();
		}, error);
	}
}
