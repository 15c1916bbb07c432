// The start: does Unity's part and no more. It creates the object that holds
// InstantGameplayManager, as the first scene would, and runs frames through the engine stand-in
// until the game has asked for its gameplay scene. What the game logs is what it shows.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static int Main(string[] args)
	{
		InstantGameplayManager.Arena arena = InstantGameplayManager.Arena.BowlingAlley;
		if (args.Length > 0 && (!Enum.TryParse(args[0], true, out arena) || !Enum.IsDefined(arena)))
		{
			Console.Error.WriteLine("Unknown arena " + args[0] + "; one of: " + string.Join(", ", Enum.GetNames(typeof(InstantGameplayManager.Arena))));
			return 1;
		}

		GameObject scene = new GameObject("InstantGameplay");
		scene.AddComponent<InstantGameplayManager>().arena = arena;
		for (int frame = 0; frame < 600 && SceneManager.GetActiveScene().name != GlobalConst.sGameplaySceneName; frame++)
		{
			Host.RunFrame();
		}
		return SceneManager.GetActiveScene().name == GlobalConst.sGameplaySceneName ? 0 : 1;
	}
}
