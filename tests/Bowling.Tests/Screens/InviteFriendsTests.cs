using Facebook.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class InviteFriendsTests : ScreenTest
{
	static void SignInToFacebook(string id)
	{
		FB.LogOut();
		TestUsers.SignInAs = id;
		FB.LogInWithReadPermissions(null, result => { });
	}

	// The reward center as its scene wires it, started.
	static RewardCenterScreen Screen()
	{
		RewardCenterScreen screen = new GameObject("RewardCenter").AddComponent<RewardCenterScreen>();
		screen.scrollRect = Ui<ScrollRect>(screen.transform);
		screen.friendsContent = Ui<Transform>(screen.scrollRect.transform);
		screen.inviteReward = 100;
		InviteFriendItemUI row = screen.inviteFriendPrefab = Prefab("InviteFriend").AddComponent<InviteFriendItemUI>();
		row.friendName = Ui<Text>(row.transform);
		row.avatar = Ui<Image>(row.transform);
		row.reward = Ui<Text>(row.transform);
		Host.RunFrame();
		return screen;
	}

	[Fact]
	public void RewardCenter_ListsFriendsWhoDontPlay_InviteSentGrantsAndRecordsTheId_CancelledOrFailedNeither_FriendLaterQueued_TestFacebook()
	{
		TestUsers.Add("fb2", "Bob", "male", "t2", false);
		TestUsers.Add("fb3", "Cy", "male", "t3", false);
		TestUsers.Add("fb4", "Di", "female", "t4", true);
		TestUsers.Add("fb1", "Ann", "female", "t1", false, "fb2", "fb3", "fb4");
		TestUsers.SignInAs = "fb1";
		Do(Manager.LoginWithFacebook);
		RewardCenterScreen screen = Screen();
		Transform list = screen.friendsContent;
		Assert.Equal(2, list.childCount);
		InviteFriendItemUI bob = Row<InviteFriendItemUI>(list, 0);
		Assert.Equal("Bob", bob.friendName.text);
		Assert.Equal("Cy", Row<InviteFriendItemUI>(list, 1).friendName.text);
		Assert.Equal("100", bob.reward.text);
		Assert.Equal("https://graph.facebook.com/fb2/picture", bob.avatar.sprite.name);

		TestUsers.CancelDialogs = true;
		bob.InviteFriend();
		Assert.Empty(Users.userData.invitedFriends);
		FB.LogOut();
		bob.InviteFriend();
		Assert.Contains("Not logged in", Logs);
		Assert.Equal(0, Screen().friendsContent.childCount);
		Assert.Contains(Logs, log => log.Contains("active access token"));
		Assert.Empty(Users.userData.invitedFriends);
		Assert.False(Users.inventory.items.ContainsKey("soft"));

		SignInToFacebook("fb1");
		TestUsers.CancelDialogs = false;
		bob.InviteFriend();
		Assert.Equal(new[] { "fb2" }, Users.userData.invitedFriends);
		Assert.Equal(new[] { "fb2" }, Get<UserData>(Manager.GetProfile).invitedFriends);
		Assert.Equal(100u, Users.inventory.items["soft"]);

		SignInToFacebook("fb2");
		SignInToFacebook("fb1");
		Do((c, e) => Manager.OnFacebookConnected(Users.userData, c, e));
		Assert.Equal(new[] { "fb2" }, Users.userData.friendsLoginReward);

		screen.scrollRect.verticalNormalizedPosition = 0.3f;
		Ui<InviteFriendScroll>(screen.transform).rs = screen;
		screen.GetComponentsInChildren<InviteFriendScroll>()[0].OnEndDrag(new PointerEventData());
		Assert.Equal(1f, screen.scrollRect.verticalNormalizedPosition);

		TestFacebook test = Ui<TestFacebook>(screen.transform);
		test.image = Ui<Image>(test.transform);
		Host.RunFrame();
		test.InitFB();
		Assert.Equal("https://graph.facebook.com/fb1/picture", test.image.sprite.name);
	}
}
