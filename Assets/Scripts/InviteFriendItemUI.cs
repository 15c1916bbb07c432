/*
 * Shows one friend in the invite list. InitData displays the name and reward and requests the
 * avatar asynchronously from the Facebook provider. InviteFriend sends an app request to this
 * friend's id. When the callback confirms the request was sent, it grants the reward through
 * RewardCenterScreen, records the id and saves. Errors and cancellations are only logged.
 */
using Facebook.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InviteFriendItemUI : MonoBehaviour
{
	public Text friendName;
	public Image avatar;
	public Text reward;

	private string id;

	private Action<Sprite> avatarCallback;

	public void InitData(Dictionary<string, object> friendData, uint inviteReward)
	{
		// The id is kept so the invite and the record of invited friends use this friend.
		this.id = (friendData["id"] as string);
		this.friendName.text = (friendData["name"] as string);
		this.reward.text = inviteReward.ToString();

		avatarCallback += SetAvatar;
		
		Singleton<DataProviders>.Instance.facebook.GetFriendAvatar(friendData, avatarCallback);
	}

	private void SetAvatar(Sprite pictureSprite)
	{
		// The avatar check skips the update if the Image is gone by the time the callback arrives.
		// A null sprite leaves the placeholder in place.
		if (pictureSprite != null && avatar != null)
		{
			this.avatar.sprite = pictureSprite;
		}
	}

	public void InviteFriend()
	{
		List<string> toIds = new List<string>
		{
			this.id
		};
		Singleton<DataProviders>.Instance.facebook.InviteFriend("Play this game", toIds, new FacebookDelegate<IAppRequestResult>(AppRequestCallback));
		SoundManager.Instance.PlaySound(SoundManager.ESound.ButtonTap, 1f);
	}

	private void AppRequestCallback(IAppRequestResult result)
	{
		if (result.Error != null)
		{
			Debug.LogError(result.Error);
			return;
		}
		object value;
		// The "cancelled" key is checked first. Only a "request" key in the result counts as a
		// sent invite.
		if (result.ResultDictionary.TryGetValue("cancelled", out value))
		{
			Debug.Log("Request cancelled");
		}
		else
		{
			if (result.ResultDictionary.TryGetValue("request", out value))
			{
				Debug.Log("Request sent");
				RewardCenterScreen.Instance.GetReward();
				// Invited friends are recorded by Facebook id and saved with the profile, where
				// OnFacebookConnected looks them up in a later session.
				Singleton<UserDataManager>.Instance.userData.invitedFriends.Add(this.id);
				Singleton<UserDataManager>.Instance.SaveData(true);
				Dictionary<string, string> properties = new Dictionary<string, string>
				{
					{
						"Platform",
						"Facebook"
					}
				};
			}
		}
	}

	private void OnDestroy()
	{
		avatarCallback -= SetAvatar;
	}
}
