using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class InstantGameplayTests
{
	[Fact]
	public void Start_SetsTheArenasMapWithItsLane_AndStartsTheSinglePlayerGame()
	{
		Host.Reset();
		PhotonNetwork.offlineMode = false;
		new GameObject("Instant").AddComponent<InstantGameplayManager>().arena = InstantGameplayManager.Arena.Street;
		Host.RunFrame();

		MapData map = PhotonManager.Instance.CurrentMap;
		Assert.Equal(("Street", 10, "Street"), (map.laneId, map.framesCount, map.laneProperty.id));
		Assert.True(PhotonNetwork.offlineMode);
		Assert.Equal(GlobalConst.sGameplaySceneName, SceneManager.GetActiveScene().name);
	}
}
