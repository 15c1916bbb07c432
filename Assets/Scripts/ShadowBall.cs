/*
 * Moves a shadow under a ball. In multiplayer, a copy owned by another client attaches itself to
 * the local ball in Awake, and any other copy is linked by calling SetBall.
 */
using UnityEngine;

public class ShadowBall : BowlingActor
{
    private Transform mBall;
    private float startY;

    void Awake()
    {
        if (!GameManager.Instance.SinglePlayer)
        {
            if (!GetComponent<PhotonView>().isMine)
            {
                transform.SetParent(GameManager.Instance.BallOrigin);
                SetBall(GameManager.Instance.Ball);
                startY = transform.position.y;
            }
        }
    }

    void Update()
    {
        if (mBall != null)
        {
            // Follows the ball's x and z, with y never above startY. startY stays 0 unless Awake
            // set it, so a shadow linked only through SetBall stays at or below 0.
            transform.position = new Vector3(mBall.transform.position.x, Mathf.Min(startY, mBall.transform.position.y), mBall.transform.position.z);
        }
    }

    public void SetBall(Transform ball)
    {
        mBall = ball;
    }
    public override void Init()
    {
    }

    public override void Uninit()
    {
    }

    public override void PreGameManagerStateIs(GameManager.State state)
    {
    }

    public override void PostGameManagerStateIs(GameManager.State state)
    {
    }

}
