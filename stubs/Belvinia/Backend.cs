// Stands in for the Belvinia server: the one in-memory store that every service reads and changes,
// and the administrator's API with which tests and the example put records into it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Belvinia.Entities;
using Record = System.Collections.Generic.Dictionary<string, object>;

namespace Belvinia.Services
{
	public static class Backend
	{
		// Records are kept as the server's JSON objects (Record).
		internal static List<Record> accounts, profiles, leaderboards, scores, leagueScores, resources, messages;
		internal static Dictionary<string, Record> templates;
		internal static Dictionary<string, string> files;
		internal static Dictionary<string, Inventory.ItemsCollection> inventories;
		internal static Dictionary<string, List<string>> relations;
		// "<profile id>/<reward label>": when the next claim opens, and the claims of the running sequence.
		internal static Dictionary<string, DateTime> resets;
		internal static Dictionary<string, int> progress;
		// The client's side: its session, current profile and friends relation.
		internal static Session session;
		internal static Profile currentProfile;
		internal static string relationId;
		static int lastId;

		// The server's clock; null follows the machine's clock.
		public static DateTime? Time;

		static Backend()
		{
			JSONConverter.Init();
			Reset();
		}

		public static void Reset()
		{
			accounts = new(); profiles = new(); leaderboards = new(); scores = new(); leagueScores = new(); resources = new(); messages = new();
			templates = new(); files = new(); inventories = new(); relations = new(); resets = new(); progress = new();
			session = null; currentProfile = null; relationId = null; lastId = 0; Time = null;
		}

		// Returns the new account's id.
		public static string AddAccount(string email, string password)
		{
			return Add(accounts, "account", new Record { { "email_address", email }, { "password", password }, { "fullname", email }, { "oauth", new Record() } });
		}

		// Returns the new profile's id.
		public static string AddProfile(string accountId, string name, Record properties)
		{
			return Add(profiles, "profile", Wire(new Record { { "account_id", accountId }, { "name", name }, { "properties", properties ?? new Record() } }));
		}

		// The default properties of the profiles created from this template.
		public static void AddProfileTemplate(string name, Record properties)
		{
			templates[name] = Wire(properties);
		}

		// Resources are found by their TypeInFilter and label (e.g. "LeaguesConfiguration",
		// "ConfigurableDailyRewardSettings", "ConfigurableHourlyRewardSettings").
		public static void AddResource(Resource resource)
		{
			Record record = Wire(resource);
			record["resource_type"] = resource.TypeInFilter;
			Add(resources, "resource", record);
		}

		// A file resource with this label, whose content is downloaded from its url.
		public static void AddFile(string label, string content)
		{
			files["files/" + label] = content;
			AddResource(new FileHandler { label = label });
			resources[resources.Count - 1]["url"] = "files/" + label;
		}

		public static void SendMessage(string profileId, Message message)
		{
			Record record = Wire(message);
			record["profile_id"] = profileId;
			Add(messages, "message", record);
		}

		internal static DateTime Now => Time ?? DateTime.Now;

		// What crosses the wire: a copy through JSON.
		internal static Record Wire(object value)
		{
			return (Record)JSONConverter.ToObject(JSONConverter.ToJSON(value));
		}

		internal static T As<T>(Record record) where T : DictionaryBasedEntity, new()
		{
			return new T { Data = Wire(record) };
		}

		internal static string Add(List<Record> table, string kind, Record record)
		{
			if (!(record.GetValueOrDefault("id") is string))
			{
				record["id"] = kind + "-" + ++lastId;
			}
			table.Add(record);
			return (string)record["id"];
		}

		internal static Record Find(List<Record> table, string id, string what)
		{
			Record record = table.FirstOrDefault(r => Equals(r["id"], id));
			if (record == null)
			{
				throw new UndefinedObjectException(what + " not found", id);
			}
			return record;
		}

