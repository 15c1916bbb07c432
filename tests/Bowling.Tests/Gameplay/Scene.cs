using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Builds the gameplay scene's objects as the scene and its prefabs would wire them.
static class Scene
{
	public static GameManager Game(bool offline = true)
	{
		Host.Reset();
		Belvinia.Services.Backend.Reset();
		PhotonNetwork.offlineMode = offline;
		PhotonManager.Instance.CurrentMap = new MapData { laneId = "BowlingAlley", framesCount = 10 };
		GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
		gm.World = new GameObject("World").transform;
		gm.BallOrigin = new GameObject("BallOrigin").transform;
		gm.BallOrigin.position = new Vector3(0, 0.2f, 0);
		return gm;
	}

	// A registered prefab (an asset: its components get no Awake until it is instantiated).
	public static GameObject Prefab(string path)
	{
		GameObject root = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
		Host.RegisterResource(path, root);
		return root;
	}

	public static Ball Ball(float power = 3f, float control = 10f)
	{
		Prefab(GlobalConst.sBallSoundsName).AddComponent<BallSounds>();
		foreach (string sound in new[] { "Floor", "Roll", "Pin" })
		{
			Host.RegisterResource(GlobalConst.sBallSfxPath + sound, new AudioClip());
		}
		GameObject prefab = Prefab(GlobalConst.sBallPrefix + "Normal");
		prefab.AddComponent<Rigidbody>();
		prefab.AddComponent<Collider>();
		prefab.AddComponent<PhotonView>();
		prefab.AddComponent<Ball>().ballProperties = new BallProperty { mass = 1f, power = power, control = control };
		return Object.Instantiate(prefab).GetComponent<Ball>();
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
