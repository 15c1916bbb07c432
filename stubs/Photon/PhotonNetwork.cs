// Stand-in for Photon (PUN classic) and its server: connecting, offline mode, and scene objects
// instantiated locally from Resources (there are no other clients).
using UnityEngine;

public static class PhotonNetwork
{
	private static bool connected;

	public static bool offlineMode { get; set; }

	public static bool ConnectUsingSettings(string gameVersion)
	{
		connected = true;
		Debug.Log("Connected to Photon, game version " + gameVersion);
		return true;
	}

	public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data)
	{
		if (!connected && !offlineMode)
		{
			Debug.LogError("PhotonNetwork.InstantiateSceneObject: not connected, " + prefabName + " is not instantiated");
			return null;
		}
		// The prefab's views are marked while it is cloned, so the clones are this client's already
		// in their Awake.
		GameObject prefab = (GameObject)Resources.Load(prefabName);
		PhotonView[] views = prefab.GetComponentsInChildren<PhotonView>();
		SetInstantiatedHere(views, true);
		GameObject instance = (GameObject)Object.Instantiate(prefab, position, rotation);
		SetInstantiatedHere(views, false);
		return instance;
	}

	private static void SetInstantiatedHere(PhotonView[] views, bool value)
	{
		foreach (PhotonView view in views)
		{
			view.instantiatedHere = value;
		}
	}

	public static void Destroy(GameObject target)
	{
		Object.Destroy(target);
	}
}
