using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gameplay scene's manager: its references, whose turn it is, the game's state (broadcast to
/// every BowlingActor), the course of each throw and the scores of the current game.
/// </summary>
public class GameManager : Singleton<GameManager>
{
	/// <summary>
	/// The states of a throw, in their order.
	/// </summary>
	public enum State
	{
		Throw_HandleNextBall,
		Throw_BallThrowed,
		Throw_WaitBeforeEnd,
		Throw_StopTheBall,
		Throw_ShowTrowResults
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
	/// that are down are recorded for the player whose turn it is, and the scores are
	/// refreshed. The arrows show only while the ball waits for the throw; a thrown ball is followed
	/// to the end of its throw.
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
			if (mArrows != null)
			{
				mArrows.gameObject.SetActive(value == State.Throw_HandleNextBall);
			}
			BowlingActor.PostRegisterState(value);
			if (value == State.Throw_BallThrowed)
			{
				StartCoroutine(EndThrow());
			}
		}
	}

	/// <summary>
	/// Starts the game with the player's ball (the current ball, with its properties) and its
	/// shadow; in single player every ball is the player's. The first ball is readied on the next
	/// frame, once every actor has registered in its Start.
	/// </summary>
	IEnumerator Start()
	{
		CurrentGame = new BowlingGame(PhotonManager.Instance.CurrentMap.framesCount);
		if (scoresHUD != null)
		{
			scoresHUD.Init();
		}
		if (SinglePlayer)
		{
			mMyTurn = true;
		}
		BallProperty properties = UserDataManager.Instance.userData.currentBowl.properties;
		string prefabName = GlobalConst.sBallPrefix + properties.ballName;
		(Resources.Load(prefabName) as GameObject).GetComponent<Ball>().ballProperties = properties;
		GameObject ball = InstantiateSynchronizedSceneObject(prefabName, BallOrigin.position, Quaternion.identity, 0, null);
		GameObject shadow = InstantiateSynchronizedSceneObject(GlobalConst.sBallPath + BallShadowPrefabs[0].name, BallShadowPrefabs[0].position, BallShadowPrefabs[0].rotation, 0, null);
		shadow.transform.parent = BallOrigin;
		shadow.GetComponent<ShadowBall>().SetBall(ball.transform);
		yield return null;
		CurrentState = State.Throw_HandleNextBall;
	}

	/// <summary>
	/// Once the throw's force has acted, the ball rolls into the pins in Throw_WaitBeforeEnd. It is
	/// stopped once it has stopped, has left the lane (into the gutter) or has rolled for the time
	/// limit; the pins settle and are counted, and the next ball is readied, unless the game is over.
	/// </summary>
	private IEnumerator EndThrow()
	{
		Ball ball = mBall.GetComponent<Ball>();
		Rigidbody body = mBall.GetComponent<Rigidbody>();
		float limit = Time.time + GlobalConst.sThrowTimeLimit;
		ball.inGutter = false;
		// The throw's force reaches the ball in the next physics step.
		yield return null;
		CurrentState = State.Throw_WaitBeforeEnd;
		while (body.velocity.magnitude > GlobalConst.sBallStoppedSpeed && !ball.inGutter && Time.time < limit)
		{
			yield return null;
		}
		CurrentState = State.Throw_StopTheBall;
		ball.Stop();
		yield return new WaitForSeconds(GlobalConst.sPinsSettleTime);
		CurrentState = State.Throw_ShowTrowResults;
		yield return new WaitForSeconds(GlobalConst.sThrowStepDelay);
		if (CurrentGame.IsOver(mMyTurn))
		{
			Debug.Log("Game over, final score " + CurrentGame.GetFrameScores(mMyTurn, PhotonManager.Instance.CurrentMap.framesCount, null));
		}
		else
		{
			CurrentState = State.Throw_HandleNextBall;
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
		// Pins knocked by the rack's earlier balls are out of play.
		CurrentGame.AddThrow(mMyTurn, down - CurrentGame.PinsDownInRack(mMyTurn));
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
