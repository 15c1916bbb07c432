using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game's link to Photon: the map being played and, in a networked game, the opponent.
/// </summary>
public class PhotonManager : Singleton<PhotonManager>
{
	private const string GameVersion = "1.0";

	private MapData currentMap;

	public MapData CurrentMap
	{
		get
		{
			return currentMap;
		}
		set
		{
			currentMap = value;
			Debug.Log("Map chosen: lane " + value.laneId + ", " + value.framesCount + " frames");
		}
	}

	public UserData CurrentOpponentData { get; private set; }

	public void ConnectToPhoton()
	{
		PhotonNetwork.ConnectUsingSettings(GameVersion);
	}

	/// <summary>
	/// Plays offline: loads the gameplay scene.
	/// </summary>
	public void StartSinglePlayerGame()
	{
		PhotonNetwork.offlineMode = true;
		SceneManager.LoadScene(GlobalConst.sGameplaySceneName);
	}
}
