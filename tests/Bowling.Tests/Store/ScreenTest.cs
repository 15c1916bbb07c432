using Store;
using UnityEngine;
using UnityEngine.UI;

// The game's screens as a scene wires them, over a signed-in player and an empty app store.
public abstract class ScreenTest : BackendTest
{
	protected ScreenTest()
	{
		Billing.Reset();
		IAPStoreScreen.TabToOpen = IAPStoreScreen.ECurrencyTabs.Chips;
	}

	protected static UserDataManager Users => UserDataManager.Instance;

	// A child object of parent holding a T (a Transform gives the plain object).
	protected static T Ui<T>(Transform parent, bool active = true) where T : Component
	{
		GameObject gameObject = new GameObject(typeof(T).Name);
		gameObject.transform.SetParent(parent);
		gameObject.SetActive(active);
		return gameObject.AddComponent<T>();
	}

	protected static GameObject Off(Transform parent) => Ui<Transform>(parent, false).gameObject;

	// A prefab: its components and children, added after, get no Awake.
	protected static GameObject Prefab(string name) => Scene.Prefab("Prefabs/" + name);

	protected static PopupManager Popups()
	{
		PopupManager popups = new GameObject("Popups").AddComponent<PopupManager>();
		popups.loadingPopup = Off(popups.transform);
		popups.messagePopup = Off(popups.transform);
		popups.messageTitle = Ui<Text>(popups.messagePopup.transform);
		popups.messageText = Ui<Text>(popups.messagePopup.transform);
		return popups;
	}

	protected static void Frames(float seconds)
	{
		for (float t = 0; t < seconds; t += 0.1f)
		{
			Host.RunFrame(0.1f);
		}
	}

	protected static T Row<T>(Transform list, int index) => list.GetChild(index).GetComponent<T>();
}
