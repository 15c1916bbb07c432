using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Builds the gameplay scene's objects as the scene and its prefabs would wire them.
static class Scene
{
	public static GameManager Game(string ballName = "Normal")
	{
		Host.Reset();
		Belvinia.Services.Backend.Reset();
		Facebook.Unity.TestUsers.Reset();
		PhotonNetwork.offlineMode = true;
		PhotonManager.Instance.CurrentMap = new MapData { laneId = "BowlingAlley", framesCount = 10 };
		GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
		gm.World = new GameObject("World").transform;
		gm.BallOrigin = new GameObject("BallOrigin").transform;
		gm.BallOrigin.position = new Vector3(0, 0.2f, 0);
		new GameObject("BallManager").AddComponent<BallManager>();
		// The prefabs of the player's ball (by default the items config's first, "Normal"), its sounds
		// and its shadow.
		Prefab(GlobalConst.sBallSoundsName).AddComponent<BallSounds>();
		foreach (string sound in new[] { "Floor", "Roll", "Pin" })
		{
			Host.RegisterResource(GlobalConst.sBallSfxPath + sound, new AudioClip());
		}
		GameObject ball = Prefab(GlobalConst.sBallPrefix + ballName);
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<Collider>();
		ball.AddComponent<PhotonView>();
		ball.AddComponent<Ball>();
		gm.BallShadowPrefabs = new[] { Prefab("Balls/Shadow").transform };
		gm.BallShadowPrefabs[0].gameObject.AddComponent<ShadowBall>();
		return gm;
	}

	// A registered prefab (an asset: its components get no Awake until it is instantiated).
	public static GameObject Prefab(string path)
	{
		GameObject root = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
		Host.RegisterResource(path, root);
		return root;
	}

	// Starts the game: the ball is spawned, and readied on the next frame.
	public static Ball Play(GameManager gm)
	{
		Host.RunFrame();
		Host.RunFrame();
		return gm.Ball.GetComponent<Ball>();
	}

	public static Pin Pin()
	{
		GameObject pin = new GameObject("Pin");
		pin.layer = GlobalConst.sPinLayer;
		pin.AddComponent<Rigidbody>();
		pin.AddComponent<Collider>();
		return pin.AddComponent<Pin>();
	}

	public static GameObject Layer(int layer)
	{
		GameObject go = new GameObject("Layer" + layer);
		go.layer = layer;
		return go;
	}

	public static Text Text(Transform parent)
	{
		GameObject go = new GameObject("Text");
		go.transform.SetParent(parent);
		return go.AddComponent<Text>();
	}

	// Sets the [SerializeField] fields the scene wires.
	public static T Wire<T>(T component, params (string name, object value)[] fields)
	{
		foreach ((string name, object value) in fields)
		{
			typeof(T).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(component, value);
		}
		return component;
	}
}
