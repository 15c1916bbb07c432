/*
 * Drives the in-app currency store over the fake billing service. The tests cover listing one
 * tab's products with discounts, switching tabs, granting currency only for a paid purchase,
 * reporting a failed product query, and leaving the store when the query gets no answer. The
 * screen and its entry template are wired by hand, and Host.RunFrame and Frames advance the
 * queries, popups and slides.
 */
using System.Linq;
using Store;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Belvinia.Entities.Inventory;

public class IAPStoreTests : ScreenTest
{
	/// <summary>
	/// The entry template holds a row template of its own, and the store adds one row per product
	/// amount.
	/// </summary>
	static GameObject EntryPrefab()
	{
		GameObject row = Prefab("IAPSingleItem");
		IAPSingleItemUI single = row.AddComponent<IAPSingleItemUI>();
		single.amountText = Ui<Text>(row.transform);
		single.icon = Ui<Image>(row.transform);
		// Three currency sprites are set on the row so that it has icons to pick from.
		single.currencyIcons = new[] { new Sprite(), new Sprite(), new Sprite() };

		GameObject root = Prefab("IAPItem");
		root.AddComponent<LayoutElement>();
		// Entries start transparent; a listed entry is expected at alpha 1.
		root.AddComponent<CanvasGroup>().alpha = 0f;
		IAPItemInfoUI entry = root.AddComponent<IAPItemInfoUI>();
		Transform t = root.transform;
		entry.name = Ui<Text>(t);
		entry.priceText = Ui<Text>(t);
		entry.image = Ui<Image>(t);
		entry.discount = Off(t);
		entry.discountText = Ui<Text>(entry.discount.transform);
		// The previous amount starts hidden and is only filled for discounted products.
		entry.previousAmount = Ui<Text>(t, false);
		entry.body = Ui<RectTransform>(t);
		entry.verticalBody = Ui<RectTransform>(t);
		entry.tab = Ui<RectTransform>(t);
		entry.iapItems = Ui<Transform>(t);
		entry.iapSingleItem = row.transform;
		return root;
	}

	/// <summary>
	/// Builds the store with four tabs whose selected markers start hidden.
	/// </summary>
	static IAPStoreScreen Screen()
	{
		IAPStoreScreen screen = new GameObject("IAPStore").AddComponent<IAPStoreScreen>();
		Transform t = screen.transform;
		t.gameObject.AddComponent<SlideMaster>();
		screen.playerInfo = Ui<PlayerInfoUI>(t);
		screen.playerInfo.playerName = Ui<Text>(t);
		screen.playerInfo.softCurrency = Ui<Text>(t);
		screen.playerInfo.hardCurrency = Ui<Text>(t);
		screen.scrollRect = Ui<ScrollRect>(t).transform;
		screen.itemsContent = Ui<Transform>(screen.scrollRect);
		screen.iapPrefab = EntryPrefab();
		screen.tabs = Enumerable.Range(0, 4).Select(i =>
		{
			StoreScreenTab tab = Ui<StoreScreenTab>(t);
			tab.selected = Off(tab.transform);
			return tab;
		}).ToArray();
		return screen;
	}

	static string[] Texts(IAPItemInfoUI entry) => entry.iapItems.GetComponentsInChildren<IAPSingleItemUI>().Select(r => r.amountText.text).ToArray();

