using System.Collections.Generic;
using System.Linq;
using Belvinia.Entities;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Belvinia.Entities.Inventory;

public class ShopTests : ScreenTest
{
	static void Give(string id, uint amount) => Do((c, e) => Users.inventory.AddItem(new ItemsCollection { { id, amount } }, "test", c, e));

	static GameObject PricePrefab()
	{
		GameObject root = Prefab("Price");
		PriceItemUI price = root.AddComponent<PriceItemUI>();
		price.amountText = Ui<Text>(root.transform);
		price.icon = Ui<Image>(root.transform);
		return root;
	}

	static Image[] Points(Transform parent) => Enumerable.Range(0, 5).Select(i => Ui<Image>(parent)).ToArray();

	static ShopItemInfoUI Entry(ShopScreen shop, GameObject pricePrefab, string id)
	{
		ShopItemInfoUI entry = Ui<ShopItemInfoUI>(shop.transform);
		Transform t = entry.transform;
		entry.inUse = Off(t);
		entry.buy = Off(t);
		entry.select = Off(t);
		entry.playSlots = Off(t);
		entry.locked = Off(t);
		entry.priceContainer = Ui<Transform>(t).gameObject;
		entry.pricePrefab = pricePrefab;
		entry.itemStats = Ui<ShopItemInfoStats>(t, false);
		entry.itemStats.enabledPoint = new Sprite();
		entry.itemStats.weightStats = Points(t);
		entry.itemStats.speedStats = Points(t);
		entry.itemStats.handlingStats = Points(t);
		entry.name = Ui<Text>(t);
		entry.image = Ui<Image>(t);
		entry.requiredLevel = Ui<Text>(t);
		entry.InitData(Users.config.itemsData.items.Single(i => i.id == id), shop);
		return entry;
	}

	static string State(ShopItemInfoUI e) => string.Join(",", new[] { e.inUse, e.buy, e.select, e.playSlots, e.locked }.Where(g => g.activeSelf).Select(g => g == e.inUse ? "inUse" : g == e.buy ? "buy" : g == e.select ? "select" : g == e.playSlots ? "slots" : "locked"));

	static string[] Prices(ShopItemInfoUI e) => e.priceContainer.GetComponentsInChildren<PriceItemUI>().Select(p => p.amountText.text).ToArray();

	[Fact]
	public void ShopItems_ShowStatesStatsAndPrices_SelectEquips_PriceBuys()
	{
		Popups();
		Give("soft", 1000);
		Give("ball_basic", 1);
		ShopScreen shop = new GameObject("Shop").AddComponent<ShopScreen>();
		GameObject price = PricePrefab();
		ShopItemInfoUI basic = Entry(shop, price, "ball_basic"), thunder = Entry(shop, price, "ball_thunder");
		ShopItemInfoUI disco = Entry(shop, price, "ball_disco"), aim = Entry(shop, price, "powerup_aim");

		Assert.Equal(new[] { "select", "locked", "slots", "buy" }, new[] { basic, thunder, disco, aim }.Select(State));
		Assert.Equal(new[] { "Basic Ball", "Thunder Ball", "Aim" }, new[] { basic, thunder, aim }.Select(e => e.name.text));
		Assert.Equal("Level 5 required", thunder.requiredLevel.text);
		Assert.Equal(new[] { 2, 3, 5 }, new[] { basic.itemStats.weightStats, basic.itemStats.handlingStats, thunder.itemStats.speedStats }.Select(p => p.Count(i => i.sprite != null)));
		Assert.Equal(new[] { "500" }, Prices(basic));
		Assert.Equal(new[] { "5,000", "50" }, Prices(thunder));
		Assert.Empty(Prices(disco));

		basic.OnSelectClick();
		Assert.Equal("ball_basic", Users.userData.currentBowlId);
		Assert.Equal("inUse", State(basic));

		aim.priceContainer.GetComponentsInChildren<PriceItemUI>()[0].OnBuyClick();
		Assert.Equal(800u, Users.inventory.items["soft"]);
		Assert.Equal(1u, Users.inventory.items["powerup_aim"]);
		Assert.Equal("buy", State(aim));

		disco.OnPlaySlotsClick();
		Assert.Equal(GlobalConst.sSlots, SceneManager.GetActiveScene().name);
	}

