using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Belvinia;
using Belvinia.Entities;
using Belvinia.Services;

/// <summary>
/// Facade-class for manage all belvinia
/// </summary>
public class BelviniaWithFacebookManager : Singleton<BelviniaWithFacebookManager>
{
	public bool isFacebookConnected { get; protected set; }
	public bool isConnected { get; protected set; } //is belvinia connected

	/// <summary>
	/// Forwards to the shared provider instance. The setter ignores assigned values.
	/// </summary>
	public BelviniaLeaderboardManager<UserData> leaderboardManager
	{
		get
		{
			return Singleton<DataProviders>.Instance.belvinia.leaderboardManager;
		}
		protected set
		{
		}
	}

	/// <summary>
	/// Gets server time
	/// </summary>
	/// <param name="callback">Delegate which will be caled when time is got</param>
	/// <param name="error">Delegate which will be called when request is failed</param>
	public void GetTime(Action<DateTime> callback, Action<Exception> error)
	{
		Singleton<DataProviders>.Instance.belvinia.GetTime(
		time =>
		{
			Debug.Log("Server Time: " + time);
			if(callback != null)
				callback(time);
		},
		error);
	}

	/// <summary>
	/// Gets leaderboard rewards for user
	/// </summary>
	/// <param name="callback">Delegate which will be called when leaderboard rewards is got</param>
	/// <param name="error">Delegate which will be called when request is failed</param>
	public void GetLeaderboardRewards(Action<LeaderboardReward[]> callback, Action<Exception> error)
	{
		Singleton<DataProviders>.Instance.belvinia.GetMyMessages(
		(messages) =>
		{
			List<LeaderboardReward> ret = new List<LeaderboardReward>();

			foreach(Belvinia.Entities.Message message in messages)
			{
				// "LeagueReward" must be tested before "Reward", because every league message also
				// contains "Reward" and would otherwise take the "items" branch.
				if(message.body.Contains("LeagueReward"))    //is league reward
				{
					// League messages without a leaderboard id are deleted without waiting for the
					// result and left out of the list.
					if(message.properties["leaderboard_id"] == null)
					{
						Singleton<DataProviders>.Instance.belvinia.DeleteMessage(message.id, null, null);
						continue;
					}
					LeaderboardReward rew = new LeaderboardReward();
					rew.messageID = message.id;
					rew.leaderboardId = message.properties["leaderboard_id"].ToString();
					// Rank and amounts use Parse, so a non-numeric rank, or a negative or
					// non-numeric amount, throws inside this callback.
					rew.rank = System.Int32.Parse(message.properties["rank"].ToString());
					var attachments = (Dictionary<string, object>)message.properties["attachments"];
					foreach(var attachment in attachments)
					{
						rew.reward[attachment.Key] = uint.Parse(attachment.Value.ToString());
					}
					ret.Add(rew);
				}
				else if(message.body.Contains("Reward"))   //is leaderboard reward
				{
					LeaderboardReward rew = new LeaderboardReward();
					rew.messageID = message.id;
					rew.leaderboardId = message.properties["leaderboard_id"].ToString();
					rew.rank = System.Int32.Parse(message.properties["rank"].ToString());

					// Plain leaderboard rewards keep their amounts under "items", while league
					// rewards use "attachments".
					var items = (Dictionary<string, object>)message.properties["items"];
					foreach(var item in items)
					{
						rew.reward[item.Key] = uint.Parse(item.Value.ToString());
					}
					ret.Add(rew);
				}
			}

			// Without rewards there is nothing to look up: the empty array is the answer.
			if(ret.Count == 0)
			{
				callback(ret.ToArray());
				return;
			}
			List<string> leaderboardIds = new List<string>();
			foreach(LeaderboardReward reward in ret)
			{
				leaderboardIds.Add(reward.leaderboardId);
			}
			// A single IN query fills in the names for all rewards. A reward whose leaderboard is
			// not returned keeps a null leaderboardName.
			Belvinia.Criteria criteria = new Belvinia.Criteria();
			criteria.Filters.Add("id", new Belvinia.Criteria.Filter()
			{
				Operator = Belvinia.Criteria.Filter.Operators.IN,
				Value = leaderboardIds
			});
			Singleton<DataProviders>.Instance.belvinia.leaderboardManager.GetLeaderboardByCriteria(criteria, (ls, e) =>
			{
				// If no leaderboard matches, GetLeaderboardByCriteria reports an error, so error
				// is called instead of callback, even when rewards were found. Neither delegate is
				// null-checked.
				if(e != null)
				{
					error(e);
				}
				else
				{
					foreach(LeaderboardReward reward in ret)
					{
						foreach(Leaderboard l in ls)
						{
							if(l.id == reward.leaderboardId)
							{
								reward.leaderboardName = l.name;
							}
						}
					}
					callback(ret.ToArray());
				}
			});
		}, error);
	}

