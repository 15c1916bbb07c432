// Stand-in for the Unity engine (host program): UnityEngine.SceneManagement; LoadScene records the
// active scene name and logs it (no scene is written, so nothing is loaded).
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public class SceneManager
	{
		static string activeScene = "";

		public static Scene GetActiveScene()
		{
			Scene scene = new Scene();
			scene.name = activeScene;
			return scene;
		}

		public static void LoadScene(string sceneName)
		{
			activeScene = sceneName;
			Debug.Log("Loading scene " + sceneName);
		}

		internal static void Reset()
		{
			activeScene = "";
		}
	}
}
