/*
 * Drives the item shop: owned, locked, slot-only and buyable items, item packages from the
 * backend, equipping, buying and the currency checks of the inventory. Shop() gives 1000 soft
 * currency and registers two packages before building the screen, so the numbers in each test
 * start from there. Currency is given through the inventory's AddItem so that the backend holds it
 * too, which the tests compare against.
 */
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
	/// <summary>
	/// Grants through AddItem so that the backend inventory matches the local one.
	/// </summary>
	static void Give(string id, uint amount) => Do((c, e) => Users.inventory.AddItem(new ItemsCollection { { id, amount } }, "test", c, e));

	static GameObject PricePrefab()
	{
		GameObject root = Prefab("Price");
		PriceItemUI price = root.AddComponent<PriceItemUI>();
		price.amountText = Ui<Text>(root.transform);
		price.icon = Ui<Image>(root.transform);
		return root;
	}

	/// <summary>
	/// Five stat points per bar; a filled point is expected to get a sprite.
	/// </summary>
	static Image[] Points(Transform parent) => Enumerable.Range(0, 5).Select(i => Ui<Image>(parent)).ToArray();

	static GameObject EntryPrefab()
	{
		GameObject root = Prefab("ShopItem");
		ShopItemInfoUI entry = root.AddComponent<ShopItemInfoUI>();
		Transform t = root.transform;
		entry.inUse = Off(t);
		entry.buy = Off(t);
		entry.select = Off(t);
		entry.playSlots = Off(t);
		entry.locked = Off(t);
		entry.priceContainer = Ui<Transform>(t).gameObject;
		entry.pricePrefab = PricePrefab();
		entry.itemStats = Ui<ShopItemInfoStats>(t, false);
		entry.itemStats.enabledPoint = new Sprite();
		entry.itemStats.weightStats = Points(t);
		entry.itemStats.speedStats = Points(t);
		entry.itemStats.handlingStats = Points(t);
		entry.name = Ui<Text>(t);
		entry.image = Ui<Image>(t);
		entry.requiredLevel = Ui<Text>(t);
		return root;
	}

	/// <summary>
	/// Registers an item package on the fake backend, built from JSON the same way the SDK reads
	/// one.
	/// </summary>
	static void AddPackage(string json) => Belvinia.Services.Backend.AddResource(new ItemPackage { Data = (Dictionary<string, object>)Belvinia.JSONConverter.ToObject(json) });

	// The shop as the scene wires it, over two item packages of the server: 10 aim for 300 soft at
	// +20% named "Aim Pack", and 1 aim for 10 hard without properties.
	static ShopScreen Shop()
	{
		// The popups must exist before the shop reports a shortage through them.
		Popups();
		Give("soft", 1000);
		AddPackage("""{"properties":{"packageName":"Aim Pack","discountMultiplier":1.2},"content":{"items":[{"item_label":"powerup_aim","quantity":10}],"price":[{"soft":300}]}}""");
		AddPackage("""{"content":{"items":[{"item_label":"powerup_aim","quantity":1}],"price":[{"hard":10}]}}""");
		ShopScreen shop = new GameObject("Shop").AddComponent<ShopScreen>();
		shop.itemsContent = Ui<Transform>(shop.transform);
		shop.itemPrefab = EntryPrefab();
		shop.packagePrefab = PackagePrefab();
		// One frame lets the shop list its items followed by the two packages.
		Host.RunFrame();
		return shop;
	}

	/// <summary>
	/// Names which state objects are active, in the order inUse, buy, select, slots, locked, so a
	/// test can compare one string.
	/// </summary>
	static string State(ShopItemInfoUI e) => string.Join(",", new[] { e.inUse, e.buy, e.select, e.playSlots, e.locked }.Where(g => g.activeSelf).Select(g => g == e.inUse ? "inUse" : g == e.buy ? "buy" : g == e.select ? "select" : g == e.playSlots ? "slots" : "locked"));

	static string[] Prices(ShopItemInfoUI e) => e.priceContainer.GetComponentsInChildren<PriceItemUI>().Select(p => p.amountText.text).ToArray();

	[Fact]
	public void Shop_ListsItemsAndPackages_ShowsStatesStatsAndPrices_SelectEquips_PriceBuys()
	{
		// Owning ball_basic is what makes its state select instead of buy.
		Give("ball_basic", 1);
		Transform list = Shop().itemsContent;
		ShopItemInfoUI basic = Row<ShopItemInfoUI>(list, 0), thunder = Row<ShopItemInfoUI>(list, 1);
		ShopItemInfoUI disco = Row<ShopItemInfoUI>(list, 2), aim = Row<ShopItemInfoUI>(list, 3);
		ShopItemPackageInfoUI[] packages = { Row<ShopItemPackageInfoUI>(list, 4), Row<ShopItemPackageInfoUI>(list, 5) };
		// Four items come first and then the two packages; the package without properties gets the
		// name Powerup Pack.
		Assert.Equal(6, list.childCount);
		Assert.Equal(new[] { "Aim Pack", "Powerup Pack" }, packages.Select(p => p.name.text));
		Assert.Equal(new[] { "300", "10" }, packages.Select(p => p.priceUI.amountText.text));

		// One state per item: owned, level-locked, slot-only and buyable.
		Assert.Equal(new[] { "select", "locked", "slots", "buy" }, new[] { basic, thunder, disco, aim }.Select(State));
		Assert.Equal(new[] { "Basic Ball", "Thunder Ball", "Aim" }, new[] { basic, thunder, aim }.Select(e => e.name.text));
		Assert.Equal("Level 5 required", thunder.requiredLevel.text);
		// Filled points are counted by their set sprite: 2 for weight and 3 for handling on the
		// basic ball, and a full 5 for the thunder ball's speed.
		Assert.Equal(new[] { 2, 3, 5 }, new[] { basic.itemStats.weightStats, basic.itemStats.handlingStats, thunder.itemStats.speedStats }.Select(p => p.Count(i => i.sprite != null)));
		Assert.Equal(new[] { "500" }, Prices(basic));
		Assert.Equal(new[] { "5,000", "50" }, Prices(thunder));
		Assert.Empty(Prices(disco));

		basic.OnSelectClick();
		Assert.Equal("ball_basic", Users.userData.currentBowlId);
		Assert.Equal("inUse", State(basic));

		// Buying aim costs 200 soft (1000 − 800). A consumable stays buyable afterwards.
		aim.priceContainer.GetComponentsInChildren<PriceItemUI>()[0].OnBuyClick();
		Assert.Equal(800u, Users.inventory.items["soft"]);
		Assert.Equal(1u, Users.inventory.items["powerup_aim"]);
		Assert.Equal("buy", State(aim));

		// A slot-only item opens the slots scene.
		disco.OnPlaySlotsClick();
		Assert.Equal(GlobalConst.sSlots, SceneManager.GetActiveScene().name);
	}

	/// <summary>
	/// Builds the package template, whose row template shows one line per item of the package.
	/// </summary>
	static GameObject PackagePrefab()
	{
		GameObject row = Prefab("PackageItem");
		ShopItemPackageSingleUI single = row.AddComponent<ShopItemPackageSingleUI>();
		single.amountText = Ui<Text>(row.transform);
		single.image = Ui<Image>(row.transform);

		GameObject root = Prefab("Package");
		ShopItemPackageInfoUI package = root.AddComponent<ShopItemPackageInfoUI>();
		Transform t = root.transform;
		root.AddComponent<LayoutElement>();
		root.AddComponent<CanvasGroup>();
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
		return root;
	}

	[Fact]
	public void Package_ShowsItemsAndDiscount_BuyingTakesCurrencyAndGrants_ShortCurrencyRefused()
	{
		// Rows 4 and 5 are the 300-soft package and the 10-hard package.
		Transform list = Shop().itemsContent;
		PopupManager popups = PopupManager.Instance;
		ShopItemPackageInfoUI package = Row<ShopItemPackageInfoUI>(list, 4);
		// The discount multiplies the quantity: 10 × 1.2 = 12, while the plain package shows 1.
		Assert.Equal(new[] { "12", "1" }, new[] { 4, 5 }.Select(i => Row<ShopItemPackageInfoUI>(list, i).itemPackageItems.GetComponentsInChildren<ShopItemPackageSingleUI>().Single().amountText.text));
		Assert.Equal("+20%", package.discountText.text);
		Assert.Equal("10", package.previousAmount.text);

		package.OnBuyClick();
		// Buying takes 300 soft (1000 − 300 = 700) and grants 12 aim, locally and on the backend.
		Assert.Equal(700u, Users.inventory.items["soft"]);
		Assert.Equal(12u, Users.inventory.items["powerup_aim"]);
		Assert.Equal(12u, Get<ItemsCollection>(Provider.GetInventory)["powerup_aim"]);
		Assert.False(popups.loadingPopup.activeSelf);

		// The hard package costs 10 hard with none held, so it is refused with a message and both
		// item counts stay as they were.
		Row<ShopItemPackageInfoUI>(list, 5).OnBuyClick();
		Assert.True(popups.messagePopup.activeSelf);
		Assert.Equal("Not enough currency", popups.messageTitle.text);
		Assert.Equal(new Dictionary<string, uint> { { "soft", 700 }, { "powerup_aim", 12 } }, Users.inventory.items);
	}

	[Fact]
	public void CanBuyItem_NeedsEveryCurrencyOfThePrice_EqualIsEnough()
	{
		// The balance exactly equals the first price.
		Give("soft", 100);
		Give("hard", 5);
		Assert.True(Users.inventory.CanBuyItem(new Price { { "soft", 100 }, { "hard", 5 } }));
		Assert.False(Users.inventory.CanBuyItem(new Price { { "soft", 100 }, { "hard", 6 } }));
		// Every currency of the price must be covered; 6 hard against 5 fails, and a currency
		// never held also fails.
		Assert.False(Users.inventory.CanBuyItem(new Price { { "minigame", 1 } }));
	}

	[Fact]
	public void RemoveItem_RefusedByTheBackend_KeepsItemsAndDoesNotCallBack()
	{
		// Only the local count is set; the backend holds no hard currency, so it refuses the
		// removal with a precondition failure, the success callback never runs and the local 50
		// stays.
		Users.inventory.items["hard"] = 50;
		bool called = false;
		Assert.IsType<Belvinia.PreconditionFailedException>(Error(e => Users.inventory.RemoveItem("hard", 20, "test", () => called = true, e)));
		Assert.False(called);
		Assert.Equal(50u, Users.inventory.hardCurrency);
	}
}
