/*
 * Panel offering to save a streak. InitData fills the texts and ladder icon and always resets to
 * the paid button, so it must run before UpdateActive. UpdateActive may swap in the free button
 * and registers OnRiskButton as the back action. The paid path takes hard currency through an
 * asynchronous inventory call. On success it runs the free path, which increases the free-start
 * counter, clears back actions and reloads the gameplay scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SaveStreakInfoUI : MonoBehaviour
{
	public Text streak;
	public Text freshStart;
	public Image image;
	public GameObject payedStart;
	public GameObject freeStart;

	public void InitData(LadderData ladder)
	{
		// "N0" formats with group separators and no decimals, so 1234 shows as "1,234" in an
		// English culture.
		streak.text = string.Format("{0} {1}", ladder.streak.ToString("N0"), Localization.Localize("BOWLING_MASTER_STREAK"));
		freshStart.text = string.Format("{0} {1}", Localization.Localize("BM_STREAK_FRESH"), Singleton<UserDataManager>.Instance.config.constants.BM_FreshStart.ToString("N0"));

		LadderConfigData ladderConfig = Singleton<UserDataManager>.Instance.config.ladderConfig.GetLadderById(ladder.id);
		Sprite resource = Resources.Load<Sprite>(ladderConfig.resources + ladderConfig.icon);
		if (resource != null)
			image.sprite = resource;

		payedStart.SetActive(true);
		freeStart.SetActive(false);
	}

	public void UpdateActive()
	{
		// Only a counter of exactly zero shows the free button; any other value leaves the paid
		// one from InitData.
		if (Singleton<UserDataManager>.Instance.userData.BMFreeStartCounter == 0)
		{
			payedStart.SetActive(false);
			freeStart.SetActive(true);
		}

		// The device back button then behaves like pressing the risk button.
		BackButtonManager.Instance.AddBackAction(OnRiskButton);
	}

	public void OnRiskButton()
	{
		GameManager.Instance.Continue();
		gameObject.SetActive(false);
		// Pops the back action pushed in UpdateActive so it cannot fire again after the panel is
		// hidden.
		BackButtonManager.Instance.PopBackAction();
	}

	public void OnPaidFreshStartButton()
	{
		// Needs at least BM_FreshStart hard currency, as CanBuyItem does.
		if (Singleton<UserDataManager>.Instance.inventory.hardCurrency >= Singleton<UserDataManager>.Instance.config.constants.BM_FreshStart)
		{
			// The loading popup stays up until the scene load on success or the error branch hides
			// it.
			PopupManager.Instance.ShowLoadingPopup(false, string.Empty);

			Singleton<UserDataManager>.Instance.inventory.RemoveItem(BowlingInventoryData.HARD_CURRENCY, (uint)Singleton<UserDataManager>.Instance.config.constants.BM_FreshStart, GlobalConst.sAftermathBowlingMaster,
				() =>
				{
					// A successful payment reuses the free path, so the free-start counter is
					// increased for paid starts too.
					OnFreeFreshStartButton();
				},
				(e) =>
				{
					Debug.Log(e);
					PopupManager.Instance.HideLoadingPopup();
					PopupManager.Instance.ShowMessagePopup(false, Localization.Localize("POPUP_BELVINIA_CONNECTION_FAIL_TITLE"), e.Message);
				}
			);
		}
		else
		{
			PopupManager.Instance.ShowMessagePopup(false, Localization.Localize("POPUP_SHOP_NOT_ENOUGH_CURRENCY_TITLE"), Localization.Localize("POPUP_SHOP_NOT_ENOUGH_CURRENCY_DESC"));
		}
	}

	public void OnFreeFreshStartButton()
	{
		Singleton<UserDataManager>.Instance.IncreaseFreeFreshStartCounter();
		// Back actions are cleared before the scene changes so none of them point at objects of
		// the old scene.
		BackButtonManager.Instance.ClearActions();
		SceneManager.LoadScene(GlobalConst.sGameplaySceneName);
	}
}
