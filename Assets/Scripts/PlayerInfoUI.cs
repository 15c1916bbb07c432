using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A player's name and, when an inventory is given, the player's currencies.
/// </summary>
public class PlayerInfoUI : MonoBehaviour
{
	public Text playerName;
	public Text softCurrency;
	public Text hardCurrency;

	/// <summary>
	/// A null userData (no opponent, no profile yet) leaves the name as it is.
	/// </summary>
	public void UpdateData(UserData userData, BowlingInventoryData inventory)
	{
		if (userData != null)
		{
			playerName.text = userData.name;
		}
		if (inventory != null)
		{
			uint soft;
			inventory.items.TryGetValue(BowlingInventoryData.SOFT_CURRENCY, out soft);
			softCurrency.text = soft.ToString();
			hardCurrency.text = inventory.hardCurrency.ToString();
		}
	}
}
