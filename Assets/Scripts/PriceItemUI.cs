using System.Collections.Generic;
using Belvinia.Entities;
using UnityEngine;
using UnityEngine.UI;
using static Belvinia.Entities.Inventory;

/// <summary>
/// One price of a shop entry: its amount and currency icon (Resources/CurrencyIcons/<currency>).
/// An item's price row buys one of the item with it; a package is bought by its own buy button.
/// A price holds one currency.
/// </summary>
public class PriceItemUI : MonoBehaviour
{
	public Text amountText;
	public Image icon;

	private BowlingData.ItemData item;
	private string currency;
	private uint amount;
	private ShopScreen shopScreen;

	public void InitData(BowlingData.ItemData item, Price price, ShopScreen shopScreen)
	{
		this.item = item;
		InitPackageData(null, price, shopScreen);
	}

	public void InitPackageData(ItemPackageData itemPackage, Price price, ShopScreen shopScreen)
	{
		this.shopScreen = shopScreen;
		foreach (KeyValuePair<string, uint> cost in price)
		{
			currency = cost.Key;
			amount = cost.Value;
		}
		amountText.text = amount.ToString("N0");
		Sprite currencyIcon = Resources.Load<Sprite>("CurrencyIcons/" + currency);
		if (currencyIcon != null)
		{
			icon.sprite = currencyIcon;
		}
	}

	public void OnBuyClick()
	{
		SoundManager.Instance.PlaySound(SoundManager.ESound.ButtonTap);
		BowlingInventoryData inventory = Singleton<UserDataManager>.Instance.inventory;
		if (!inventory.CanBuyItem(new Price { { currency, amount } }))
		{
			PopupManager.Instance.ShowMessagePopup(false, Localization.Localize("POPUP_SHOP_NOT_ENOUGH_CURRENCY_TITLE"), Localization.Localize("POPUP_SHOP_NOT_ENOUGH_CURRENCY_DESC"));
			return;
		}
		PopupManager.Instance.ShowLoadingPopup(false, string.Empty);
		inventory.RemoveItem(currency, amount, GlobalConst.sShopSceneName, () =>
		{
			inventory.AddItem(new ItemsCollection { { item.id, 1 } }, GlobalConst.sShopSceneName, () =>
			{
				Singleton<UserDataManager>.Instance.SaveData(true);
				PopupManager.Instance.HideLoadingPopup();
				shopScreen.UpdateAll();
			}, e =>
			{
				// The grant failed, so the currency paid is given back.
				inventory.AddItem(new ItemsCollection { { currency, amount } }, GlobalConst.sShopSceneName, () => Singleton<UserDataManager>.Instance.SaveData(true), Failed);
				Failed(e);
			});
		}, Failed);
	}

	private void Failed(System.Exception e)
	{
		Debug.LogError(e.ToString());
		PopupManager.Instance.HideLoadingPopup();
	}
}
