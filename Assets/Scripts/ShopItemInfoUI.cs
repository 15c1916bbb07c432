/*
 * Shop card for one item. InitData fills the name, icon, price rows, ball stats and required
 * level, then calls UpdateData. UpdateData picks the action shown from the player's level,
 * ownership, the item's shop type and the current ball. Selecting sets the current ball and asks
 * the shop screen to refresh every card.
 */
using UnityEngine;
using UnityEngine.UI;
using Belvinia.Entities;

public class ShopItemInfoUI : MonoBehaviour
{
	public GameObject inUse;
	public GameObject buy;
	public GameObject select;
	public GameObject playSlots;
	public GameObject locked;

	public ShopScreen shopScreen;
	public GameObject priceContainer;
	public GameObject pricePrefab;

	public ShopItemInfoStats itemStats;

	public Text name;
	public Image image;
	public Text description;
	public Text requiredLevel;

	private BowlingData.ItemData item;

	public void InitData(BowlingData.ItemData item, ShopScreen shopScreen)
	{
		this.item = item;
		this.shopScreen = shopScreen;

		// The ball branch below sets the name again, so a ball's localized display name wins over
		// the raw name.
		name.text = item.name;
		if (item.itemType == BowlingInventoryData.POWER_UP)
		{
			name.text = Localization.Localize(item.properties.displayName);
		}

		Sprite resource = Resources.Load<Sprite>("ShopItemIcons/" + item.image);
		if (resource != null)
			image.sprite = resource;

		// Each price adds its own row; a null price list leaves the container empty.
		if (item.prices != null)
		{
			foreach (Price price in item.prices)
			{
				AddPriceItem(price);
			}
		}

		if (item.itemType == "ball")
		{
			BallProperty bp = (BallProperty)item.properties;
			itemStats.UpdateStats(bp.massGrade, bp.speedGrade, bp.controlGrade);
			name.text = Localization.Localize(bp.displayName);
		}

		requiredLevel.text = string.Format(Localization.Localize("SHOP_LEVEL_REQ"), item.requiredLevel.ToString());

		UpdateData();
	}

	public void AddPriceItem(Price price)
	{
		PriceItemUI priceItem = UnityEngine.Object.Instantiate<GameObject>(pricePrefab).GetComponent<PriceItemUI>();
		priceItem.transform.SetParent(priceContainer.transform);

		// The row gets the item and the shop screen so it can handle buying with that price.
		priceItem.InitData(item, price, shopScreen);
	}

	public void UpdateData()
	{
		UserData user = Singleton<UserDataManager>.Instance.userData;
		BowlingInventoryData inventory = Singleton<UserDataManager>.Instance.inventory;

		// Every state is switched off first, so repeated calls after a purchase or selection show
		// only the current state.
		inUse.SetActive(false);
		buy.SetActive(false);
		select.SetActive(false);
		playSlots.SetActive(false);
		locked.SetActive(false);

		if (item.requiredLevel <= user.GetLevel().level)
		{
			// Power-ups never show Select even when owned. They fall through to the special-shop
			// or Buy branches.
			if (inventory.items.ContainsKey(item.id) && inventory.items[item.id] > 0 && item.itemType != BowlingInventoryData.POWER_UP)
			{
				select.SetActive(true);
			}
			else if (item.properties.shopType == SHOP_TYPES.SPECIAL)
			{
				playSlots.SetActive(true);
			}
			else
			{
				buy.SetActive(true);
			}
		}
		else
		{
			buy.SetActive(false);
			locked.SetActive(true);
		}

		// Being the current item replaces Select with In Use; the id is compared whatever the item
		// type.
		if (user.currentBowlId == item.id)
		{
			select.SetActive(false);
			inUse.SetActive(true);
		}
	}

	public void OnSelectClick()
	{
		SoundManager.Instance.PlaySound(SoundManager.ESound.ButtonTap);

		// Any item id is stored as the current ball here. UpdateAll then redraws the cards so In
		// Use moves to this one.
		Singleton<UserDataManager>.Instance.userData.currentBowlId = item.id;

		shopScreen.UpdateAll();
	}

	public void OnPlaySlotsClick()
	{
		shopScreen.LoadSlots();
	}


}
