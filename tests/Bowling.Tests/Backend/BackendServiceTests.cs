/*
 * Runs the client's sign-in, profile, friends, leaderboard, league, reward, inventory and
 * catalogue flows end to end against the test backend. Tests seed the backend with accounts,
 * profiles, templates, resources, messages or a fixed Backend.Time, then sign in. They call
 * Manager, Provider or Boards through the Do, Get and Answer helpers, which pass the callbacks and
 * give back the answer. Results are asserted as soon as each call returns, so callbacks must have
 * run by then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belvinia;
using Belvinia.Entities;
using Belvinia.Managers;
using Belvinia.Services;
using Facebook.Unity;
using Xunit;
using static Belvinia.Entities.Inventory;

public class BackendServiceTests : BackendTest
{
	[Fact]
	public void SignIn_DeviceAccount_FacebookLinks_Logouts()
	{
		TestUsers.Add("fb1", "Ann", "female", "t1", false);
		TestUsers.Add("fb2", "Bob", "male", "t2", false);
		Do(Manager.Login);
		string device = Account;
		Do(Manager.Logout);
		Assert.Null(Account);
		// Signing in again from the same device gives the same account as before the logout.
		Do(Manager.Login);
		Assert.Equal(device, Account);

		TestUsers.SignInAs = "fb1";
		// Linking fb1 keeps the device account instead of opening a new one.
		Do(Manager.LoginWithFacebook);
		Assert.Equal(device, Account);
		Do(Manager.LogoutFacebook);
		Assert.False(FB.IsLoggedIn);
		Assert.Equal(device, Account);
		Assert.Null(SessionsService.Instance.CurrentSession.properties);

		Do(Manager.LoginWithFacebook);
		Assert.Equal(device, Account);
		Assert.Equal("t1", SessionsService.Instance.CurrentSession.AccessToken);

		Do(Manager.LogoutFacebook);
		// fb2 is a Facebook user other than the one linked to the device account, and its sign-in
		// lands on a different account with fb2's token.
		TestUsers.SignInAs = "fb2";
		Do(Manager.LoginWithFacebook);
		Assert.NotEqual(device, Account);
		Assert.Equal("t2", SessionsService.Instance.CurrentSession.AccessToken);
		Assert.True(Manager.isConnected);
	}

	[Fact]
	public void Profile_FromTemplate_SavedWithLadders_FoundByCriteria()
	{
		// No sign-in precedes this: reading userData is expected to produce a profile from the
		// PT_NEWUSER template, with a User_ name and the template's values, and without logging it
		// as not found.
		Backend.AddProfileTemplate("PT_NEWUSER", new Dictionary<string, object> { { "freeChipsResetTime", "2030-01-01 10:00" }, { "invitedFriends", new List<string> { "fb7" } } });
		UserData data = UserDataManager.Instance.userData;
		Assert.DoesNotContain(Logs, l => l.StartsWith("Profile not found"));
		Assert.StartsWith("User_", data.name);
		Assert.Equal("2030-01-01 10:00", data.freeChipsResetTime);
		Assert.Equal(new[] { "fb7" }, data.invitedFriends);

		data.facebookId = "fb1";
		data.ladders["bm"] = new LadderData { id = "bm", streak = 4 };
		bool saved = false;
		// saved is checked right after SaveData returns, so the save must finish within the call.
		UserDataManager.Instance.SaveData(true, () => saved = true);
		Assert.True(saved);
		UserData read = Get<UserData>(Manager.GetProfile);
		Assert.Equal(data.id, read.id);
		Assert.Equal("fb1", read.facebookId);
		Assert.Equal(4, read.ladders["bm"].streak);

		// A list value matches any of its entries: fb1 (the signed-in profile) and fb2 (Zed)
		// match, Other's fb3 does not, and the names come back in that order.
		Backend.AddProfile(Backend.AddAccount("zed@example", "pw"), "Zed", new Dictionary<string, object> { { "facebookId", "fb2" } });
		Backend.AddProfile(null, "Other", new Dictionary<string, object> { { "facebookId", "fb3" } });
		Criteria criteria = new Criteria();
		criteria.Filters.AddSimpleValueFilter("facebookId", new List<string> { "fb1", "fb2" });
		UserData[] found = Get<UserData[]>((c, e) => Provider.GetUsersDataByCriteria(criteria, c, e));
		Assert.Equal(new[] { data.name, "Zed" }, found.Select(u => u.name));
	}

	[Fact]
	public void FacebookFriends_Synchronised_InvitedFriendQueued()
	{
		// fb2 and fb3 have the fifth argument true and fb4 false; fb1 lists all three, yet only
		// fb2 and fb3 reach facebookFriends, and fb3 has no profile, so the flag decides, not a
		// profile.
		TestUsers.Add("fb2", "Bob", "male", "t2", true);
		TestUsers.Add("fb3", "Cid", "male", "t3", true);
		TestUsers.Add("fb4", "Dee", "female", "t4", false);
		TestUsers.Add("fb1", "Ann", "female", "t1", false, "fb2", "fb3", "fb4");
		// fb3 is both invited by the template and a synchronised friend, and it is what lands in
		// friendsLoginReward.
		Backend.AddProfileTemplate("PT_NEWUSER", new Dictionary<string, object> { { "invitedFriends", new List<string> { "fb3" } } });
		string bob = Backend.AddProfile(null, "Bob", new Dictionary<string, object> { { "facebookId", "fb2" } });
		TestUsers.SignInAs = "fb1";
		Do(Manager.LoginWithFacebook);

		UserData data = Get<UserData>(Manager.GetProfile);
		Assert.Equal("Ann", data.name);
		Assert.False(data.isMale);
		Assert.Equal("https://graph.facebook.com/fb1/picture", data.picture.name);
		Assert.Equal(new[] { "fb2", "fb3" }, data.facebookFriends);
		Assert.Equal(new[] { "fb3" }, data.friendsLoginReward);
		Assert.True(Manager.isFacebookConnected);
		Assert.NotEmpty(FriendsManager.Instance.CurrentRelationID);
	}

	[Fact]
	public void Leaderboards_Scores_Friends_Leagues()
	{
		UserData me = SignIn();
		Boards.CreateLeaderboard("weekly", false, false, Assert.Null);
		// Only fastest is created with both flags true, and it alone matches is_order_ascending.
		Boards.CreateLeaderboard("fastest", true, true, Assert.Null);
		Leaderboard weekly = Answer<Leaderboard>(c => Boards.GetLeaderboard("weekly", c));
		Assert.Equal("weekly", Answer<Leaderboard>(c => Boards.GetLeaderboardByID(weekly.id, c)).name);
		Criteria criteria = new Criteria();
		criteria.Filters.AddSimpleValueFilter("is_order_ascending", true);
		Assert.Equal("fastest", Answer<Leaderboard[]>(c => Boards.GetLeaderboardByCriteria(criteria, c)).Single().name);

		List<string> names = new List<string> { "weekly", "fastest" };
		// A board without a score from this user gives int.MinValue instead of leaving the name
		// out.
		Assert.Equal(int.MinValue, Get<Dictionary<string, int>>((c, e) => Manager.GetAllScores(me, names, c, e))["weekly"]);
		// weekly gets 200 then 150 and keeps 200; fastest gets 90 then 95 and ends at 95.
		Do((c, e) => Manager.SaveAllScores(me, new Dictionary<string, int> { { "weekly", 200 }, { "fastest", 90 } }, c, e));
		Do((c, e) => Manager.SaveAllScores(me, new Dictionary<string, int> { { "weekly", 150 }, { "fastest", 95 } }, c, e));
		Dictionary<string, int> mine = Get<Dictionary<string, int>>((c, e) => Manager.GetAllScores(me, names, c, e));
		Assert.Equal(new[] { 200, 95 }, new[] { mine["weekly"], mine["fastest"] });

		string bob = Backend.AddProfile(null, "Bob", new Dictionary<string, object> { { "facebookId", "fb2" } });
		string cid = Backend.AddProfile(null, "Cid", null);
		Boards.SubmitScore(weekly.id, bob, 250, null, Fail);
		Boards.SubmitScore(weekly.id, cid, 220, null, Fail);
		// Scores are 250 (Bob), 220 (Cid) and 200 (me); 2 entries from offset 1 skip the top one
		// and give 220 and 200.
		Assert.Equal(new[] { 220, 200 }, Answer<LeaderboardScore<UserData>[]>(c => Boards.GetScores("weekly", 2, 1, false, null, c)).Select(s => s.value));
		Do((c, e) => Provider.AddFriendsByFacebookIds(me.id, new List<string> { "fb2" }, c, e));
		// With Bob a friend through fb2, the friends-only query drops Cid and gives 250 and 200.
		Assert.Equal(new[] { 250, 200 }, Answer<LeaderboardScore<UserData>[]>(c => Boards.GetScores("weekly", 10, 0, true, null, c)).Select(s => s.value));

		// Removing the score brings weekly back to int.MinValue, and with fastest deleted an empty
		// criteria finds weekly alone.
		Boards.RemoveScore("weekly", me, Assert.Null);
		Assert.Equal(int.MinValue, Get<Dictionary<string, int>>((c, e) => Manager.GetAllScores(me, names, c, e))["weekly"]);
		Boards.DeleteLeaderboard("fastest", Assert.Null);
		Assert.Single(Answer<Leaderboard[]>(c => Boards.GetLeaderboardByCriteria(new Criteria(), c)));

		LeaguesConfiguration leagues = new LeaguesConfiguration { label = "LeaguesConfiguration" };
		// Ratings come from the profile property rating; Bronze spans 0 to 99 and pays 500 coins
		// to ranks 1 to 3, Silver spans 100 to 999.
		leagues.content.rating_property_name = "rating";
		leagues.content.leagues = new List<LeagueConfig>
		{
			new LeagueConfig { name = "Bronze", min_rating = 0, max_rating = 99, rewards = new List<LeagueConfig.RewardConfig> { new LeagueConfig.RewardConfig { rank_range_start = 1, rank_range_end = 3, items = new ItemsCollection { { "coins", 500 } } } } },
			new LeagueConfig { name = "Silver", min_rating = 100, max_rating = 999 }
		};
		Backend.AddResource(leagues);
		string ann = Backend.AddProfile(null, "Ann", new Dictionary<string, object> { { "rating", 500 } });
		Boards.SubmitLeagueScore(me.id, 120, null, Fail);
		Boards.SubmitLeagueScore(bob, 300, null, Fail);
		Boards.SubmitLeagueScore(ann, 400, null, Fail);
		// Ann's 400 is absent from the list for me: her rating of 500 puts her in Silver, as
		// GetLeagueInfo shows, leaving 300 (Bob) and 120 (me).
		Assert.Equal(new[] { 300, 120 }, Answer<LeaderboardScore<UserData>[]>(c => Boards.GetLeagueScores(me.id, 10, 0, null, c)).Select(s => s.value));
		Assert.Equal("Silver", Get<LeagueInfo>((c, e) => Boards.GetLeagueInfo(ann, c, e)).Data["name"]);
		Assert.Equal(500u, Get<LeaguesConfiguration>(Boards.GetLeagueRewards).content.leagues[0].rewards[0].items["coins"]);
	}

	[Fact]
	public void LeaderboardRewards_FromMessages_Claimed()
	{
		UserData me = SignIn();
		// With no reward messages the list is empty, and claiming an empty id list still succeeds.
		Assert.Empty(Get<LeaderboardReward[]>(Manager.GetLeaderboardRewards));
		Do((c, e) => Manager.ClaimLeaderboardRewards(new string[0], c, e));
		Boards.CreateLeaderboard("weekly", false, false, Assert.Null);
		string weekly = Answer<Leaderboard>(c => Boards.GetLeaderboard("weekly", c)).id;
		// LeaderboardReward carries its items under items and LeagueReward under attachments, both
		// naming the board by id; the league message with a null id and the plain welcome message
		// do not become listed rewards.
		Backend.SendMessage(me.id, new Message { body = "LeaderboardReward", properties = new Dictionary<string, object> { { "leaderboard_id", weekly }, { "rank", 2 }, { "items", new Dictionary<string, object> { { "coins", 50 } } } } });
		Backend.SendMessage(me.id, new Message { body = "LeagueReward", properties = new Dictionary<string, object> { { "leaderboard_id", weekly }, { "rank", 1 }, { "attachments", new Dictionary<string, object> { { "gems", 5 } } } } });
		Backend.SendMessage(me.id, new Message { body = "LeagueReward", properties = new Dictionary<string, object> { { "leaderboard_id", null } } });
		Backend.SendMessage(me.id, new Message { body = "Message: welcome", properties = new Dictionary<string, object>() });

		LeaderboardReward[] rewards = Get<LeaderboardReward[]>(Manager.GetLeaderboardRewards);
		Assert.Equal(new[] { "weekly", "weekly" }, rewards.Select(r => r.leaderboardName));
		Assert.Equal(new[] { 2, 1 }, rewards.Select(r => r.rank));
		Assert.Equal(50u, rewards[0].reward["coins"]);
		Assert.Equal(5u, rewards[1].reward["gems"]);
		Do((c, e) => Manager.ClaimLeaderboardRewards(rewards.Select(r => r.messageID).ToArray(), c, e));
		Assert.Equal(new ItemsCollection { { "coins", 50 }, { "gems", 5 } }, Get<ItemsCollection>(Provider.GetInventory));

		Do(Manager.GetAwaitingMessages);
		Assert.Contains("Message: welcome", Logs);
		// Only the welcome message remains, so the claimed messages and the league message with a
		// null id are gone, while GetAwaitingMessages logged the welcome text without removing it.
		Assert.Equal(new[] { "Message: welcome" }, Get<Message[]>(Provider.GetMyMessages).Select(m => m.body));
	}

	[Fact]
	public void DailyAndHourlyRewards()
	{
		Backend.Time = new DateTime(2030, 1, 7, 12, 0, 0);
		// The daily settings pay 10 then 20 coins on days 1 and 2, the hourly ones 5 chips on day
		// 1.
		Backend.AddResource(Rewards("ConfigurableDailyRewardSettings", 10, 20));
		Backend.AddResource(Rewards("ConfigurableHourlyRewardSettings", 5));
		UserDataManager manager = UserDataManager.Instance;
		Assert.Equal(2, ((List<object>)((Dictionary<string, object>)Get<Dictionary<string, object>>(Provider.GetDailyRewardConfig)["exact_rewards"])["rewards"]).Count);
		// Before any claim the day is 0 and the reward is due at once.
		Assert.Equal(0, Get<int>(Provider.GetDayInDailyRewards));
		Assert.Equal(TimeSpan.Zero, Get<TimeSpan>(Provider.GetTimeToNextDailyReward));
		Get<PeriodicReward>(Provider.ClaimDailyReward);
		Assert.Equal(1, Get<int>(Provider.GetDayInDailyRewards));
		Assert.Equal(TimeSpan.FromDays(1), Get<TimeSpan>(Provider.GetTimeToNextDailyReward));
		// Moving the clock one day makes the day-2 reward due, for 10 + 20 = 30 coins in all.
		Backend.Time = Backend.Time.Value.AddDays(1);
		Get<PeriodicReward>(Provider.ClaimDailyReward);
		Assert.Equal(30u, Get<ItemsCollection>(Provider.GetInventory)["coins"]);

		HourlyRewardManager hourly = new HourlyRewardManager();
		hourly.Initialize();
		Assert.True(hourly.AwaitingClaim());
		hourly.ClaimHourlyReward(Assert.Null);
		Assert.False(hourly.AwaitingClaim());
		// The next hourly reward is one hour after Backend.Time; the second claim inside that hour
		// pays nothing, so chips stay at 5.
		Assert.Equal(Backend.Time.Value.AddHours(1), Get<DateTime>(Provider.GetTimeToNextHourlyReward));
		hourly.ClaimHourlyReward(Assert.Null);
		Assert.Equal(5u, Get<ItemsCollection>(Provider.GetInventory)["chips"]);
		// A freeChipsResetTime one minute in the past makes the reward due again after Initialize.
		manager.userData.freeChipsResetTime = manager.GetCurrentTime().AddMinutes(-1).ToString();
		hourly.Initialize();
		Assert.True(hourly.AwaitingClaim());
	}

	[Fact]
	public void Inventory_Purchases_Catalogue_Settings_Time()
	{
		Backend.Time = new DateTime(2030, 1, 7, 12, 0, 0);
		Backend.AddResource(new Item { label = "ball" });
		Backend.AddResource(new Currency { label = "coins" });
		Backend.AddResource(new ItemPackage { label = "starter" });
		SignIn();
		// Settings are read before the file is added, so this first read is empty.
		Assert.Empty(Get<FileHandler[]>(Provider.GetSettings));
		Backend.AddFile("settings", "{\"lanes\":3}");
		// Trace: coins 100, gems 3 - 1 = 2, pin 2 - 2 = 0; removing 3 gems when 2 are held is
		// refused; the ball costs 30, leaving 70 coins and 1 ball.
		Do((c, e) => Provider.AddItem(new ItemsCollection { { "coins", 100 }, { "gems", 3 } }, c, e));
		Do((c, e) => Provider.AddItem("pin", 2, c, e));
		Do((c, e) => Provider.RemoveItem(new ItemsCollection { { "gems", 1 } }, c, e));
		Do((c, e) => Provider.RemoveItem("pin", 2, c, e));
		Assert.IsType<PreconditionFailedException>(Error(e => Provider.RemoveItem("gems", 3, null, e)));
		Do((c, e) => Provider.BuyItem("ball", new Price { { "coins", 30 } }, c, e));
		ItemsCollection items = Get<ItemsCollection>(Provider.GetInventory);
		Assert.Equal(new uint[] { 70, 2, 0, 1 }, new[] { items["coins"], items["gems"], items["pin"], items["ball"] });

		Assert.Equal("ball", Get<Item[]>(Provider.GetItems).Single().label);
		Assert.Equal("coins", Get<Currency[]>(Provider.GetCurrencies).Single().label);
		Assert.Equal("starter", Get<ItemPackage[]>(Provider.GetItemPackages).Single().label);
		FileHandler settings = Get<FileHandler[]>(Provider.GetSettings).Single();
		Assert.Equal(100, settings.DownloadProgress);
		Assert.Equal("{\"lanes\":3}", settings.Data["content"]);
		Assert.Equal(Backend.Time, Get<DateTime>(Manager.GetTime));
	}

	/// <summary>
	/// One day per amount, days counted from 1; labels containing Hourly pay chips, others coins,
	/// so Rewards(label, 10, 20) gives 10 coins on day 1 and 20 on day 2 for a daily label.
	/// </summary>
	static PeriodicRewardConfiguration Rewards(string label, params uint[] coins)
	{
		PeriodicRewardConfiguration configuration = new PeriodicRewardConfiguration { label = label };
		configuration.content.exact_rewards = new ExactRewardsConfiguration
		{
			rewards = coins.Select((amount, day) => new ExactReward { day = (uint)day + 1, items = new ItemsCollection { { label.Contains("Hourly") ? "chips" : "coins", amount } } }).ToList()
		};
		return configuration;
	}
}
