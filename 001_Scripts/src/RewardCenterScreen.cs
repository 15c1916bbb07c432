using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Belvinia.Entities.Inventory;

/// <summary>
/// The reward center: its scrolling list (invite rows among it) and the soft-currency reward of an
/// invite sent.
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

	private void Awake()
	{
		Instance = this;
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
