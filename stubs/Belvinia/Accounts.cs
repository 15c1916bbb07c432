// Stands in for the Belvinia server: accounts, sessions, sign-in provider links, profiles and
// friends relations.
using System;
using System.Collections.Generic;
using System.Linq;
using Belvinia.Entities;
using Belvinia.Services;
using Record = System.Collections.Generic.Dictionary<string, object>;

namespace Belvinia.Services
{
	// Logs accounts in by e-mail and password or through a linked sign-in provider.
	public class SessionsService
	{
		static SessionsService instance;

		public static SessionsService Instance => instance ??= new SessionsService();

		// Null when nobody is logged in.
		public Session CurrentSession => Backend.session;

		// Refused (403) for an unknown e-mail address or a wrong password.
		public void Login(LoginData loginData, Action<Session> callback, Action<Exception> error)
		{
			Backend.Answer(() =>
			{
				Record account = Backend.accounts.FirstOrDefault(a => loginData.email_address != null && Equals(a["email_address"], loginData.email_address) && Equals(a["password"], loginData.password));
				if (account == null)
				{
					throw new IllegalAccessException("Login refused", "Wrong e-mail address or password");
				}
				return Backend.Open(account);
			}, callback, error);
		}

		// Reaches only an account linked to the provider's user (403 when none), unless
		// auto_create_account creates one linked to it.
		public void Login(OAuthLoginData loginData, Action<Session> callback, Action<Exception> error)
		{
			Backend.Answer(() =>
			{
				Record account = OAuthService.Linked(loginData.provider_name, loginData.user_id);
				if (account == null && !loginData.auto_create_account)
				{
					throw new IllegalAccessException("Login refused", "No account is linked to this " + loginData.provider_name + " user");
				}
				if (account == null)
				{
					account = Backend.Find(Backend.accounts, Backend.AddAccount(null, null), "Account");
					((Record)account["oauth"])[loginData.provider_name] = loginData.user_id;
				}
				Session session = Backend.Open(account);
				session.AccessToken = loginData.access_token;
				return session;
			}, callback, error);
		}

		public void Logout(Action callback)
		{
			Backend.session = null;
			Backend.currentProfile = null;
			Backend.relationId = null;
			callback?.Invoke();
		}
	}

	// Creates accounts, one per e-mail address.
	public class AccountsService
	{
		static AccountsService instance;

		public static AccountsService Instance => instance ??= new AccountsService();

		// Refused (400) without an e-mail address and password, or when the e-mail address has an
		// account already. The flag is not read.
		public void Create(Account account, Action<Account> callback, Action<Exception> error, bool flag)
		{
			Backend.Answer(() =>
			{
				if (string.IsNullOrEmpty(account.email_address) || string.IsNullOrEmpty(account.password))
				{
					throw new InvalidArgumentException("Account refused", "An e-mail address and a password are needed");
				}
				if (Backend.accounts.Any(a => Equals(a["email_address"], account.email_address)))
				{
					throw new InvalidArgumentException("Account refused", "The e-mail address has an account already");
				}
				string id = Backend.AddAccount(account.email_address, account.password);
				Backend.Find(Backend.accounts, id, "Account")["fullname"] = account.fullname;
				return new Account { email_address = account.email_address, fullname = account.fullname, Data = { { "id", id } } };
			}, callback, error);
		}
	}

	// Links the session's account to a sign-in provider's user.
	public class OAuthService
	{
		static OAuthService instance;

		public static OAuthService Instance => instance ??= new OAuthService();

		// Refused (405) when the user is linked to another account, or the account to another user
		// of the provider.
		public void EnableAuthorization(string providerName, string userId, string accessToken, Action<OAuthAccount> callback, Action<Exception> error)
		{
			Backend.Answer(() =>
			{
				Record account = Backend.Account();
				Record links = (Record)account["oauth"];
				Record linked = Linked(providerName, userId);
				if ((linked != null && linked != account) || (links.ContainsKey(providerName) && !Equals(links[providerName], userId)))
				{
					throw new InvalidOperationException("Link refused", "The " + providerName + " user or the account is linked elsewhere");
				}
				links[providerName] = userId;
				return new OAuthAccount { Data = { { "provider_name", providerName }, { "user_id", userId }, { "account_id", account["id"] } } };
			}, callback, error);
		}

