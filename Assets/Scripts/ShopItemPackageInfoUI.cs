/*
 * Shop card for an item package. InitData builds one row per added value, binds the price UI to
 * the first price and, for single-item packages with a multiplier above 1, shows a bonus badge.
 * The body is then sized in a coroutine a frame later. Buying checks the currency, removes the
 * price, saves, then grants the quantities scaled by the multiplier. The loading popup spans
 * removal and grant, and a failed grant gives the payment back.
 */
using System.Collections;
using System.Collections.Generic;
using Belvinia.Entities;
using static Belvinia.Entities.Inventory;
using UnityEngine;
using UnityEngine.UI;

public class ShopItemPackageInfoUI : MonoBehaviour
{
	public GameObject buy;

	public ShopScreen shopScreen;
	public PriceItemUI priceUI;
    public RectTransform body;
    public RectTransform verticalBody;
    public RectTransform tab;

    public GameObject discount;
	public Text discountText;
	public Text previousAmount;

	/// <summary>
	/// Set by InitData and read by SetBodySize to add 50 extra units of height for the badge
	/// layout.
	/// </summary>
	private bool discountedPurchase;

	public Transform itemPackageItems;
	public Transform itemPackageSingleItem;

    /// <summary>
    /// Fixed padding added below the measured vertical body height.
    /// </summary>
    const float extraItemsSpace = 100;

	public Text name;

	private ItemPackageData itemPackage;

	public void InitData(ItemPackageData itemPackage, ShopScreen shopScreen)
	{
		this.itemPackage = itemPackage;
		this.shopScreen = shopScreen;
		if (string.IsNullOrEmpty(itemPackage.packageName))
		{
			name.text = "Powerup Pack";
		}
		else
		{
			name.text = Localization.Localize(itemPackage.packageName);
		}

		List<ShopItemPackageSingleUI> spawnedObjects = new List<ShopItemPackageSingleUI>();
		// addedValues and properties are paired by index, so properties needs at least as many
		// entries as addedValues.
		for (int i = 0; i < itemPackage.addedValues.Count; i++)
		{
			Transform itemRow = UnityEngine.Object.Instantiate<Transform>(itemPackageSingleItem);
			itemRow.SetParent(itemPackageItems);
			itemRow.localScale = Vector3.one;
			spawnedObjects.Add(itemRow.GetComponent<ShopItemPackageSingleUI>());
			spawnedObjects[i].InitData(itemPackage.addedValues[i], itemPackage.properties[i], itemPackage.discountMultiplier);
		}

		// The loop breaks after the first entry, so only the first price is shown.
		foreach (Price price in itemPackage.prices)
		{
			priceUI.InitPackageData(itemPackage, price, shopScreen);
			break;
		}

		// For a multiplier of 1.25 the badge reads "+25%" and the previous amount shows the base
		// quantity, while the row shows the scaled amount.
		if (itemPackage.addedValues.Count == 1 && itemPackage.discountMultiplier > 1)
		{
			discount.SetActive(true);
			discountText.text = string.Format("+{0}%", ((itemPackage.discountMultiplier - 1) * 100f).ToString("0.##"));
			previousAmount.gameObject.SetActive(true);
			previousAmount.text = itemPackage.addedValues[0].quantity.ToString("N0");
			this.discountedPurchase = true;

			Text amountText = spawnedObjects[0].amountText;
			// Reparenting under the row's amount text places the previous amount 15 units above
			// the scaled amount.
			this.previousAmount.transform.SetParent(amountText.transform);
			this.previousAmount.rectTransform.anchoredPosition = new Vector2(0, 15);
		}
        spawnedObjects.Clear();
        StartCoroutine(SetBodySize());
    }

    IEnumerator SetBodySize()
    {
        // Waiting one frame lets the spawned rows join the layout. ForceUpdateCanvases then makes
        // the vertical body's size current before it is read.
        yield return null;
        Canvas.ForceUpdateCanvases();
        if (this.discountedPurchase)
        {
            body.sizeDelta = new Vector2(body.sizeDelta.x, verticalBody.sizeDelta.y + extraItemsSpace + 50f);
        }
        else
        {
            body.sizeDelta = new Vector2(body.sizeDelta.x, verticalBody.sizeDelta.y + extraItemsSpace);
        }
        // Minimum height is the body plus tab height scaled by the tab's y scale; body 400, tab
        // 100 and scale 0.8 give 400.
        gameObject.GetComponent<LayoutElement>().minHeight = (body.sizeDelta.y + tab.sizeDelta.y) * tab.localScale.y;
        // The card is made fully opaque only here, after its size is set.
        gameObject.GetComponent<CanvasGroup>().alpha = 1;
    }

	public string GetType()
	{
		return itemPackage.type;
	}

	public void OnBuyClick()
	{
		// Only the first price is charged, and only its first currency key and amount.
		Price price = itemPackage.prices[0];

		string key = string.Empty;
		uint value = 0;

		foreach (KeyValuePair<string, uint> current in price)
		{
			key = current.Key;
			value = current.Value;
			break;
		}

		if (price == null)
		{
			return;
		}

		if (!Singleton<UserDataManager>.Instance.inventory.CanBuyItem(price))
		{
			PopupManager.Instance.ShowMessagePopup(false, Localization.Localize("POPUP_SHOP_NOT_ENOUGH_CURRENCY_TITLE"), Localization.Localize("POPUP_SHOP_NOT_ENOUGH_CURRENCY_DESC"), new System.Action(() => {
				return;
			}), null);

			return;
		}

		PopupManager.Instance.ShowLoadingPopup(false, string.Empty);

		// On success the data is saved before the grant. On failure the error is logged and the
		// loading popup is hidden.
		Singleton<UserDataManager>.Instance.inventory.RemoveItem(key, value, GlobalConst.sShopSceneName,
			() =>
			{
				Singleton<UserDataManager>.Instance.SaveData(true);
				GrantPackageItems(key, value);
			},
			(ex) =>
			{
				Debug.LogError(ex.ToString());

				PopupManager.Instance.HideLoadingPopup();
			}
		);
	}

	private void GrantPackageItems(string paidKey, uint paidValue)
	{
		ItemsCollection itemsCollection = new ItemsCollection();
		// Each quantity is multiplied and truncated to uint, so 10 × 1.25 = 12.5 grants 12. A
		// repeated item_label makes Add throw.
		for (int index = 0; index < itemPackage.addedValues.Count; index++)
		{
			AddedValue meta = itemPackage.addedValues[index];
			(itemsCollection as Dictionary<string, uint>).Add(meta.item_label, (uint)(meta.quantity * itemPackage.discountMultiplier));
		}

		Singleton<UserDataManager>.Instance.inventory.AddItem(itemsCollection, GlobalConst.sShopSceneName,
			() =>
			{
				Singleton<UserDataManager>.Instance.SaveData(true);
				PopupManager.Instance.HideLoadingPopup();

				// Refreshes every card so ownership and currency changes show.
				shopScreen.UpdateAll();
			},
			(ex) =>
			{
				Debug.LogError(ex.ToString());

				// The grant failed, so the currency paid in OnBuyClick is given back.
				Singleton<UserDataManager>.Instance.inventory.AddItem(new ItemsCollection { { paidKey, paidValue } }, GlobalConst.sShopSceneName,
					() => Singleton<UserDataManager>.Instance.SaveData(true), refundError => Debug.LogError(refundError.ToString()));
				PopupManager.Instance.HideLoadingPopup();
			}
		);
	}

}
