using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Belvinia;
using Belvinia.Entities;

/// <summary>
/// Leaderboard manager. This class is a wrapper to process all CRUD operations for leaderboards and user score.
/// </summary>
public class BelviniaLeaderboardManager<DATA> where DATA : BelviniaData, new()
{
	/// <summary>
	/// Creates new leaderboard
	/// </summary>
	/// <param name="name">Leaderboard classic name</param>
	/// <param name="ascending">If true, leaderboard will order scores in ascending order. Otherwise it is descending order.</param>
	/// <param name="accept_worse">If true, less scored user will be added to leaderboard with his score. Otherwise will show his best score everytime.</param>
	/// <param name="callback">Delegate which will be called when the data is got or when requset is failed</param>
	public void CreateLeaderboard(string name, bool ascending = false, bool accept_worse = true, Action<Exception> callback = null)
	{
		// Success reports null to callback and only logs the service response; failure passes the
		// service exception on.
		var lb = new Leaderboard();

		lb.name = name;
		lb.is_order_ascending = ascending;
		lb.is_worse_score_accepted = accept_worse;

		Belvinia.Services.LeaderboardsService.Instance.Create(lb,
		(s) =>
		{
			Debug.Log(s);
			if(callback != null)
				callback(null);
		},
		(e) =>
		{
			if(callback != null)
				callback(e);
		});
	}

	/// <summary>
	/// Deletes leaderboard
	/// </summary>
	/// <param name="name">Leaderboard classic name</param>
	/// <param name="callback">Delegate which will be called when the data is got or when requset is failed</param>
	public void DeleteLeaderboard(string name, Action<Exception> callback)
	{
		// Resolves the name to an id first, so a failed or empty lookup reaches callback without
		// any delete request.
		GetLeaderboard(name, (l, e) =>
		{
			if(e == null)
				Belvinia.Services.LeaderboardsService.Instance.Delete(l.id, () =>
			{
				if(callback != null)
					callback(null);
			},
				(e2) =>
			{
				if(callback != null)
					callback(e2);
			});
			else
			{
				if(callback != null)
					callback(e);
			}
		});
	}

	/// <summary>
	/// Searches leaderboard by name
	/// </summary>
	/// <param name="name">Leaderboard classic name</param>
	/// <param name="callback">Delegate which will be called when the data is got or when requset is failed</param>
	public void GetLeaderboard(string leaderboardName, Action<Leaderboard, Exception> callback)
	{
		// Exact match on "name". If several leaderboards share the name, only the first one
		// returned is used.
		var c = new Belvinia.Criteria();
		c.Filters.AddSimpleValueFilter("name", leaderboardName);
		Belvinia.Services.LeaderboardsService.Instance.Get(c,
			(leaderboards) =>
			{
				// An empty or null result is turned into an exception, so whenever the lookup
				// itself answers, a null leaderboard comes with a non-null error.
				if(leaderboards == null || leaderboards.Length == 0)
				{
					if(callback != null)
						callback(null, new Exception("leaderboard list is empty - case 1, name = " + leaderboardName));
				}
				else
				{
					if(callback != null)
						callback(leaderboards[0], null);
				}
			},
			(e) =>
			{
				if(callback != null)
					callback(null, e);
			});
	}

	/// <summary>
	/// Searches leaderboard by id
	/// </summary>
	/// <param name="name">Leaderboard classic name</param>
	/// <param name="callback">Delegate which will be called when the data is got or when requset is failed</param>
	public void GetLeaderboardByID(string leaderboardID, Action<Leaderboard, Exception> callback)
	{
		// Same rules as GetLeaderboard, but the service is filtered on "id".
		var c = new Belvinia.Criteria();
		c.Filters.AddSimpleValueFilter("id", leaderboardID);
		Belvinia.Services.LeaderboardsService.Instance.Get(c,
		(leaderboards) =>
		{
			if(leaderboards == null || leaderboards.Length == 0)
			{
				if(callback != null)
					callback(null, new Exception("leaderboard list is empty - case 2, id = " + leaderboardID));
			}
			else
			{
				if(callback != null)
					callback(leaderboards[0], null);
			}
		},
		(e) =>
		{
			if(callback != null)
				callback(null, e);
		});
	}