	/// <summary>
	/// Claim leaderboard award
	/// </summary>
	/// <param name="message">Message ids for leaderboard award</param>
	/// <param name="callback">Delegate which will be called when leaderboard rewards is processed</param>
	/// <param name="error">Delegate which will be called when reward processing is failed</param>
	public void ClaimLeaderboardRewards(string[] messageIds, Action callback, Action<Exception> error)
	{
		// Callback fires only once every claim has succeeded. Each failure calls error separately,
		// so error can run several times. An empty array calls back at once.
		int claimedQu = 0;
		Action claimFinish = () =>
		{
			claimedQu++;
			if(claimedQu == messageIds.Length)
			{
				callback();
			}
		};
		foreach(string messageId in messageIds)
		{
			Singleton<DataProviders>.Instance.belvinia.ClaimReward(messageId, () => { claimFinish(); },
			 (e) =>
			 {
				 Debug.Log(e);
				 error(e);
			 });
		}
		if(messageIds.Length == 0)
		{
			callback();
		}
	}
	public void GetAwaitingMessages(Action callback, Action<Exception> error)
	{
		Singleton<DataProviders>.Instance.belvinia.GetMyMessages(
		(messages) =>
		{
			foreach(Belvinia.Entities.Message message in messages)
			{
				if(message.body.Contains("Message"))
				{
					Debug.Log("Message!");
					Debug.Log(message.body);
				}
			}
			callback();
		}, error);
	}

	/// <summary>
	/// Logs into Belvinia as anonymous user
	/// </summary>
	/// <param name="callback">Delegate which will be called when login process is finished</param>
	/// <param name="error">Delegate which will be called when login process is failed</param>
	public void Login(Action callback, Action<Exception> error)
	{
		// The device id with the "2" suffix is used as both login and password. Changing the
		// suffix points to a different account.
		string login = GetUniqueId.GetDeviceUniqueId() + "2";
		Singleton<DataProviders>.Instance.belvinia.Login(login, login,
		() =>
		{
			OnLoginCompleted(callback, error);
		},
		error);
	}

	/// <summary>
	/// Logs into Belvinia via Facebook
	/// </summary>
	/// <param name="callback">Delegate which will be called when login process is finished</param>
	/// <param name="error">Delegate which will be called when login process is failed</param>
	public void LoginWithFacebook(Action callback, Action<Exception> error)
	{
		Action loginToBelvinia = () =>
		{
			var credentials = Singleton<DataProviders>.Instance.facebook.GetCredentials();
			Singleton<DataProviders>.Instance.belvinia.LoginWithFacebook(credentials.id, credentials.token,
			() =>
					{
						OnLoginCompleted(callback, error);
					}, error);
		};
		// Init runs first. An existing Facebook session is reused and a login prompt is shown only
		// when there is none.
		Singleton<DataProviders>.Instance.facebook.Init(() =>
			{
				if(Singleton<DataProviders>.Instance.facebook.isLoggedIn)
				{
					loginToBelvinia();
				}
				else
				{
					Singleton<DataProviders>.Instance.facebook.Login(string.Empty, string.Empty,
							loginToBelvinia, error);
				}
			}, error);
	}

