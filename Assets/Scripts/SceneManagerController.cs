using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene remembering the one it leaves, to go back to it.
/// </summary>
public class SceneManagerController : Singleton<SceneManagerController>
{
	private string previousScene;

	public void LoadSceneAndSavePrevious(string sceneName)
	{
		previousScene = SceneManager.GetActiveScene().name;
		SceneManager.LoadScene(sceneName);
	}

	public void LoadPreviousScene()
	{
		SceneManager.LoadScene(previousScene);
	}
}
