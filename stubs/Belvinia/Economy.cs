// Stands in for the Belvinia server: resources, the clock, messages, periodic rewards, inventories
// and purchases.
using System;
using System.Collections.Generic;
using System.Linq;
using Belvinia.Entities;
using Record = System.Collections.Generic.Dictionary<string, object>;

namespace Belvinia.Services
{
	// The game's resources (items, currencies, packages, configurations, files), found by their
	// type (TypeInFilter) and label.
	public class ResourcesService
	{
		static ResourcesService instance;

		public static ResourcesService Instance => instance ??= new ResourcesService();

		public void Get<T>(Criteria criteria, Action<T[]> callback, Action<Exception> error) where T : Resource, new()
		{
			Backend.Answer(() => Backend.Select(Labelled<T>(null), criteria).Select(Backend.As<T>).ToArray(), callback, error);
		}

		public void GetByLabel<T>(string label, Action<T[]> callback, Action<Exception> error) where T : Resource, new()
		{
			Backend.Answer(() => Labelled<T>(label).Select(Backend.As<T>).ToArray(), callback, error);
		}

		// Refused (404) when no resource has the label.
		public void GetSingleByLabel<T>(string label, Action<T> callback, Action<Exception> error) where T : Resource, new()
		{
			Backend.Answer(() =>
			{
				Record resource = Labelled<T>(label).FirstOrDefault();
				if (resource == null)
				{
					throw new UndefinedObjectException("Resource not found", label);
				}
				return Backend.As<T>(resource);
			}, callback, error);
		}

		static IEnumerable<Record> Labelled<T>(string label) where T : Resource, new()
		{
			Backend.Account();
			return Backend.OfType<T>().Where(r => label == null || Equals(r["label"], label));
		}
	}

	// Its clock.
	public class UtilsService
	{
		static UtilsService instance;

		public static UtilsService Instance => instance ??= new UtilsService();

		public void GetTime(Action<DateTime> callback, Action<Exception> error)
		{
			Backend.Answer(() => Backend.Now, callback, error);
		}
	}

	// The messages addressed to the current profile.
	public class MessagesService
	{
		static MessagesService instance;

		public static MessagesService Instance => instance ??= new MessagesService();

		// The flag is not read.
		public void GetMyMessages(Action<Message[]> callback, Action<Exception> error, bool flag)
		{
			Backend.Answer(() =>
			{
				string me = Backend.Me();
				return Backend.messages.Where(m => Equals(m["profile_id"], me)).Select(Backend.As<Message>).ToArray();
			}, callback, error);
		}

		// Refused (404) for a message that is not the current profile's. Deleting claims it: a
		// reward message's attachments (league reward) or items (leaderboard reward) go to the
		// recipient's inventory first.
		public void Delete(string messageId, Action callback, Action<Exception> error)
		{
			Backend.Answer(() =>
			{
				Record message = Backend.Find(Backend.messages, messageId, "Message");
				if (!Equals(message["profile_id"], Backend.Me()))
				{
					throw new UndefinedObjectException("Message not found", messageId);
				}
				Record properties = message.GetValueOrDefault("properties") as Record;
				Record reward = (properties?.GetValueOrDefault("attachments") ?? properties?.GetValueOrDefault("items")) as Record;
				if (reward != null)
				{
					Backend.Give((string)message["profile_id"], Inventory.ItemsCollection.FromDict(reward));
				}
				Backend.messages.Remove(message);
			}, callback, error);
		}
	}

	// Daily and hourly rewards. Each is configured by a PeriodicRewardConfiguration resource
	// (labels "ConfigurableDailyRewardSettings" and "ConfigurableHourlyRewardSettings") whose
	// exact rewards, in day order, are granted one a claim; a claim opens a period after the last
	// one, and a missed period starts the sequence again.
	public class PeriodicRewardService
	{
		const string Daily = "ConfigurableDailyRewardSettings";
		const string Hourly = "ConfigurableHourlyRewardSettings";

		static PeriodicRewardService instance;

		public static PeriodicRewardService Instance => instance ??= new PeriodicRewardService();

		// The daily rewards claimed in the running sequence.
		public void GetDailyRewardProgress(Action<int> callback, Action<Exception> error)
		{
			Backend.Answer(() => Progress(Daily, TimeSpan.FromDays(1)), callback, error);
		}

		public void GetDailyRewardResetTime(Action<PeriodicRewardResetInfo> callback, Action<Exception> error)
		{
			Backend.Answer(() => ResetInfo(Daily), callback, error);
		}

		public void GetHourlyRewardResetTime(Action<PeriodicRewardResetInfo> callback, Action<Exception> error)
		{
			Backend.Answer(() => ResetInfo(Hourly), callback, error);
		}

