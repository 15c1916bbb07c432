using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Belvinia.Entities.Inventory;

/// <summary>
/// The reward center: its scrolling list (invite rows among it, one per Facebook friend who doesn't
/// play yet) and the soft-currency reward of an invite sent.
/// </summary>
public class RewardCenterScreen : MonoBehaviour
{
	public static RewardCenterScreen Instance
	{
		get;
		private set;
	}

	public ScrollRect scrollRect;
	public uint inviteReward;
	public InviteFriendItemUI inviteFriendPrefab;
	public Transform friendsContent;

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		Singleton<DataProviders>.Instance.facebook.GetInvitableFriends(friends =>
		{
			foreach (Dictionary<string, object> friendData in friends)
			{
				InviteFriendItemUI row = Instantiate(inviteFriendPrefab);
				row.transform.SetParent(friendsContent, false);
				row.InitData(friendData, inviteReward);
			}
		}, Debug.LogError);
	}

	/// <summary>
	/// Grants the invite reward into the inventory.
	/// </summary>
	public void GetReward()
	{
		ItemsCollection reward = new ItemsCollection();
		reward.Add(BowlingInventoryData.SOFT_CURRENCY, inviteReward);
		Singleton<UserDataManager>.Instance.inventory.AddItem(reward, SceneManager.GetActiveScene().name, delegate
		{
		}, delegate (System.Exception e)
		{
			Debug.LogError(e.ToString());
		});
	}

	public void ScrollUp()
	{
		scrollRect.verticalNormalizedPosition = 1f;
	}
}
