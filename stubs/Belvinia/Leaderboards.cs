// Stands in for the Belvinia server: leaderboards, their scores, and weekly leagues.
using System;
using System.Collections.Generic;
using System.Linq;
using Belvinia.Entities;
using Record = System.Collections.Generic.Dictionary<string, object>;

namespace Belvinia.Services
{
	// Leaderboards.
	public class LeaderboardsService
	{
		static LeaderboardsService instance;

		public static LeaderboardsService Instance => instance ??= new LeaderboardsService();

		public void Create(Leaderboard leaderboard, Action<Leaderboard> callback, Action<Exception> error)
		{
			Backend.Answer(() =>
			{
				Backend.Account();
				if (string.IsNullOrEmpty(leaderboard.name))
				{
					throw new InvalidArgumentException("Leaderboard refused", "A name is needed");
				}
				string id = Backend.Add(Backend.leaderboards, "leaderboard", Backend.Wire(leaderboard));
				return Backend.As<Leaderboard>(Backend.Find(Backend.leaderboards, id, "Leaderboard"));
			}, callback, error);
		}

		// Deletes the leaderboard with its scores.
		public void Delete(string leaderboardId, Action callback, Action<Exception> error)
		{
			Backend.Answer(() =>
			{
				Backend.Account();
				Backend.leaderboards.Remove(Backend.Find(Backend.leaderboards, leaderboardId, "Leaderboard"));
				Backend.scores.RemoveAll(s => Equals(s["leaderboard_id"], leaderboardId));
			}, callback, error);
		}

		public void Get(Criteria criteria, Action<Leaderboard[]> callback, Action<Exception> error)
		{
			Backend.Answer(() =>
			{
				Backend.Account();
				return Backend.Select(Backend.leaderboards, criteria).Select(Backend.As<Leaderboard>).ToArray();
			}, callback, error);
		}
	}

	// The players' scores in the leaderboards.
	public class ScoresService
	{
		static ScoresService instance;

		public static ScoresService Instance => instance ??= new ScoresService();

		// Refused (404) when the player has no score.
		public void Get(string leaderboardId, string profileId, Action<Score> callback, Action<Exception> error)
		{
			Backend.Answer(() => Backend.As<Score>(Entry(leaderboardId, profileId)), callback, error);
		}

		// Ranked scores from offset on, at most limit of them (0: all); additionalParams are not
		// read.
		public void Get<TProfile>(string leaderboardId, Action<Score<TProfile>[]> callback, Action<Exception> error, uint limit, uint offset, IEnumerable<string> additionalParams) where TProfile : AbstractProfile, new()
		{
			Backend.Answer(() => Page<TProfile>(Ranked(leaderboardId, s => true), limit, offset), callback, error);
		}

		// The scores of the profiles in the friends relation, ranked among them.
		public void GetFriends<TProfile>(string leaderboardId, string relationId, Action<Score<TProfile>[]> callback, Action<Exception> error, uint limit, uint offset, IEnumerable<string> additionalParams) where TProfile : AbstractProfile, new()
		{
			Backend.Answer(() =>
			{
				Backend.Account();
				if (relationId == null || !Backend.relations.ContainsKey(relationId))
				{
					throw new UndefinedObjectException("Relation not found", relationId);
				}
				return Page<TProfile>(Ranked(leaderboardId, s => Backend.relations[relationId].Contains((string)s["profile_id"])), limit, offset);
			}, callback, error);
		}

		public void Delete(string leaderboardId, string profileId, Action callback, Action<Exception> error)
		{
			Backend.Answer(() =>
			{
				Entry(leaderboardId, profileId);
				Backend.scores.RemoveAll(s => Equals(s["leaderboard_id"], leaderboardId) && Equals(s["profile_id"], profileId));
			}, callback, error);
		}

		// Keeps the player's best score, or the latest when the leaderboard accepts worse scores.
		public void Submit(string leaderboardId, string profileId, int value, Action<Score> callback, Action<Exception> error)
		{
			Backend.Answer(() =>
			{
				Backend.Account();
				Record leaderboard = Backend.Find(Backend.leaderboards, leaderboardId, "Leaderboard");
				Backend.Find(Backend.profiles, profileId, "Profile");
				Record score = Backend.scores.FirstOrDefault(s => Equals(s["leaderboard_id"], leaderboardId) && Equals(s["profile_id"], profileId));
				if (score == null)
				{
					Backend.Add(Backend.scores, "score", new Record { { "leaderboard_id", leaderboardId }, { "profile_id", profileId }, { "value", value } });
				}
				else if (Equals(leaderboard.GetValueOrDefault("is_worse_score_accepted"), true) || (Equals(leaderboard.GetValueOrDefault("is_order_ascending"), true) ? value < Convert.ToInt64(score["value"]) : value > Convert.ToInt64(score["value"])))
				{
					score["value"] = value;
				}
				return Backend.As<Score>(Entry(leaderboardId, profileId));
			}, callback, error);
		}

