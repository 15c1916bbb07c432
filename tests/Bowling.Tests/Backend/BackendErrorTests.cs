/*
 * Checks that the backend refuses bad, unauthorised or repeated requests with the expected
 * exception type and leaves accounts, profiles and inventory as they were. Most tests sign in and
 * run one call through Error, which gives the call an error callback and returns the exception it
 * got. They then read state back to confirm nothing changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belvinia;
using Belvinia.Entities;
using Belvinia.Services;
using Facebook.Unity;
using Xunit;
using static Belvinia.Entities.Inventory;

public class BackendErrorTests : BackendTest
{
	[Fact]
	public void DeviceSignIn_EmailTakenWithAnotherPassword_RefusedUnlessThatPasswordIsGiven()
	{
		// The address is the device id plus "2" with dots swapped for underscores, under the
		// password another; the device sign-in is expected to meet this address and be refused.
		string name = GetUniqueId.GetDeviceUniqueId() + "2";
		string taken = Backend.AddAccount(name.Replace(".", "_") + "@selrolor.example", "another");
		Assert.IsType<InvalidArgumentException>(Error(e => Manager.Login(null, e)));
		Assert.Null(Account);
		Assert.False(Manager.isConnected);
		// Signing in with that address and its own password still gives the account made above.
		Do((c, e) => Provider.Login(name, "another", c, e));
		Assert.Equal(taken, Account);
	}

	[Fact]
	public void FacebookSignIn_Cancelled_KeepsTheDeviceSession()
	{
		// SignInAs stays unset here, unlike the service tests; the Facebook sign-in must fail
		// while the device account stays current.
		TestUsers.Add("fb1", "Ann", "female", "t1", false);
		Do(Manager.Login);
		string device = Account;
		Error(e => Manager.LoginWithFacebook(null, e));
		Assert.Equal(device, Account);
		Assert.False(Manager.isFacebookConnected);
	}

	[Fact]
	public void Requests_WithoutSession_Refused()
	{
		Exception error = null;
		Boards.CreateLeaderboard("weekly", false, false, e => error = e);
		Assert.IsType<IllegalSessionException>(error);
	}

	[Fact]
	public void SavingAnotherAccountsProfile_Refused()
	{
		string zed = Backend.AddProfile(Backend.AddAccount("zed@example", "pw"), "Zed", null);
		UserData me = SignIn();
		// Pointing the signed-in profile data at Zed's id makes the save target another account;
		// the read by id afterwards shows Zed's name unchanged.
		me.id = zed;
		Assert.IsType<IllegalAccessException>(Error(e => Manager.SaveProfile(me, 0, null, e)));
		Criteria criteria = new Criteria();
		criteria.Filters.AddSimpleValueFilter("id", zed);
		Assert.Equal("Zed", Get<UserData[]>((c, e) => Provider.GetUsersDataByCriteria(criteria, c, e)).Single().name);
	}

	[Fact]
	public void FriendsScores_BeforeFriendsAreSynchronised_Refused()
	{
		SignIn();
		Boards.CreateLeaderboard("weekly", false, false, Assert.Null);
		Exception error = null;
		// The fourth argument asks for friends only; before friends are synchronised there is no
		// relation id, and the exact message text is compared.
		Boards.GetScores("weekly", 10, 0, true, null, (scores, e) => error = e);
		Assert.Equal("relation ID Is empty", error.Message);
	}

	[Fact]
	public void Scores_OfAMissingLeaderboard_AreAnErrorNotANoScore()
	{
		UserData me = SignIn();
		// Both success callbacks fail the test if called, so a missing board must answer as an
		// error, never as a score.
		Error(e => Manager.GetAllScores(me, new List<string> { "missing" }, scores => Assert.Fail("answered"), e));
		Error(e => Boards.SubmitScoreByLeaderboardName("missing", me.id, 5, score => Assert.Fail("answered"), e));
	}

	[Fact]
	public void League_WithoutConfiguration_NotFound()
	{
		UserData me = SignIn();
		Assert.IsType<UndefinedObjectException>(Error(e => Boards.GetLeagueInfo(me.id, null, e)));
	}

	[Fact]
	public void ClaimedReward_CannotBeClaimedAgain()
	{
		UserData me = SignIn();
		// The first claim by the message id succeeds and the second is refused as undefined.
		Backend.SendMessage(me.id, new Message { body = "LeaderboardReward" });
		string[] ids = { Get<Message[]>(Provider.GetMyMessages).Single().id };
		Do((c, e) => Manager.ClaimLeaderboardRewards(ids, c, e));
		Assert.IsType<UndefinedObjectException>(Error(e => Manager.ClaimLeaderboardRewards(ids, null, e)));
	}

	[Fact]
	public void DailyReward_BeforeTheResetTime_RefusedWith400()
	{
		PeriodicRewardConfiguration daily = new PeriodicRewardConfiguration { label = "ConfigurableDailyRewardSettings" };
		daily.content.exact_rewards = new ExactRewardsConfiguration { rewards = new List<ExactReward> { new ExactReward { day = 1, items = new ItemsCollection { { "coins", 10 } } } } };
		Backend.AddResource(daily);
		SignIn();
		Get<PeriodicReward>(Provider.ClaimDailyReward);
		// The second claim at the same time gets status 400, and coins stay at the 10 the first
		// claim paid.
		Assert.Equal(400u, Assert.IsType<InvalidArgumentException>(Error(e => Provider.ClaimDailyReward(null, e))).Status);
		Assert.Equal(10u, Get<ItemsCollection>(Provider.GetInventory)["coins"]);
	}

	[Fact]
	public void Purchase_ShortOfOneCurrency_TakesNothing()
	{
		SignIn();
		Do((c, e) => Provider.AddItem("coins", 20, c, e));
		// The 20 coins cover 15, but no gems are held, so the whole purchase fails: coins stay at
		// 20 and no ball is added.
		Assert.IsType<PreconditionFailedException>(Error(e => Provider.BuyItem("ball", new Price { { "coins", 15 }, { "gems", 1 } }, null, e)));
		ItemsCollection items = Get<ItemsCollection>(Provider.GetInventory);
		Assert.Equal(20u, items["coins"]);
		Assert.False(items.ContainsKey("ball"));
	}

	[Fact]
	public void SettingsFile_WithoutContent_NotFound()
	{
		Backend.AddResource(new FileHandler { label = "settings" });
		SignIn();
		Assert.IsType<UndefinedObjectException>(Error(e => Provider.GetSettings(null, e)));
	}
}
