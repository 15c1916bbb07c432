// Stands in for the Facebook SDK (Facebook.Unity) and Facebook's service: sign-in, the Graph API and
// app requests answer from the test users a test or the example sets, as Facebook's test-user
// console would. Callbacks run at once.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult
	{
		// Null unless the request failed.
		string Error { get; }

		IDictionary<string, object> ResultDictionary { get; }
	}

	public interface IAppRequestResult : IResult
	{
	}

	class Result : IAppRequestResult
	{
		public string Error { get; set; }
		public IDictionary<string, object> ResultDictionary { get; set; } = new Dictionary<string, object>();
	}

	public class AccessToken
	{
		// Null while nobody is logged in.
		public static AccessToken CurrentAccessToken { get; internal set; }

		public string UserId { get; internal set; }
		public string TokenString { get; internal set; }
	}

	public static class FB
	{
		static int lastRequest;

		public static bool IsInitialized { get; internal set; }

		public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

		public static void Init(Action onInitComplete)
		{
			IsInitialized = true;
			onInitComplete();
		}

		// The login dialog: the test user TestUsers.SignInAs signs in (and so uses the app); none
		// cancels it.
		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<IResult> callback)
		{
			Ready();
			TestUsers.User user = TestUsers.Find(TestUsers.SignInAs);
			if (user == null)
			{
				callback(new Result { ResultDictionary = { { "cancelled", true } } });
				return;
			}
			user.installed = true;
			AccessToken.CurrentAccessToken = new AccessToken { UserId = user.id, TokenString = user.token };
			callback(new Result { ResultDictionary = { { "user_id", user.id }, { "access_token", user.token } } });
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
		}

		// The Graph API: "me" or "<id>" gives the user's id, name and gender, "<id>/friends" its
		// friends who use the app, "<id>/invitable_friends" those who don't, and "<id>/picture"
		// (public, as on Facebook) its picture's url.
		public static void API(string query, FacebookDelegate<IResult> callback)
		{
			Ready();
			string[] path = query.Split('?')[0].Trim('/').Split('/');
			TestUsers.User user = TestUsers.Find(path[0] == "me" && IsLoggedIn ? AccessToken.CurrentAccessToken.UserId : path[0]);
			Result result = new Result();
			if (user != null && path.Length == 2 && path[1] == "picture")
			{
				result.ResultDictionary["data"] = new Dictionary<string, object> { { "url", "https://graph.facebook.com/" + user.id + "/picture" } };
			}
			else if (!IsLoggedIn)
			{
				result.Error = "An active access token must be used to query information about the user.";
			}
			else if (user == null)
			{
				result.Error = "Object with ID '" + path[0] + "' does not exist";
			}
			else if (path.Length == 1)
			{
				result.ResultDictionary = new Dictionary<string, object> { { "id", user.id }, { "name", user.name }, { "gender", user.gender } };
			}
			else if (path[1] == "friends" || path[1] == "invitable_friends")
			{
				result.ResultDictionary["data"] = user.friends.Select(TestUsers.Find).Where(f => f.installed == (path[1] == "friends")).Select(f => (object)new Dictionary<string, object> { { "id", f.id }, { "name", f.name } }).ToList();
			}
			else
			{
				result.Error = "Unknown path components: /" + path[1];
			}
			callback(result);
		}

		// The app-request dialog: sent to the given test users, unless TestUsers.CancelDialogs.
		public static void AppRequest(string message, IEnumerable<string> to, FacebookDelegate<IAppRequestResult> callback)
		{
			Ready();
			Result result = new Result();
			if (!IsLoggedIn || to.Any(id => TestUsers.Find(id) == null))
			{
				result.Error = IsLoggedIn ? "Invalid recipient" : "Not logged in";
			}
			else if (TestUsers.CancelDialogs)
			{
				result.ResultDictionary["cancelled"] = true;
			}
			else
			{
				result.ResultDictionary["request"] = (++lastRequest).ToString();
				result.ResultDictionary["to"] = to.ToList();
			}
			callback(result);
		}

		// Logs the app's activation, as the SDK does, once FB.Init has run.
		public static void ActivateApp()
		{
			Ready();
		}

		static void Ready()
		{
			if (!IsInitialized)
			{
				throw new InvalidOperationException("Facebook object is not yet loaded. Did you call FB.Init()?");
			}
		}
	}

	// Facebook's test-user console: the test users with their friendships, and what the person at the
	// device does at the dialogs.
	public static class TestUsers
	{
		internal class User
		{
			public string id, name, gender, token;
			public bool installed;
			public List<string> friends = new List<string>();
		}

		static List<User> users = new List<User>();

		// Who signs in at the login dialog; null cancels it.
		public static string SignInAs;

		// Whether the person cancels the app-request dialogs.
		public static bool CancelDialogs;

		// Friendships go both ways; installed: the user uses the app already.
		public static void Add(string id, string name, string gender, string token, bool installed, params string[] friends)
		{
			users.Add(new User { id = id, name = name, gender = gender, token = token, installed = installed });
			foreach (User friend in friends.Select(Find))
			{
				friend.friends.Add(id);
				Find(id).friends.Add(friend.id);
			}
		}

		// Also logs out and forgets FB.Init.
		public static void Reset()
		{
			users.Clear();
			SignInAs = null;
			CancelDialogs = false;
			AccessToken.CurrentAccessToken = null;
			FB.IsInitialized = false;
		}

		internal static User Find(string id)
		{
			return users.FirstOrDefault(u => u.id == id);
		}
	}
}