		// A filter's key names a field of the record or of its properties; a list value matches any
		// of its values.
		internal static IEnumerable<Record> Select(IEnumerable<Record> table, Criteria criteria)
		{
			return table.Where(r => criteria.Filters.All(f =>
			{
				object value = r.GetValueOrDefault(f.Key) ?? (r.GetValueOrDefault("properties") as Record)?.GetValueOrDefault(f.Key);
				IEnumerable wanted = f.Value.Value is IEnumerable && !(f.Value.Value is string) ? (IEnumerable)f.Value.Value : new[] { f.Value.Value };
				return value != null && wanted.Cast<object>().Any(w => Str(w) == Str(value));
			}));
		}

		internal static IEnumerable<Record> OfType<T>() where T : Resource, new()
		{
			string type = new T().TypeInFilter;
			return resources.Where(r => Equals(r["resource_type"], type));
		}

		internal static string Str(object value)
		{
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		// The session's account; refused without a session.
		internal static Record Account()
		{
			if (session == null)
			{
				throw new IllegalSessionException("No session", "Log in first");
			}
			return Find(accounts, session.account_id, "Account");
		}

		// The id of the profile the client plays: its current profile, else its account's first.
		internal static string Me()
		{
			object accountId = Account()["id"];
			string current = currentProfile != null ? currentProfile.id : null;
			Record me = profiles.FirstOrDefault(p => Equals(p["account_id"], accountId) && (current == null || Equals(p["id"], current)));
			if (me == null)
			{
				throw new UndefinedObjectException("Profile not found", "The account has no profile");
			}
			return (string)me["id"];
		}

		internal static Session Open(Record account)
		{
			session = new Session { id = "session-" + ++lastId, account_id = (string)account["id"], application_id = Settings.ApplicationID };
			currentProfile = null;
			relationId = null;
			return session;
		}

		internal static Inventory.ItemsCollection Inventory(string profileId)
		{
			inventories.TryAdd(profileId, new Inventory.ItemsCollection());
			return inventories[profileId];
		}

		internal static void Give(string profileId, IDictionary<string, uint> items)
		{
			Inventory.ItemsCollection inventory = Inventory(profileId);
			foreach (KeyValuePair<string, uint> item in items)
			{
				inventory[item.Key] = inventory.GetValueOrDefault(item.Key) + item.Value;
			}
		}

		// Refused, taking nothing, when the inventory holds less than any of the items.
		internal static void Take(string profileId, IDictionary<string, uint> items)
		{
			Inventory.ItemsCollection inventory = Inventory(profileId);
			foreach (KeyValuePair<string, uint> item in items)
			{
				if (inventory.GetValueOrDefault(item.Key) < item.Value)
				{
					throw new PreconditionFailedException("Not enough items", item.Key);
				}
			}
			foreach (KeyValuePair<string, uint> item in items)
			{
				inventory[item.Key] -= item.Value;
			}
		}

		// Scores best first (lowest first when ascending), each with its rank and profile.
		internal static List<Record> Ranked(IEnumerable<Record> rows, bool ascending)
		{
			Func<Record, long> value = s => Convert.ToInt64(s["value"]);
			IEnumerable<Record> ordered = ascending ? rows.OrderBy(value) : rows.OrderByDescending(value);
			return ordered.Select((s, i) => new Record(s) { { "rank", i + 1 }, { "profile", profiles.FirstOrDefault(p => Equals(p["id"], s["profile_id"])) } }).ToList();
		}

		internal static string Download(string url)
		{
			if (url == null || !files.ContainsKey(url))
			{
				throw new UndefinedObjectException("File not found", url);
			}
			return files[url];
		}

		internal static void Answer<T>(Func<T> work, Action<T> callback, Action<Exception> error)
		{
			T result;
			try
			{
				result = work();
			}
			catch (BaseException e)
			{
				error?.Invoke(e);
				return;
			}
			callback?.Invoke(result);
		}

		internal static void Answer(Action work, Action callback, Action<Exception> error)
		{
			Answer(() =>
			{
				work();
				return true;
			}, done => callback?.Invoke(), error);
		}
	}
}
