/*
 * Runs the in-app store scene. Start subscribes to InAppManager events, then opens the remembered
 * tab at once if the handler is ready, or otherwise waits for initialization or the inventory
 * query. Opening a tab rebuilds the card list from the products whose identifier matches a config
 * entry of that type. Purchase results are routed by product id to the matching card, which grants
 * the goods. The loading and sliding flags block back navigation, and querying drives a ten-second
 * connection check.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class IAPStoreScreen : MonoBehaviour
{
	public enum ECurrencyTabs
	{
		Chips = 0,
		Cash = 1,
		Minigames = 2,
		Packs = 3,
	}

	/// <summary>
	/// Set in Awake. Cards use it to refresh the player header after a grant.
	/// </summary>
	public static IAPStoreScreen Instance = null;

	public PlayerInfoUI playerInfo;
	public Transform scrollRect;
	public Transform itemsContent;
	public GameObject iapPrefab;
	private List<IAPItemInfoUI> iapList = new List<IAPItemInfoUI>();

	public StoreScreenTab[] tabs;
	private StoreScreenTab currentTab;

	private bool sliding;
	private bool loading;
	private bool querying;

	/// <summary>
	/// Static, so the last tab survives leaving and reentering the scene. SetTab writes it, and its
	/// default is Chips (0).
	/// </summary>
	public static IAPStoreScreen.ECurrencyTabs TabToOpen;

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		this.UpdatePlayerInfo();
		BackButtonManager.Instance.AddBackAction(new Action(BackToPreviousScene));
		// Both flags start set, so BackToPreviousScene is ignored until the first list is built
		// and the slide-in finishes.
		loading = true;
		sliding = true;
		Singleton<InAppManager>.Instance.OnQueryInventoryFinished += new Action(QueryInventoryFinished);
		Singleton<InAppManager>.Instance.OnQueryInventoryFailed += new Action<string>(QueryInventoryFailed);
		Singleton<InAppManager>.Instance.OnPurchaseFinished += new Action<string, string>(PurchaseFinished);
		// When the handler is not yet ready, the editor shows the tab from
		// OnIAPManagerInitialized, and a device shows it from QueryInventoryFinished.
		if (Singleton<InAppManager>.Instance.IsHandlerInitialized())
		{
			ShowTab(TabToOpen);
		}
		else
		{
			if (!Application.isEditor)
			{
				PopupManager.Instance.ShowLoadingPopup(false, string.Empty);
			}
			querying = true;
			Singleton<InAppManager>.Instance.OnInitialized += new Action(OnIAPManagerInitialized);
		}
		GetComponent<SlideMaster>().SlideIn(delegate
		{
			sliding = false;
		});
		if (!Application.isEditor)
		{
			// After ten seconds CheckConnection runs. The id lets OnDestroy cancel it if the scene
			// closes first.
			DOVirtual.DelayedCall(10f, new TweenCallback(CheckConnection)).SetId("CheckConnection");
		}
	}

	public void UpdatePlayerInfo()
	{
		if (Singleton<UserDataManager>.Instance.userData != null)
		{
			playerInfo.UpdateData(Singleton<UserDataManager>.Instance.userData, Singleton<UserDataManager>.Instance.inventory);
		}
	}

	private void OnDestroy()
	{
		DOTween.Kill("CheckConnection", false);
	}

	private void OnIAPManagerInitialized()
	{
		// Unsubscribing inside the handler makes it fire only once per screen.
		Singleton<InAppManager>.Instance.OnInitialized -= new Action(OnIAPManagerInitialized);
		if (Application.isEditor)
		{
			ShowTab(TabToOpen);
		}
	}

	private void DeleteAll()
	{
		for (int i = 0; i < iapList.Count; i++)
		{
			UnityEngine.Object.Destroy(iapList[i].gameObject);
		}
		iapList.Clear();
	}

	private void AddElement(IAPProperty iapProperty, IAPItem iapItem)
	{
		GameObject iap = UnityEngine.Object.Instantiate<GameObject>(iapPrefab);
		iap.transform.SetParent(this.itemsContent);
		iap.transform.localScale = Vector3.one;
		IAPItemInfoUI iapInfo = iap.GetComponent<IAPItemInfoUI>();
		if (iapInfo != null)
		{
			iapInfo.InitData(iapProperty, iapItem);
			iapList.Add(iapInfo);
		}
	}

	private void ShowShopByType(String type)
	{
		// Old cards are destroyed first so that switching tabs never stacks lists.
		DeleteAll();
		List<IAPProperty> itemsByType = Singleton<UserDataManager>.Instance.config.iaps.GetAllItemsByType(type);
		List<IAPItem> products = Singleton<InAppManager>.Instance.GetProductList();
		// Products are sorted by Identifier and then reversed, so cards appear in descending
		// identifier order. The nested loop adds a card for every config entry of this type whose
		// iapID equals a product identifier, and products with no such entry are skipped.
		products = products.OrderBy((IAPItem p) => p.Identifier).Reverse().ToList();
		for (int i = 0; i < products.Count; i++)
		{
			for (int j = 0; j < itemsByType.Count; j++)
			{
				if (products[i].Identifier == itemsByType[j].iapID)
				{
					AddElement(itemsByType[j], products[i]);
				}
			}
		}
		loading = false;
		// A vertical normalized position of 1 scrolls the list to its top.
		scrollRect.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
	}

	private void QueryInventoryFinished()
	{
		querying = false;
		ShowTab(TabToOpen);
		PopupManager.Instance.HideLoadingPopup();
	}

	private void QueryInventoryFailed(string error)
	{
		querying = false;
		// Clearing loading here lets the player leave the screen after a failed query.
		loading = false;
		PopupManager.Instance.HideLoadingPopup();
		PopupManager.Instance.ShowMessagePopup(false, Localization.Localize("POPUP_BELVINIA_CONNECTION_FAIL_TITLE"), error, null, null);
	}

	private void CheckConnection()
	{
		// querying is cleared only by the query callbacks. If it is still set when the timer
		// fires, the popup's confirm action leaves the scene.
		if (querying)
		{
			loading = false;
			PopupManager.Instance.HideLoadingPopup();
			PopupManager.Instance.ShowMessagePopup(false, Localization.Localize("POPUP_BELVINIA_CONNECTION_FAIL_TITLE"), Localization.Localize("POPUP_BELVINIA_CONNECTION_FAIL_TITLE"), delegate
			{
				BackToPreviousScene();
			}, null);
		}
	}

	private void PurchaseFinished(string productId, string errorMessage)
	{
		// A null errorMessage grants the entry whose product finished; its grant closes the loading popup.
		if (errorMessage != null)
		{
			PopupManager.Instance.HideLoadingPopup();
		}
		else
		{
			iapList.Find(iap => iap.iapItem.Identifier == productId).AddItemToInventory();
		}
	}

	private void ShowTab(IAPStoreScreen.ECurrencyTabs tab)
	{
		switch (tab)
		{
			case IAPStoreScreen.ECurrencyTabs.Chips:
				ShowChips();
				break;
			case IAPStoreScreen.ECurrencyTabs.Cash:
				ShowCash();
				break;
			case IAPStoreScreen.ECurrencyTabs.Minigames:
				ShowMinigames();
				break;
			case IAPStoreScreen.ECurrencyTabs.Packs:
				ShowPacks();
				break;
		}
	}

	public void ShowChips()
	{
		// Tapping the tab that is already open does nothing. currentTab starts null, so the first
		// call always builds a list.
		if (currentTab != tabs[0])
		{
			this.PlayTabSound();
			SetTab(0);
			ShowShopByType(CURRENCY_SHOP_TYPES.CHIPS);
		}
	}

	public void ShowCash()
	{
		if (currentTab != tabs[1])
		{
			this.PlayTabSound();
			SetTab(1);
			ShowShopByType(CURRENCY_SHOP_TYPES.CASH);
		}
	}

	public void ShowMinigames()
	{
		if (currentTab != tabs[2])
		{
			this.PlayTabSound();
			SetTab(2);
			ShowShopByType(CURRENCY_SHOP_TYPES.MINIGAMES);
		}
	}

	public void ShowPacks()
	{
		if (currentTab != tabs[3])
		{
			this.PlayTabSound();
			SetTab(3);
			ShowShopByType(CURRENCY_SHOP_TYPES.PACKS);
		}
	}

	private void PlayTabSound()
	{
		// loading is still set during the first automatic tab opening, so that opening plays no
		// tap sound.
		if (!loading)
		{
			SoundManager.Instance.PlaySound(SoundManager.ESound.ButtonTap, 1f);
		}
	}

	private void SetTab(int tab)
	{
		// The index doubles as an ECurrencyTabs value, so the order of the tabs array must match
		// the enum's order.
		TabToOpen = (ECurrencyTabs)tab;
		if (currentTab != null)
		{
			currentTab.SetTabState(false);
		}
		currentTab = tabs[tab];
		currentTab.SetTabState(true);
	}

	public void BackToPreviousScene()
	{
		// Back presses are ignored while a list is loading or the screen is sliding.
		if (loading || sliding)
		{
			return;
		}
		SoundManager.Instance.PlaySound(SoundManager.ESound.ButtonTap, 1f);
		GetComponent<SlideMaster>().SlideOut(delegate
		{
			Singleton<SceneManagerController>.Instance.LoadPreviousScene();
			// The event handlers are removed only after the slide-out completes, so a purchase
			// result during the slide still reaches a card.
			Singleton<InAppManager>.Instance.OnPurchaseFinished -= new Action<string, string>(PurchaseFinished);
			Singleton<InAppManager>.Instance.OnQueryInventoryFinished -= new Action(QueryInventoryFinished);
			Singleton<InAppManager>.Instance.OnQueryInventoryFailed -= new Action<string>(QueryInventoryFailed);
		});
		BackButtonManager.Instance.PopBackAction();
	}
}