	/// <summary>
	/// Searches leaderboard by criteria
	/// </summary>
	/// <param name="criteria">Selection criteria</param>
	/// <param name="callback">Delegate which will be called when the data is got or when requset is failed</param>
	public void GetLeaderboardByCriteria(Criteria criteria, Action<Leaderboard[], Exception> callback)
	{
		Belvinia.Services.LeaderboardsService.Instance.Get(criteria,
		(leaderboards) =>
		{
			// Callers never receive an empty array: no match is reported as an error with a null
			// array.
			if(leaderboards == null || leaderboards.Length == 0)
			{
				if(callback != null)
					callback(null, new Exception("leaderboard list is empty - case 3"));
			}
			else
			{
				if(callback != null)
					callback(leaderboards, null);
			}
		},
		(e) =>
		{
			if(callback != null)
				callback(null, e);
		});
	}

	/// <summary>
	///  Searches player score by leaderboard classic name
	/// </summary>
	/// <param name="leaderboardName">Leaderboard classic name</param>
	/// <param name="data">User Data</param>
	/// <param name="callback">Delegate which will be called when the data is got or when requset is failed</param>
	public void GetPlayerScore(string leaderboardName, DATA ud, Action<LeaderboardScore<DATA>, Exception> callback)
	{
		// Two requests in sequence: first the name lookup, then the score fetch by leaderboard id.
		GetLeaderboard(leaderboardName, (l, e) =>
		{
			if(l != null)
				GetPlayerScore(l, ud, callback);
			else
			{
				if(callback != null)
					callback(null, e);
			}
		});
	}

	/// <summary>
	/// Searches player score by leaderboard id
	/// </summary>
	/// <param name="leaderboardID">Leaderboard ID</param>
	/// <param name="data">User Data</param>
	/// <param name="callback">Delegate which will be called when the data is got or when requset is failed</param>
	public void GetPlayerEventScore(string leaderboardID, DATA ud, Action<LeaderboardScore<DATA>, Exception> callback)
	{
		GetLeaderboardByID(leaderboardID, (l, e) =>
		{
			if(l != null)
				GetPlayerScore(l, ud, callback);
			else
			{
				if(callback != null)
					callback(null, e);
			}
		});
	}

	public void GetPlayerScore(Leaderboard l, DATA ud, Action<LeaderboardScore<DATA>, Exception> callback)
	{
		// A null leaderboard yields (null, null), so callers must not treat a null error as
		// success. The ud argument must be non-null because ud.id is read.
		if(l != null)
		{
			Belvinia.Services.ScoresService.Instance.Get(l.id, ud.id,
				(Score score) =>
				{
					// The service Score is converted to LeaderboardScore<DATA>, which is the shape
					// every caller of this class receives.
					var leaderBoardScore = LeaderboardScore<DATA>.InitFrom(score);

					if(callback != null)
						callback(leaderBoardScore, null);
				},
				(e2) =>
				{
					if(callback != null)
						callback(null, e2);
				});
		}
		else
		{
			if(callback != null)
				callback(null, null);
		}
	}

	/// <summary>
	/// Removes score for user from leaderboard score list
	/// </summary>
	/// <param name="leaderboardName">Leaderboard classical name</param>
	/// <param name="data">User Data</param>
	/// <param name="callback">Delegate which will be called when the data is got or when requset is failed</param>
	public void RemoveScore(string leaderboardName, DATA ud, Action<Exception> callback)
	{
		GetLeaderboard(leaderboardName, (l, e) =>
		{
			if(l != null)
				Belvinia.Services.ScoresService.Instance.Delete(l.id, ud.id, () =>
			{
				if(callback != null)
					callback(null);
			},
				(e2) =>
			{
				if(callback != null)
					callback(e2);
			});
			else
			{
				// Callback is reached here only when the lookup supplied an error; a result with
				// both values null gets no answer.
				if(e != null)
				{
					if(callback != null)
						callback(e);
				}
			}
		});
	}