		internal static Record Linked(string providerName, string userId)
		{
			return Backend.accounts.FirstOrDefault(a => userId != null && Equals(((Record)a["oauth"]).GetValueOrDefault(providerName), userId));
		}
	}

	// The accounts' profiles, created from profile templates.
	public class ProfilesService
	{
		static ProfilesService instance;

		public static ProfilesService Instance => instance ??= new ProfilesService();

		// The profile the client plays, which the "my" requests are about.
		public Profile CurrentProfile
		{
			get
			{
				return Backend.currentProfile;
			}
			set
			{
				Backend.currentProfile = value;
			}
		}

		// The session's account's profiles.
		public void Get<TProfile>(Action<TProfile[]> callback, Action<Exception> error) where TProfile : AbstractProfile, new()
		{
			Backend.Answer(() =>
			{
				object accountId = Backend.Account()["id"];
				return Backend.profiles.Where(p => Equals(p["account_id"], accountId)).Select(Backend.As<TProfile>).ToArray();
			}, callback, error);
		}

		public void Get<TProfile>(Criteria criteria, Action<TProfile[]> callback, Action<Exception> error) where TProfile : AbstractProfile, new()
		{
			Backend.Answer(() =>
			{
				Backend.Account();
				return Backend.Select(Backend.profiles, criteria).Select(Backend.As<TProfile>).ToArray();
			}, callback, error);
		}

		// A profile of the session's account with the given name, whose properties are its
		// template's (none for an unknown template) overlaid with the given ones.
		public void Create<TProfile>(AbstractProfile profile, Action<TProfile> callback, Action<Exception> error) where TProfile : AbstractProfile, new()
		{
			Backend.Answer(() =>
			{
				object accountId = Backend.Account()["id"];
				Record sent = Backend.Wire(profile);
				string template = sent.GetValueOrDefault("profile_template") as string;
				Record properties = template != null && Backend.templates.ContainsKey(template) ? Backend.Wire(Backend.templates[template]) : new Record();
				foreach (KeyValuePair<string, object> property in (sent.GetValueOrDefault("properties") as Record) ?? new Record())
				{
					properties[property.Key] = property.Value;
				}
				string id = Backend.AddProfile((string)accountId, sent.GetValueOrDefault("name") as string, properties);
				return Backend.As<TProfile>(Backend.Find(Backend.profiles, id, "Profile"));
			}, callback, error);
		}

		// Refused (403) for a profile of another account.
		public void Update(string profileId, Profile profile, Action<Exception> error, Action callback)
		{
			Backend.Answer(() =>
			{
				Record record = Backend.Find(Backend.profiles, profileId, "Profile");
				if (!Equals(record["account_id"], Backend.Account()["id"]))
				{
					throw new IllegalAccessException("Update refused", "The profile belongs to another account");
				}
				foreach (KeyValuePair<string, object> field in Backend.Wire(profile))
				{
					if (field.Key != "id" && field.Key != "account_id")
					{
						record[field.Key] = field.Value;
					}
				}
			}, callback, error);
		}
	}
}

namespace Belvinia.Managers
{
	// The relation that holds a profile's friends.
	public class FriendsManager
	{
		static FriendsManager instance;

		public static FriendsManager Instance => instance ??= new FriendsManager();

		// Empty until Synchronize has made the relation.
		public string CurrentRelationID => Backend.relationId;

		// Makes the current profile's friends relation hold these profiles (unknown ids are left
		// out).
		public void Synchronize(List<string> profileIds, Action callback, Action<Exception> error)
		{
			Backend.Answer(() =>
			{
				string id = "friends-" + Backend.Me();
				Backend.relations[id] = profileIds.Where(p => Backend.profiles.Any(r => Equals(r["id"], p))).ToList();
				Backend.relationId = id;
			}, callback, error);
		}
	}
}
