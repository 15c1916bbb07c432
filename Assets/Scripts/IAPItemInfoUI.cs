/*
 * Builds one store card. InitData fills the name, price and icon, spawns one IAPSingleItemUI row
 * per bundled item and shows a bonus badge when the first item carries a multiplier. A coroutine
 * then sizes the card after layout and reveals it. PurchaseItem opens a loading popup and starts
 * the purchase. After a successful purchase IAPStoreScreen calls AddItemToInventory on the
 * matching card, which grants the scaled amounts, updates the purchase counters, saves and
 * refreshes the header.
 */
using static Belvinia.Entities.Inventory;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IAPItemInfoUI : MonoBehaviour
{
	public Text name;
	public Text priceText;
	public Image image;
	public GameObject discount;
	public Text discountText;
	public Text previousAmount;

	private bool discountedPurchase;

	public RectTransform body;
	public RectTransform verticalBody;
	public RectTransform tab;
	public Transform iapItems;
	public Transform iapSingleItem;
	private const float extraItemsSpace = 50f;

	private IAPProperty property;

	public IAPItem iapItem
	{
		get;
		private set;
	}

	public void InitData(IAPProperty property, IAPItem item)
	{
		this.property = property;
		this.iapItem = item;

		this.name.text = Localization.Localize(property.name, new object[0]);
		this.priceText.text = this.iapItem.Price;

		// Icons come from Resources under IAPStoreIcons. If no sprite is found, the prefab's image
		// stays.
		Sprite itemIcon = Resources.Load<Sprite>("IAPStoreIcons/" + property.image);
		if (itemIcon != null)
		{
			this.image.sprite = itemIcon;
		}

		for (int i = 0; i < property.items.Length; i++)
		{
			Transform itemComponent = UnityEngine.Object.Instantiate<Transform>(this.iapSingleItem);
			itemComponent.SetParent(this.iapItems);
			itemComponent.localScale = Vector3.one;
			itemComponent.GetComponent<IAPSingleItemUI>().InitData(property.items[i]);
		}

		// Only the first item's multiplier is consulted, and packs never get a badge. Example: a
		// multiplier of 1.25 gives (0.25 * 100) formatted "0.##", so the badge reads "+25%", while
		// previousAmount shows the base amount before the bonus.
		if (property.type != CURRENCY_SHOP_TYPES.PACKS && property.items[0].discountMultiplier > 1d)
		{
			this.discount.SetActive(true);
			this.discountText.text = string.Format("+{0}%", ((property.items[0].discountMultiplier - 1.0) * 100.0).ToString("0.##"));
			previousAmount.gameObject.SetActive(true);
			previousAmount.text = property.items[0].amount.ToString("N0");
			discountedPurchase = true;
		}

		StartCoroutine(SetBodySize());
	}

	private IEnumerator SetBodySize()
	{
		// Waiting one frame lets the spawned rows enter the layout. ForceUpdateCanvases then
		// flushes the pending layout so verticalBody reports its final height.
		yield return null;
		Canvas.ForceUpdateCanvases();

		if (discountedPurchase)
		{
			// Discounted cards get 100 extra units instead of 50, making room for the badge and
			// the previous amount.
			this.body.sizeDelta = new Vector2(this.body.sizeDelta.x, this.verticalBody.sizeDelta.y + 100f);
		}
		else
		{
			this.body.sizeDelta = new Vector2(this.body.sizeDelta.x, this.verticalBody.sizeDelta.y + extraItemsSpace);
		}

		// Example: a body of 400, a tab of 100 and a tab Y scale of 0.8 give a minHeight of 400.
		this.GetComponent<LayoutElement>().minHeight = (this.body.sizeDelta.y + this.tab.sizeDelta.y) * this.tab.localScale.y;

		// The card is made visible only after it has been sized.
		GetComponent<CanvasGroup>().alpha = 1f;
	}

	public void PurchaseItem()
	{
		// This popup stays open until the grant callback or a purchase error closes it.
		PopupManager.Instance.ShowLoadingPopup(false, string.Empty);
		SoundManager.Instance.PlaySound(SoundManager.ESound.ButtonTap, 1f);
		Singleton<InAppManager>.Instance.PurchaseProduct(this.iapItem);
	}

	public void AddItemToInventory()
	{
		ItemsCollection itemsCollection = new ItemsCollection();
		for (int i = 0; i < property.items.Length; i++)
		{
			IAPItemProperty iapItemProperty = property.items[i];
			// The granted amount is truncated to uint: 1000 * 1.25 gives 1250, while 333 * 1.5 =
			// 499.5 gives 499.
			itemsCollection.Add(iapItemProperty.itemID, (uint)((double)iapItemProperty.amount * iapItemProperty.discountMultiplier));
		}
		if (itemsCollection.Count > 0)
		{
			// On success the callback closes the loading popup, adds each currency to its
			// purchased counter, saves and refreshes the store header. On failure it only closes
			// the popup and logs.
			Singleton<UserDataManager>.Instance.inventory.AddItem(itemsCollection, GlobalConst.sIAPStoreSceneName, delegate
			{
				PopupManager.Instance.HideLoadingPopup();
				foreach (KeyValuePair<string, uint> current in itemsCollection)
				{
					if (current.Key == BowlingInventoryData.SOFT_CURRENCY)
					{
						Singleton<UserDataManager>.Instance.IncreaseSCPurchased((int)current.Value);
					}
					else if (current.Key == BowlingInventoryData.HARD_CURRENCY)
					{
						Singleton<UserDataManager>.Instance.IncreaseHCPurchased((int)current.Value);
					}
					else if (current.Key == BowlingInventoryData.MINIGAME_CURRENCY)
					{
						Singleton<UserDataManager>.Instance.IncreaseMinigamesPurchased((int)current.Value);
					}
				}
				Singleton<UserDataManager>.Instance.SaveData(true, null);
				IAPStoreScreen.Instance.UpdatePlayerInfo();
			}, delegate (Exception e)
			{
				PopupManager.Instance.HideLoadingPopup();
				if (e != null)
				{
					Debug.LogError(e.ToString());
				}
			});
		}
	}
}