	/// <summary>
	/// Handles connection with facebook
	/// </summary>
	/// <param name="userData">Prev UserData</param>
	/// <param name="callback">Delegate which will be called when process is finished</param>
	/// <param name="error">Delegate which will be called when process is failed</param>
	public void OnFacebookConnected(UserData userData, Action callback, Action<Exception> error)
	{
		System.Action fetch = () =>
		{
			Singleton<DataProviders>.Instance.facebook.GetFriends(
				(List<string> fbIds) =>
				{
					foreach(string fbid in fbIds)
					{
						// Only ids not yet stored are added. An invited friend who now shows up is
						// queued in friendsLoginReward.
						if(!userData.facebookFriends.Contains(fbid))
						{   //currently new FacebookFriend  logs in
							userData.facebookFriends.Add(fbid);
							if(userData.invitedFriends.Contains(fbid)) //If Friend Invited me then Save it in FriendsLoginReward till Acceptance.
							{
								userData.friendsLoginReward.Add(fbid);
							}
						}
					}
					// This flag is set before the friends request finishes, so it stays true even
					// if AddFriendsByFacebookIds fails. The full id list is sent, not only the new
					// ids.
					isFacebookConnected = true;
					Singleton<DataProviders>.Instance.belvinia.AddFriendsByFacebookIds(userData.id, fbIds, callback, error);
				}, error);
		};
		fetch();
	}

	protected void OnLoginCompleted(Action callback, Action<Exception> error)
	{
		// Callback runs before isConnected is set, so code inside the callback still sees
		// isConnected as false.
		callback();
		isConnected = true;
	}

	/// <summary>
	/// Logouts from Belvinia as anonymous user
	/// </summary>
	/// <param name="callback">Delegate which will be called when process is finished</param>
	/// <param name="error">Delegate which will be called when request is failed</param>
	public void Logout(Action callback, Action<Exception> error)
	{
		// The flags are cleared before the logout requests, so they read false even if those
		// requests never complete.
		isConnected = false;
		isFacebookConnected = false;
		Singleton<DataProviders>.Instance.belvinia.Logout(() =>
		{
			Singleton<DataProviders>.Instance.facebook.Logout(callback);
		});
	}

	/// <summary>
	/// Logout from Belvinia as Facebook user
	/// </summary>
	/// <param name="callback">Delegate which will be called when process is finished</param>
	/// <param name="error">Delegate which will be called when request is failed</param>
	public void LogoutFacebook(Action callback, Action<Exception> error)
	{
		Logout(() =>
		{
			// After a Facebook logout the user is logged back in as the anonymous device account.
			Login(callback, error);
		}, null);
	}

	/// <summary>
	/// Gets user data
	/// </summary>
	/// <param name="callback">Delegate which will be called when data is got</param>
	/// <param name="error">Delegate which will be called when request is failed</param>
	public void GetProfile(System.Action<UserData> callback, System.Action<Exception> error)
	{
		Singleton<DataProviders>.Instance.belvinia.GetData(data =>
		{
			// Missing server data starts a fresh profile marked newProfile.
			if(data == null)
			{
				data = new UserData();
				data.newProfile = true;
			}
			Singleton<DataProviders>.Instance.facebook.Init(() =>
			{
				if(Singleton<DataProviders>.Instance.facebook.isLoggedIn)
				{
					Singleton<DataProviders>.Instance.facebook.GetData(facebookData =>
					{
						if(facebookData != null)
						{
							// Name and isMale are overwritten only when Facebook returns a name.
							// Picture and facebookId are overwritten whenever data comes back.
							if(facebookData.name != null)
							{
								data.isMale = facebookData.isMale;
								data.name = facebookData.name;
							}
							data.picture = facebookData.sprite;
							data.facebookId = facebookData.id;
						}

						OnFacebookConnected(data, () =>
						{
							callback(data);
						}, error);
					}, error);
				}
				else
				{
					// Without a Facebook session, only the picture is refreshed from the stored
					// facebookId. A failure there still returns the profile.
					Singleton<DataProviders>.Instance.facebook.GetDataById(data.facebookId, facebookData =>
					{
						if(facebookData != null)
						{
							data.picture = facebookData.sprite;
						}

						callback(data);
					}, e =>
					{
						callback(data);
					});
				}
			}, error);
		}, error);
	}