	/// <summary>
	/// Applies score to leaderboard score list and save it to data
	/// </summary>
	/// <param name="leaderboardName">Leaderboard classical name</param>
	/// <param name="data">User Data</param>
	/// <param name="score">User Score</param>
	/// <param name="callback">Delegate which will be called when the data is got or when requset is failed</param>
	public void SaveScore(string leaderboardName, DATA ud, int score, Action<Exception> callback)
	{
		GetLeaderboard(leaderboardName, (l, e) =>
		{
			if(l != null)
				Belvinia.Services.ScoresService.Instance.Submit(l.id, ud.id, score, (s) =>
			{
				if(callback != null)
					callback(null);
			},
				(e2) =>
			{
				UnityEngine.Debug.Log("save score failed" + e2);
				if(callback != null)
					callback(e2);
			});
			else
			{
				// Unlike RemoveScore, a lookup with neither a leaderboard nor an error still
				// reports failure, as "no leaderboard".
				if(e != null)
				{
					if(callback != null)
						callback(e);
				}
				else
				{
					if(callback != null)
						callback(new Exception("no leaderboard"));
				}
			}
		});
	}

	/// <summary>
	/// Gets scores in leaderboard with parameters
	/// </summary>
	/// <param name="leaderboardName">Leaderboard classical name</param>
	/// <param name="limit">How many results will be in result</param>
	/// <param name="offset">Offset to skip number of leaderboard rows</param>
	/// <param name="friendsOnly">Show results for friends only</param>
	/// <param name="additionalParams">Additional params for results</param>
	/// <param name="callback">Delegate which will be called when the data is got or when requset is failed</param>
	public void GetScores(string leaderboardName, uint limit, uint offset, bool friendsOnly, IEnumerable<string> additionalParams, Action<LeaderboardScore<DATA>[], Exception> callback)
	{
		// The same failure handler is shared by the global and friends requests, so both report
		// errors as (null, error).
		Action<Exception> onFail = e2 =>
		{
			if(callback != null)
				callback(null, e2);
		};
		GetLeaderboard(leaderboardName, (l, e) =>
		{
			if(l != null)
			{
				// Global scores are requested by leaderboard id with the caller's limit, offset
				// and extra parameters passed through unchanged.
				if(!friendsOnly)
				{
					Belvinia.Services.ScoresService.Instance.Get<Profile>(l.id,
						scores =>
						{
							var boardScores = new List<LeaderboardScore<DATA>>();

							foreach(var score in scores)
							{
								boardScores.Add(LeaderboardScore<DATA>.InitFrom(score));
							}
							if(callback != null)
								callback(boardScores.ToArray(), null);
						}, onFail, limit, offset, additionalParams);
				}
				else
				{
					// friend ids are the ids stored in the database of belvinia, but friends are the profiles that might not be app users
					string relationId = Belvinia.Managers.FriendsManager.Instance.CurrentRelationID;

					// Friends scores need the relation id held by FriendsManager. If it is empty,
					// no request is made and an error is returned.
					if(!string.IsNullOrEmpty(relationId))
					{
						//Taking Friends LeaderboardScores from Belvinia.Services.ScoresService.Instance.GetFriends
						Belvinia.Services.ScoresService.Instance.GetFriends<Profile>(l.id, relationId,
							scores =>
							{
								var boardScores = new List<LeaderboardScore<DATA>>();

								foreach(var score in scores)
								{
									boardScores.Add(LeaderboardScore<DATA>.InitFrom(score));
								}
								if(callback != null)
									callback(boardScores.ToArray(), null);
							}, onFail, limit, offset, additionalParams);
					}
					else
					{
						if(callback != null)
							callback(null, new Exception("relation ID Is empty"));
						Debug.Log("relation ID Is empty");
					}
				}
			}
			else
			{
				if(callback != null)
					callback(null, e);
			}
		});
	}

