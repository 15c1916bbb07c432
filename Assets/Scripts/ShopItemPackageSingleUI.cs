/*
 * One row of a package card: shows the discount-scaled amount and the item's shop icon.
 */
using Belvinia.Entities;
using UnityEngine;
using UnityEngine.UI;

public class ShopItemPackageSingleUI : MonoBehaviour
{
	public Text amountText;
	public Image image;

	public void InitData(AddedValue addedValue, ItemProperty property, double discountMultiplier)
	{
		// The cast to uint drops the fraction, so 7 × 1.5 = 10.5 shows as 10, matching the amount
		// granted.
		uint amount = (uint)((addedValue.quantity * discountMultiplier) / 1);
		this.amountText.text = amount.ToString("N0");
		Sprite resource = Resources.Load<Sprite>("ShopItemIcons/" + property.image);

		if (resource != null)
			image.sprite = resource;
	}
}