	/// <summary>
	/// Applies scores for leaderboards and save it to user data
	/// </summary>
	/// <param name="userData">User Data</param>
	/// <param name="scores">Score for several leaderboards</param>
	/// <param name="callback">Delegate which will be called when process is finished</param>
	/// <param name="error">Delegate which will be called when request is failed</param>
	public void SaveAllScores(UserData userData, Dictionary<string, int> scores, Action callback, Action<Exception> error)
	{
		// Profiles without a name skip saving and report completion at once.
		if(string.IsNullOrEmpty(userData.name))
		{
			callback();
		}
		else
		{
			// Completion is counted per leaderboard. An empty scores dictionary never reaches
			// callback, and every failure calls error separately.
			int updatedQu = 0;
			Action<Exception> onFinished = (e) =>
			{
				if(e == null)
				{
					updatedQu++;
					if(scores.Count == updatedQu && callback != null)
					{
						callback();
					}
				}
				else
				{
					if(error != null)
						error(e);
				}
			};
			foreach(var item in scores)
			{
				leaderboardManager.SaveScore(item.Key, userData, item.Value, onFinished);
			}
		}
	}

	/// <summary>
	/// Gets scores for several leaderboards
	/// </summary>
	/// <param name="userData">User data</param>
	/// <param name="leaderboards">Classical names of leaderboards</param>
	/// <param name="callback">Delegate which will be called when data is got. Returns dictionary with loaded</param>
	/// <param name="error">Delegate which will be called when request is failed</param>
	public void GetAllScores(UserData userData, List<string> leaderboards, Action<Dictionary<string, int>> callback, Action<Exception> error)
	{
		var result = new Dictionary<string, int>();

		Action<string, LeaderboardScore<UserData>, Exception> onFinished = (l, s, e) =>
		{
			// NotFound counts as "no score yet" and is stored as int.MinValue. Any other error
			// adds no entry, so callback never fires.
			if(e == null)
				result[l] = s.value;
			else
			{
				var ex = e as BaseException;
				if(ex != null && ex.Status == (uint)System.Net.HttpStatusCode.NotFound)
					result[l] = int.MinValue;
				else
				{
					if(error != null)
						error(e);
				}
			}

			// Completion is detected when the result count equals the list length. Duplicate names
			// or an empty list therefore never reach callback.
			if(leaderboards.Count == result.Count && callback != null)
				callback(result);
		};

		foreach(var lb in leaderboards)
		{
			// Keeps the leaderboard name for the asynchronous callback, so each result is stored
			// under its own name.
			var lName = lb;
			leaderboardManager.GetPlayerScore(lb, userData,
				(s, e) =>
				{
					onFinished(lName, s, e);
				});
		}
	}

	/// <summary>
	/// Saves user profile
	/// </summary>
	/// <param name="userData">User Data</param>
	/// <param name="score">User Score</param>
	/// <param name="callback">Delegate which will be called when process is finished</param>
	/// <param name="error">Delegate which will be called when request is failed</param>
	public void SaveProfile(UserData userData, int score, Action callback, Action<Exception> error)
	{
		Singleton<DataProviders>.Instance.belvinia.SaveData(userData, callback, error);
	}

	private void Awake()
	{
		// The app activation is reported to Facebook on start and again whenever the app resumes
		// from pause.
		Singleton<DataProviders>.Instance.facebook.ActivateApp();
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if(!pauseStatus)
			Singleton<DataProviders>.Instance.facebook.ActivateApp();
	}
}