	/// <summary>
	/// Gets scores in leaderboard with parameters
	/// </summary>
	/// <param name="leaderboardID">Leaderboard ID</param>
	/// <param name="limit">How many results will be in result</param>
	/// <param name="offset">Offset to skip number of leaderboard rows</param>
	/// <param name="friendsOnly">Show results for friends only</param>
	/// <param name="additionalParams">Additional params for results</param>
	/// <param name="callback">Delegate which will be called when the data is got or when requset is failed</param>
	public void GetScoresId(string leaderboardID, uint limit, uint offset, bool friendsOnly, IEnumerable<string> additionalParams, Action<LeaderboardScore<DATA>[], Exception> callback)
	{
		Action<Exception> onFail = e2 =>
		{
			if(callback != null)
				callback(null, e2);
		};
		GetLeaderboardByID(leaderboardID, (l, e) =>
		{
			if(l != null)
			{
				// The service call is made with the caller's limit, offset and extra parameters
				// passed straight through.
				Belvinia.Services.ScoresService.Instance.Get<Profile>(l.id,
					scores =>
						{
							var boardScores = new List<LeaderboardScore<DATA>>();

							foreach(var score in scores)
							{
								boardScores.Add(LeaderboardScore<DATA>.InitFrom(score));
							}
							if(callback != null)
								callback(boardScores.ToArray(), null);
						}, onFail, limit, offset, additionalParams);
			}
			else
			{
				if(callback != null)
					callback(null, e);
			}
		});
	}

	/// <summary>
	/// Gets scores for profile in league
	/// </summary>
	/// <param name="profileID">Profile ID</param>
	/// <param name="limit">How many results will be in result</param>
	/// <param name="offset">Offset to skip number of leaderboard rows</param>
	/// <param name="additionalParams">Additional params for results</param>
	/// <param name="callback">Delegate which will be called when the data is got or when requset is failed</param>
	public void GetLeagueScores(string profileID, uint limit, uint offset, IEnumerable<string> additionalParams, Action<LeaderboardScore<DATA>[], Exception> callback)
	{
		Action<Exception> onFail = e2 =>
		{
			if(callback != null)
				callback(null, e2);
		};

		// League scores are keyed by profile and application id, not by a leaderboard, so no
		// leaderboard lookup comes first.
		Belvinia.Services.LeagueService.Instance.ViewLeagueScores<Profile>(profileID, Settings.ApplicationID,
				scores =>
				{
					var boardScores = new List<LeaderboardScore<DATA>>();

					foreach(var score in scores)
					{
						boardScores.Add(LeaderboardScore<DATA>.InitFrom(score));
					}
					if(callback != null)
						callback(boardScores.ToArray(), null);
				}, onFail, limit, offset, additionalParams);
	}

	/// <summary>
	/// Submits score to league
	/// </summary>
	/// <param name="profileID">Profile ID</param>
	/// <param name="score">Score</param>
	/// <param name="callback">Delegate which called when score is applied</param>
	/// <param name="errorCallback">Delegate which called when score is processing failed</param>
	public void SubmitLeagueScore(string profileID, int value, System.Action<Score> callback, System.Action<Exception> errorCallback)
	{
		// Errors are logged here and then forwarded, so callers need not log them again.
		Belvinia.Services.LeagueService.Instance.SubmitScore(profileID, Settings.ApplicationID, value,
			(Score score) =>
			{
				Debug.Log("Score submitted to league!");
				if(callback != null)
					callback(score);
			},
			(Exception ex) =>
			{
				Debug.LogError(ex);
				if(errorCallback != null)
					errorCallback(ex);
			});
	}

