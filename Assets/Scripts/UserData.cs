using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's profile data.
/// </summary>
public class UserData : BelviniaData
{
	public bool newProfile;
	public bool isMale;
	public Sprite picture;
	public string facebookId;
	public List<string> facebookFriends = new List<string>();
	public List<string> invitedFriends = new List<string>();
	public List<string> friendsLoginReward = new List<string>();
	public Dictionary<string, LadderData> ladders = new Dictionary<string, LadderData>();
	public string freeChipsResetTime;

	// Amounts bought with real money, by currency.
	public int SCPurchased;
	public int HCPurchased;
	public int minigamesPurchased;
	public int level = 1;
	public string currentBowlId;

	/// <summary>
	/// The item of currentBowlId, the items config's first ball while none is selected.
	/// </summary>
	public BowlingData.ItemData currentBowl
	{
		get
		{
			ItemsDataConfig itemsData = Singleton<UserDataManager>.Instance.config.itemsData;
			return itemsData.GetItemData(currentBowlId) ?? itemsData.items.Find(item => item.itemType == "ball");
		}
	}

	public int crowns;
	public int BMFreeStartCounter;
	public List<int> BMScores = new List<int>();
	public List<Quest> assignedQuests = new List<Quest>();

	public LevelData GetLevel()
	{
		LevelData levelData = new LevelData();
		levelData.level = level;
		return levelData;
	}
}
