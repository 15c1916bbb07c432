/*
 * Renders one line of a store card: the amount after the multiplier, truncated and formatted with
 * separators, plus an icon picked by currency id from slots 0 to 2 of currencyIcons. Other ids
 * keep the current sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class IAPSingleItemUI : MonoBehaviour
{
	public Text amountText;
	public Image icon;
	public Sprite[] currencyIcons;

	public void InitData(IAPItemProperty itemProperty)
	{
		uint amount = (uint)(itemProperty.amount * itemProperty.discountMultiplier);
		amountText.text = amount.ToString("N0");
		string id = itemProperty.itemID;
		if (id == BowlingInventoryData.SOFT_CURRENCY)
		{
			icon.sprite = currencyIcons[0];
		}
		else if (id == BowlingInventoryData.HARD_CURRENCY)
		{
			icon.sprite = currencyIcons[1];
		}
		else if (id == BowlingInventoryData.MINIGAME_CURRENCY)
		{
			icon.sprite = currencyIcons[2];
		}

	}
}
