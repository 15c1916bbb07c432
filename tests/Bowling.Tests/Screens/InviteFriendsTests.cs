using System.Collections.Generic;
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

	static InviteFriendItemUI Row(RewardCenterScreen screen, string id, string name)
	{
		InviteFriendItemUI row = Ui<InviteFriendItemUI>(screen.scrollRect.transform);
		row.friendName = Ui<Text>(row.transform);
		row.avatar = Ui<Image>(row.transform);
		row.reward = Ui<Text>(row.transform);
		row.InitData(new Dictionary<string, object> { { "id", id }, { "name", name } }, screen.inviteReward);
		return row;
	}

	[Fact]
	public void Invites_SentGrantsAndRecordsTheId_CancelledOrFailedNeither_FriendLaterQueued_TestFacebook()
	{
		TestUsers.Add("fb2", "Bob", "male", "t2", false);
		TestUsers.Add("fb1", "Ann", "female", "t1", false, "fb2");
		TestUsers.SignInAs = "fb1";
		Do(Manager.LoginWithFacebook);
		RewardCenterScreen screen = new GameObject("RewardCenter").AddComponent<RewardCenterScreen>();
		screen.scrollRect = Ui<ScrollRect>(screen.transform);
		screen.inviteReward = 100;
		InviteFriendItemUI bob = Row(screen, "fb2", "Bob");
		Assert.Equal("Bob", bob.friendName.text);
		Assert.Equal("100", bob.reward.text);
		Assert.Equal("https://graph.facebook.com/fb2/picture", bob.avatar.sprite.name);

		TestUsers.CancelDialogs = true;
		bob.InviteFriend();
		Row(screen, "fb9", "Gone").InviteFriend();
		Assert.Contains("Invalid recipient", Logs);
		Assert.Empty(Users.userData.invitedFriends);
		Assert.False(Users.inventory.items.ContainsKey("soft"));

		TestUsers.CancelDialogs = false;
		bob.InviteFriend();
		Assert.Equal(new[] { "fb2" }, Users.userData.invitedFriends);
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