		public void GetDailyReward(Action<PeriodicReward> callback, Action<Exception> error)
		{
			Backend.Answer(() => Claim(Daily, TimeSpan.FromDays(1)), callback, error);
		}

		public void GetHourlyReward(Action<PeriodicReward> callback, Action<Exception> error)
		{
			Backend.Answer(() => Claim(Hourly, TimeSpan.FromHours(1)), callback, error);
		}

		static int Progress(string label, TimeSpan period)
		{
			string key = Backend.Me() + "/" + label;
			return Backend.resets.ContainsKey(key) && Backend.Now < Backend.resets[key] + period ? Backend.progress[key] : 0;
		}

		static PeriodicRewardResetInfo ResetInfo(string label)
		{
			string key = Backend.Me() + "/" + label;
			DateTime now = Backend.Now;
			return new PeriodicRewardResetInfo { reset_time = Backend.resets.ContainsKey(key) && Backend.resets[key] > now ? Backend.resets[key] : now, current_time = now };
		}

		// Refused (400) before the reset time.
		static PeriodicReward Claim(string label, TimeSpan period)
		{
			string me = Backend.Me();
			string key = me + "/" + label;
			Record resource = Backend.OfType<PeriodicRewardConfiguration>().FirstOrDefault(r => Equals(r["label"], label));
			ExactRewardsConfiguration exact = resource == null ? null : Backend.As<PeriodicRewardConfiguration>(resource).content.exact_rewards;
			if (exact == null || exact.rewards == null || exact.rewards.Count == 0)
			{
				throw new UndefinedObjectException("Resource not found", label);
			}
			if (Backend.resets.ContainsKey(key) && Backend.Now < Backend.resets[key])
			{
				throw new InvalidArgumentException("Reward refused", "The next reward opens at " + Backend.resets[key]);
			}
			int day = Progress(label, period) % exact.rewards.Count;
			Inventory.ItemsCollection items = exact.rewards.OrderBy(r => r.day).ElementAt(day).items ?? new Inventory.ItemsCollection();
			Backend.Give(me, items);
			Backend.progress[key] = day + 1;
			Backend.resets[key] = Backend.Now + period;
			return new PeriodicReward { Data = Backend.Wire(new Record { { "day", day + 1 }, { "items", items } }) };
		}
	}

	// The current profile's inventory (item label to amount).
	public class InventoryService
	{
		static InventoryService instance;

		public static InventoryService Instance => instance ??= new InventoryService();

		public void GetMyInventory(Action<Inventory.ItemsCollection> callback, Action<Exception> error)
		{
			Backend.Answer(() => Inventory.ItemsCollection.FromDict(Backend.Wire(Backend.Inventory(Backend.Me()))), callback, error);
		}

		public void AddItemsToMyInventory(Inventory.ItemsCollection items, Action<bool> callback, Action<Exception> error)
		{
			Backend.Answer(() =>
			{
				Backend.Give(Backend.Me(), items);
				return true;
			}, callback, error);
		}

		// Refused (412), removing nothing, when more than is held would be removed.
		public void RemoveItemsFromMyInventory(Inventory.ItemsCollection items, Action<bool> callback, Action<Exception> error)
		{
			Backend.Answer(() =>
			{
				Backend.Take(Backend.Me(), items);
				return true;
			}, callback, error);
		}

		public void AddItemToMyInventory(string itemLabel, uint amount, Action<bool> callback, Action<Exception> error)
		{
			AddItemsToMyInventory(new Inventory.ItemsCollection { { itemLabel, amount } }, callback, error);
		}

		public void RemoveItemFromMyInventory(string itemLabel, uint amount, Action<bool> callback, Action<Exception> error)
		{
			RemoveItemsFromMyInventory(new Inventory.ItemsCollection { { itemLabel, amount } }, callback, error);
		}
	}

	// Purchases paid with the game's currencies from the current profile's inventory.
	public class TransactionService
	{
		static TransactionService instance;

		public static TransactionService Instance => instance ??= new TransactionService();

		// Takes the price's currencies for each of quantity and adds the purchasable; refused
		// (412), taking nothing, when the currencies are short.
		public void BuyItem(string purchasableLabel, Price price, Action<BuyTransaction> callback, Action<Exception> error, int quantity = 1, string promotionPackageLabel = null)
		{
			Backend.Answer(() =>
			{
				string me = Backend.Me();
				Backend.Take(me, price.ToDictionary(p => p.Key, p => p.Value * (uint)quantity));
				Backend.Give(me, new Dictionary<string, uint> { { purchasableLabel, (uint)quantity } });
				Record details = new Record { { "status", "done" }, { "purchasable_label", purchasableLabel }, { "quantity", quantity }, { "requested_price", price }, { "promotion_package_label", promotionPackageLabel } };
				return new BuyTransaction { Data = Backend.Wire(new Record { { "properties", details } }) };
			}, callback, error);
		}
	}
}