	static ShopItemPackageInfoUI Package(ShopScreen shop, uint quantity, double multiplier, Price price)
	{
		GameObject row = Prefab("PackageItem");
		ShopItemPackageSingleUI single = row.AddComponent<ShopItemPackageSingleUI>();
		single.amountText = Ui<Text>(row.transform);
		single.image = Ui<Image>(row.transform);

		ShopItemPackageInfoUI package = Ui<ShopItemPackageInfoUI>(shop.transform);
		Transform t = package.transform;
		t.gameObject.AddComponent<LayoutElement>();
		t.gameObject.AddComponent<CanvasGroup>();
		package.buy = Ui<Transform>(t).gameObject;
		package.priceUI = Ui<PriceItemUI>(t);
		package.priceUI.amountText = Ui<Text>(t);
		package.priceUI.icon = Ui<Image>(t);
		package.body = Ui<RectTransform>(t);
		package.verticalBody = Ui<RectTransform>(t);
		package.tab = Ui<RectTransform>(t);
		package.discount = Off(t);
		package.discountText = Ui<Text>(t);
		package.previousAmount = Ui<Text>(t, false);
		package.itemPackageItems = Ui<Transform>(t);
		package.itemPackageSingleItem = row.transform;
		package.name = Ui<Text>(t);
		ItemPackageData data = new ItemPackageData { discountMultiplier = multiplier, prices = new List<Price> { price } };
		data.addedValues = new List<AddedValue> { new AddedValue { item_label = "powerup_aim", quantity = quantity } };
		data.properties = new List<ItemProperty> { Users.config.itemsData.items.Single(i => i.id == "powerup_aim").properties };
		package.InitData(data, shop);
		return package;
	}

	[Fact]
	public void Package_ShowsItemsAndDiscount_BuyingTakesCurrencyAndGrants_ShortCurrencyRefused()
	{
		PopupManager popups = Popups();
		Give("soft", 1000);
		ShopScreen shop = new GameObject("Shop").AddComponent<ShopScreen>();
		ShopItemPackageInfoUI package = Package(shop, 8, 1.25, new Price { { "soft", 300 } });
		Assert.Equal("Powerup Pack", package.name.text);
		Assert.Equal("10", package.itemPackageItems.GetComponentsInChildren<ShopItemPackageSingleUI>().Single().amountText.text);
		Assert.Equal("+25%", package.discountText.text);
		Assert.Equal("8", package.previousAmount.text);
		Assert.Equal("300", package.priceUI.amountText.text);

		package.OnBuyClick();
		Assert.Equal(700u, Users.inventory.items["soft"]);
		Assert.Equal(10u, Users.inventory.items["powerup_aim"]);
		Assert.Equal(10u, Get<ItemsCollection>(Provider.GetInventory)["powerup_aim"]);
		Assert.False(popups.loadingPopup.activeSelf);

		Package(shop, 1, 1, new Price { { "hard", 10 } }).OnBuyClick();
		Assert.True(popups.messagePopup.activeSelf);
		Assert.Equal("Not enough currency", popups.messageTitle.text);
		Assert.Equal(new Dictionary<string, uint> { { "soft", 700 }, { "powerup_aim", 10 } }, Users.inventory.items);
	}

	[Fact]
	public void CanBuyItem_NeedsEveryCurrencyOfThePrice_EqualIsEnough()
	{
		Give("soft", 100);
		Give("hard", 5);
		Assert.True(Users.inventory.CanBuyItem(new Price { { "soft", 100 }, { "hard", 5 } }));
		Assert.False(Users.inventory.CanBuyItem(new Price { { "soft", 100 }, { "hard", 6 } }));
		Assert.False(Users.inventory.CanBuyItem(new Price { { "minigame", 1 } }));
	}

	[Fact]
	public void RemoveItem_RefusedByTheBackend_KeepsItemsAndDoesNotCallBack()
	{
		Users.inventory.items["hard"] = 50;
		bool called = false;
		Assert.IsType<Belvinia.PreconditionFailedException>(Error(e => Users.inventory.RemoveItem("hard", 20, "test", () => called = true, e)));
		Assert.False(called);
		Assert.Equal(50u, Users.inventory.hardCurrency);
	}
}