	/// <summary>
	/// Submits score to leaderboard
	/// </summary>
	/// <param name="leaderboardID">Leaderboard ID</param>
	/// <param name="profileID">Profile ID</param>
	/// <param name="score">Score</param>
	/// <param name="callback">Delegate which called when score is applied</param>
	/// <param name="errorCallback">Delegate which called when score is processing failed</param>
	public void SubmitScore(string leaderboardID, string profileID, int value, System.Action<Score> callback, System.Action<Exception> errorCallback)
	{
		Belvinia.Services.ScoresService.Instance.Submit(leaderboardID, profileID, value,
			(Score score) =>
			{
				Debug.Log("Score submitted to " + leaderboardID);
				if(callback != null)
					callback(score);
			},
			(Exception ex) =>
			{
				Debug.LogError(ex);
				if(errorCallback != null)
					errorCallback(ex);
			});
	}

	/// <summary>
	/// Submits score to leaderboard
	/// </summary>
	/// <param name="leaderboardName">Classic leaderboard name</param>
	/// <param name="profileID">Profile ID</param>
	/// <param name="score">Score</param>
	/// <param name="callback">Delegate which called when score is applied</param>
	/// <param name="errorCallback">Delegate which called when score is processing failed</param>
	public void SubmitScoreByLeaderboardName(string leaderboardName, string profileID, int value, System.Action<Score> callback, System.Action<Exception> errorCallback)
	{
		// If the name lookup fails, the error is logged and handed to errorCallback.
		GetLeaderboard(leaderboardName, (l, e) =>
		{
			if(l != null)
				SubmitScore(l.id, profileID, value, callback, errorCallback);
			else if(e != null)
			{
				Debug.LogError(e);
				if(errorCallback != null)
					errorCallback(e);
			}
		});
	}

	/// <summary>
	/// Gets league rewards
	/// </summary>
	/// <param name="callback">Delegate which called when data is got from service</param>
	/// <param name="errorCallback">Delegate which called when reward is processing failed</param>
	public void GetLeagueRewards(System.Action<LeaguesConfiguration> callback, System.Action<Exception> errorCallback)
	{
		// League reward tiers are read from the single resource labelled "LeaguesConfiguration".
		Belvinia.Services.ResourcesService.Instance.GetSingleByLabel<Belvinia.Entities.LeaguesConfiguration>("LeaguesConfiguration",
			res =>
			{
				if(callback != null)
					callback(res);
			},
			ex =>
			{
				Debug.LogError(ex);
				if(errorCallback != null)
					errorCallback(ex);
			});
	}

	/// <summary>
	/// Gets league info: League name and Days left until the end of the season.
	/// </summary>
	/// <param name="profileID">Profile ID</param>
	/// <param name="callback">Delegate which called when league info is got.</param>
	/// <param name="errorCallback">Delegate which called when league info request is failed.</param>
	public void GetLeagueInfo(string profileID, System.Action<LeagueInfo> callback, System.Action<Exception> errorCallback)
	{
		Belvinia.Services.LeagueService.Instance.GetLeagueInfo(profileID, Settings.ApplicationID,
			leagueInfo =>
			{
				if(callback != null)
					callback(leagueInfo);
			},
			e =>
			{
				Debug.LogError(e);
				if(errorCallback != null)
					errorCallback(e);
			});
	}
}

/// <summary>
/// One claimable reward, built from a service message. messageID is the id passed to ClaimReward.
/// </summary>
public class LeaderboardReward
{
	public string messageID;

	public int rank;
	public string leaderboardId;
	public string leaderboardName;

	/// <summary>
	/// Maps each reward key to its quantity. A repeated key keeps the last parsed value.
	/// </summary>
	public Dictionary<string, uint> reward = new Dictionary<string, uint>();
}
