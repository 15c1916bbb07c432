using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// Signs the player in with Facebook and reads the player's and friends' profiles.
/// </summary>
public class FacebookDataProvider : GenericDataProvider<FacebookData>
{
	/// <summary>
	/// The component that hosts this provider.
	/// </summary>
	public MonoBehaviour gameObject;

	/// <summary>
	/// Initialises the Facebook SDK once; a Facebook session it finds counts as logged in.
	/// </summary>
	public void Init(Action callback, Action<Exception> error)
	{
		if (FB.IsInitialized)
		{
			callback();
			return;
		}
		FB.Init(() =>
		{
			isLoggedIn = FB.IsLoggedIn;
			callback();
		});
	}

	/// <summary>
	/// Shows Facebook's login dialog; name and password are not used.
	/// </summary>
	public override void Login(string name, string password, Action callback, Action<Exception> error)
	{
		Init(() =>
		{
			FB.LogInWithReadPermissions(new List<string> { "public_profile", "user_friends" }, result =>
			{
				if (result.Error != null)
				{
					error(new Exception(result.Error));
				}
				else if (result.ResultDictionary.ContainsKey("cancelled"))
				{
					error(new Exception("Facebook login cancelled"));
				}
				else
				{
					isLoggedIn = true;
					callback();
				}
			});
		}, error);
	}

	public override void Logout(Action callback)
	{
		FB.LogOut();
		isLoggedIn = false;
		if (callback != null)
		{
			callback();
		}
	}

	/// <summary>
	/// The logged-in user's profile and picture.
	/// </summary>
	public override void GetData(Action<FacebookData> callback, Action<Exception> error)
	{
		FB.API("/me?fields=id,name,gender", result =>
		{
			if (result.Error != null)
			{
				error(new Exception(result.Error));
				return;
			}
			FacebookData data = new FacebookData
			{
				id = result.ResultDictionary["id"] as string,
				name = result.ResultDictionary["name"] as string,
				isMale = (result.ResultDictionary["gender"] as string) == "male"
			};
			GetDataById(data.id, picture =>
			{
				data.sprite = picture.sprite;
				callback(data);
			}, error);
		});
	}

	/// <summary>
	/// A user's picture, which Facebook gives without a session.
	/// </summary>
	public void GetDataById(string facebookId, Action<FacebookData> callback, Action<Exception> error)
	{
		FB.API("/" + facebookId + "/picture?redirect=false", result =>
		{
			if (result.Error != null)
			{
				error(new Exception(result.Error));
				return;
			}
			Dictionary<string, object> picture = (Dictionary<string, object>)result.ResultDictionary["data"];
			callback(new FacebookData { id = facebookId, sprite = new Sprite { name = picture["url"] as string } });
		});
	}

	public FacebookCredentials GetCredentials()
	{
		AccessToken token = AccessToken.CurrentAccessToken;
		return token == null ? null : new FacebookCredentials { id = token.UserId, token = token.TokenString };
	}

	/// <summary>
	/// The Facebook ids of the user's friends who play the game.
	/// </summary>
	public void GetFriends(Action<List<string>> callback, Action<Exception> error)
	{
		GetFriends("/me/friends", friends => callback(friends.ConvertAll(friend => friend["id"] as string)), error);
	}

	/// <summary>
	/// The user's friends who don't play the game yet, each with "id" and "name".
	/// </summary>
	public void GetInvitableFriends(Action<List<Dictionary<string, object>>> callback, Action<Exception> error)
	{
		GetFriends("/me/invitable_friends", callback, error);
	}

	private void GetFriends(string query, Action<List<Dictionary<string, object>>> callback, Action<Exception> error)
	{
		FB.API(query, result =>
		{
			if (result.Error != null)
			{
				error(new Exception(result.Error));
				return;
			}
			List<Dictionary<string, object>> friends = new List<Dictionary<string, object>>();
			foreach (object friend in (List<object>)result.ResultDictionary["data"])
			{
				friends.Add((Dictionary<string, object>)friend);
			}
			callback(friends);
		});
	}

	public void ActivateApp()
	{
		Init(FB.ActivateApp, null);
	}

	/// <summary>
	/// The friend's picture, or null when Facebook gives none.
	/// </summary>
	public void GetFriendAvatar(Dictionary<string, object> friendData, Action<Sprite> callback)
	{
		GetDataById(friendData["id"] as string, data => callback(data.sprite), e => callback(null));
	}

	/// <summary>
	/// Facebook's app-request dialog to the given users.
	/// </summary>
	public void InviteFriend(string message, List<string> toIds, FacebookDelegate<IAppRequestResult> callback)
	{
		FB.AppRequest(message, toIds, callback);
	}
}
