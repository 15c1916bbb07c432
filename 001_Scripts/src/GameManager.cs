using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gameplay scene's manager: its references, whose turn it is, the game's state (broadcast to
/// every BowlingActor) and the scores of the current game.
/// </summary>
public class GameManager : Singleton<GameManager>
{
	public enum State
	{
		Throw_BallThrowed,
		Throw_StopTheBall,
		Throw_WaitBeforeEnd,
		Throw_ShowTrowResults,
		Throw_HandleNextBall
	}

	public Transform World;
	public Transform BallOrigin;
	public Transform[] BallShadowPrefabs;
	public ScoresHUD scoresHUD;

	public Transform mBall;
	public Transform mArrows;
	public bool mMyTurn;
	public bool mBotOpponent;

	private State mState;

	public Transform Ball
	{
		get { return mBall; }
		set { mBall = value; }
	}

	/// <summary>
	/// True when Photon runs offline.
	/// </summary>
	public bool SinglePlayer
	{
		get { return PhotonNetwork.offlineMode; }
	}

	public BowlingGame CurrentGame { get; private set; }

	/// <summary>
	/// Setting it tells every actor before and after the change. On Throw_ShowTrowResults the pins
	/// that are down are recorded for the player whose turn it is, and the scores are refreshed.
	/// </summary>
	public State CurrentState
	{
		get { return mState; }
		set
		{
			BowlingActor.PreRegisterState(value);
			mState = value;
			if (value == State.Throw_ShowTrowResults)
			{
				RecordPinsDown();
			}
			BowlingActor.PostRegisterState(value);
		}
	}

	void Start()
	{
		CurrentGame = new BowlingGame(PhotonManager.Instance.CurrentMap.framesCount);
		if (scoresHUD != null)
		{
			scoresHUD.Init();
		}
	}

	private void RecordPinsDown()
	{
		List<Pin> pins = new List<Pin>();
		BowlingActor.GetComponentsInList<Pin>(pins);
		int down = 0;
		foreach (Pin pin in pins)
		{
			if (pin.IsDown)
			{
				down++;
			}
		}
		CurrentGame.AddThrow(mMyTurn, down);
		if (scoresHUD != null)
		{
			scoresHUD.RefreshScores();
		}
	}

	/// <summary>
	/// Instantiates a Resources prefab: locally in single player, else for every client.
	/// </summary>
	public GameObject InstantiateSynchronizedSceneObject(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data)
	{
		if (SinglePlayer)
		{
			return Instantiate(Resources.Load(prefabName), position, rotation) as GameObject;
		}
		return PhotonNetwork.InstantiateSceneObject(prefabName, position, rotation, (byte)group, data);
	}

	public void DestroySynchronizedObject(GameObject obj)
	{
		if (SinglePlayer)
		{
			Destroy(obj);
		}
		else
		{
			PhotonNetwork.Destroy(obj);
		}
	}

	/// <summary>
	/// Resumes play after the streak prompt: the next ball.
	/// </summary>
	public void Continue()
	{
		CurrentState = State.Throw_HandleNextBall;
	}
}