		static List<Record> Ranked(string leaderboardId, Func<Record, bool> which)
		{
			Backend.Account();
			Record leaderboard = Backend.Find(Backend.leaderboards, leaderboardId, "Leaderboard");
			return Backend.Ranked(Backend.scores.Where(s => Equals(s["leaderboard_id"], leaderboardId) && which(s)), Equals(leaderboard.GetValueOrDefault("is_order_ascending"), true));
		}

		static Record Entry(string leaderboardId, string profileId)
		{
			Record entry = Ranked(leaderboardId, s => true).FirstOrDefault(s => Equals(s["profile_id"], profileId));
			if (entry == null)
			{
				throw new UndefinedObjectException("Score not found", profileId);
			}
			return entry;
		}

		internal static Score<TProfile>[] Page<TProfile>(List<Record> ranked, uint limit, uint offset) where TProfile : AbstractProfile, new()
		{
			return ranked.Skip((int)offset).Take(limit == 0 ? ranked.Count : (int)limit).Select(Backend.As<Score<TProfile>>).ToArray();
		}
	}

	// Weekly leagues; a profile plays in the league of the LeaguesConfiguration resource whose
	// rating range holds the profile's rating property.
	public class LeagueService
	{
		static LeagueService instance;

		public static LeagueService Instance => instance ??= new LeagueService();

		// The season's scores of the profile's league, ranked, from offset on, at most limit of them
		// (0: all); additionalParams are not read.
		public void ViewLeagueScores<TProfile>(string profileId, string applicationId, Action<Score<TProfile>[]> callback, Action<Exception> error, uint limit, uint offset, IEnumerable<string> additionalParams) where TProfile : AbstractProfile, new()
		{
			Backend.Answer(() => ScoresService.Page<TProfile>(Ranked(League(profileId).name, applicationId), limit, offset), callback, error);
		}

		// Keeps the profile's best score of the season.
		public void SubmitScore(string profileId, string applicationId, int value, Action<Score> callback, Action<Exception> error)
		{
			Backend.Answer(() =>
			{
				string league = League(profileId).name;
				Record score = Backend.leagueScores.FirstOrDefault(s => Equals(s["profile_id"], profileId) && Equals(s["application_id"], applicationId) && Equals(s["season"], Season()));
				if (score == null)
				{
					score = new Record { { "profile_id", profileId }, { "application_id", applicationId }, { "season", Season() }, { "value", value } };
					Backend.Add(Backend.leagueScores, "league-score", score);
				}
				score["value"] = Math.Max(value, Convert.ToInt64(score["value"]));
				score["league"] = league;
				return Backend.As<Score>(Ranked(league, applicationId).First(s => Equals(s["profile_id"], profileId)));
			}, callback, error);
		}

		// The league's name and the days left in the season (seasons end on Mondays at midnight).
		public void GetLeagueInfo(string profileId, string applicationId, Action<LeagueInfo> callback, Action<Exception> error)
		{
			Backend.Answer(() => new LeagueInfo { Data = { { "name", League(profileId).name }, { "days_left", (int)Math.Ceiling((Season() - Backend.Now).TotalDays) } } }, callback, error);
		}

		static LeagueConfig League(string profileId)
		{
			Backend.Account();
			Record resource = Backend.OfType<LeaguesConfiguration>().FirstOrDefault(r => Equals(r["label"], "LeaguesConfiguration"));
			if (resource == null)
			{
				throw new UndefinedObjectException("Resource not found", "LeaguesConfiguration");
			}
			LeaguesConfiguration.Content config = Backend.As<LeaguesConfiguration>(resource).content;
			Record properties = (Record)Backend.Find(Backend.profiles, profileId, "Profile")["properties"];
			long rating = Convert.ToInt64(properties.GetValueOrDefault(config.rating_property_name ?? "") ?? 0);
			LeagueConfig league = (config.leagues ?? new List<LeagueConfig>()).FirstOrDefault(l => l.min_rating <= rating && rating <= l.max_rating);
			if (league == null)
			{
				throw new UndefinedObjectException("League not found", "No league holds the rating " + rating);
			}
			return league;
		}

		static List<Record> Ranked(string league, string applicationId)
		{
			return Backend.Ranked(Backend.leagueScores.Where(s => Equals(s["league"], league) && Equals(s["application_id"], applicationId) && Equals(s["season"], Season())), false);
		}

		// The end of the running season: the next Monday, midnight.
		static DateTime Season()
		{
			DateTime today = Backend.Now.Date;
			return today.AddDays(7 - ((int)today.DayOfWeek + 6) % 7);
		}
	}
}