	[Fact]
	public void Store_ListsATabsProducts_PaidPurchaseGranted_UnpaidNot()
	{
		// Two chips products, one cash product and one under another prefix; only the first two
		// are expected on the chips tab.
		Billing.AddProduct("com.bowling.chips_small", "$0.99");
		Billing.AddProduct("com.bowling.chips_large", "$3.99");
		Billing.AddProduct("com.bowling.cash_small", "$1.99");
		Billing.AddProduct("com.other.chips", "$9.99");
		PopupManager popups = Popups();
		SceneManager.LoadScene("Menu");
		SceneManagerController.Instance.LoadSceneAndSavePrevious(GlobalConst.sIAPStoreSceneName);
		IAPStoreScreen screen = Screen();
		// Escape on the first frame does not leave the store; only the Escape after the purchases
		// returns to Menu.
		Input.pressedKey = KeyCode.Escape;
		Host.RunFrame();
		Assert.Equal(GlobalConst.sIAPStoreSceneName, SceneManager.GetActiveScene().name);
		Host.RunFrame();

		// The second frame lists the products, and the loading popup is closed by then.
		IAPItemInfoUI[] entries = screen.itemsContent.GetComponentsInChildren<IAPItemInfoUI>();
		Assert.Equal(new[] { "Handful of Chips", "Bag of Chips" }, entries.Select(e => e.name.text));
		Assert.Equal(new[] { "$0.99", "$3.99" }, entries.Select(e => e.priceText.text));
		Assert.Equal(new[] { "1,000" }, Texts(entries[0]));
		Assert.False(entries[0].discount.activeSelf);
		// The bag shows +50% over a previous 5,000: 5,000 × 1.5 = 7,500.
		Assert.Equal(new[] { "7,500" }, Texts(entries[1]));
		Assert.Equal("+50%", entries[1].discountText.text);
		Assert.Equal("5,000", entries[1].previousAmount.text);
		Assert.Equal(1f, entries[1].GetComponent<CanvasGroup>().alpha);
		Assert.True(screen.tabs[0].selected.activeSelf);
		Assert.False(popups.loadingPopup.activeSelf);

		screen.ShowCash();
		Host.RunFrame();
		Assert.False(screen.tabs[0].selected.activeSelf);
		IAPItemInfoUI cash = Assert.Single(screen.itemsContent.GetComponentsInChildren<IAPItemInfoUI>());
		Assert.Equal("$1.99", cash.priceText.text);

		// Without payment nothing is granted and the loading popup closes.
		cash.PurchaseItem();
		Assert.False(popups.loadingPopup.activeSelf);
		Assert.Equal(0u, Users.inventory.hardCurrency);

		// A paid purchase adds 50 hard currency locally and on the backend, counts it in
		// HCPurchased and refreshes the player info text.
		Billing.Pays = true;
		cash.PurchaseItem();
		Assert.Equal(50u, Users.inventory.hardCurrency);
		Assert.Equal(50u, Get<ItemsCollection>(Provider.GetInventory)["hard"]);
		Assert.Equal(50, Users.userData.HCPurchased);
		Assert.Equal("50", screen.playerInfo.hardCurrency.text);
		Assert.False(popups.loadingPopup.activeSelf);

		// The slide gets time to finish before Escape goes back to the scene saved by
		// LoadSceneAndSavePrevious.
		Frames(0.5f);
		Input.pressedKey = KeyCode.Escape;
		Frames(0.5f);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void Store_ProductQueryFailed_ShowsTheError()
	{
		// With billing disconnected the query fails and its error is shown in place of the loading
		// popup.
		Billing.Connected = false;
		PopupManager popups = Popups();
		Screen();
		Host.RunFrame();
		Assert.False(popups.loadingPopup.activeSelf);
		Assert.True(popups.messagePopup.activeSelf);
		Assert.Equal("Connection failed", popups.messageTitle.text);
		Assert.Equal("Billing service unavailable", popups.messageText.text);
	}

	[Fact]
	public void Store_QueryUnanswered_ConnectionPopupLeavesTheStore()
	{
		PopupManager popups = Popups();
		SceneManager.LoadScene("Menu");
		SceneManagerController.Instance.LoadSceneAndSavePrevious(GlobalConst.sIAPStoreSceneName);
		// Deactivating InAppManager keeps the product query unanswered.
		InAppManager.Instance.gameObject.SetActive(false);
		Screen();
		// After about ten seconds of waiting the loading popup closes, and OK on the connection
		// message leaves for Menu.
		Frames(10.5f);
		Assert.False(popups.loadingPopup.activeSelf);
		popups.OnOkButton();
		Frames(0.5f);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);

		// A failing answer that arrives after the store was left shows no message.
		Billing.Connected = false;
		InAppManager.Instance.gameObject.SetActive(true);
		Host.RunFrame();
		Assert.False(popups.messagePopup.activeSelf);
	}
}
