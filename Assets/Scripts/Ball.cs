/*
 * Drives one bowling ball. Awake takes the ball type and impact effect path from the object name,
 * and copies ballProperties into the collider, the mass and the tuning fields. State broadcasts
 * call SetReady to drop the ball at its origin until its first collision freezes it, and
 * SetNotReady to halt it. Throw only stores forces; the next FixedUpdate applies them, then adds
 * lane-friction torque, tilt or bot steering, and braking after Stop. Pin contacts push the pins
 * and play the impact sound once per throw. A pending split spawns a synchronized twin that
 * carries on the same motion.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Assets.Scripts.GameFramework;
using UnityEngine;
using Random=UnityEngine.Random;


public class Ball : BowlingActor
{
	public enum AttributValue
	{
		Low,
		Normal,
		Great,
		Awesome
	}
	
	/// <summary>
	/// This is half the gap between a split ball and its copy. The copy goes to x + 0.15 and the
	/// original moves to x − 0.15, so they end up 0.3 apart.
	/// </summary>
	public static readonly float splitBallDistance = 0.15f;
	/// <summary>
	/// Seconds the thrown ball rolls with prepareForSplit set before Update calls SplitBall.
	/// </summary>
	private static readonly float timeToSplit = 1.5f;
	[HideInInspector]
	public bool mPowerUpSpeed;
	[HideInInspector]
	public bool mPowerUpSpin;
	[HideInInspector]
	public bool mPowerUpPower;
	
	public BallProperty ballProperties;
	
	protected BallType mType;
	
	/// <summary>
	/// ApplyFallingForceAfterControl sets this. While it is true, the next collision freezes the
	/// ball as kinematic and clears the flag. It also gates the floor sound.
	/// </summary>
	protected bool mKineticAfterColision;
	public bool inGutter;
	
	/// <summary>
	/// Throw sets this and the next FixedUpdate consumes it, so the stored forces are applied
	/// during a physics step.
	/// </summary>
	protected bool mJustThrowed;
	protected bool mThrowed;
	protected bool mStop;

	protected float mThrowTime;
	
	protected float mOriginalAngularDrag;
	
	protected Vector3 mThrowForce;
	protected Vector3 mTorqueForce;
	/// <summary>
	/// FixedThrow derives this counter-torque from the throw torque. FixedUpdate applies it until
	/// sLaneFrictionTime seconds after mThrowTime.
	/// </summary>
	protected Vector3 mLaneFriction;

	protected bool mImpactPlayed;
	protected string mImpactName;
	
	public bool ballHitPins;	
	
	protected BallSounds mBallSounds;
	protected bool mPlayRollSound;
	
	/// <summary>
	/// Both fields are reset in SetReady. While the flag is false, the next pin contact records the
	/// flat velocity, so only the first pin contact of a throw is kept.
	/// </summary>
	private bool mPushBallFront = false;
	private Vector3 mVelocityOnPinCollision;
	
	private Rigidbody rb;

    public Ball splitBall;
    private GameObject splitBallShadow;
    public bool prepareForSplit;
    private float splitTimer;

	public GameObject Light;
	public float maxSpeedValue = 1.0f;
	public float minSpeedValue = 1.0f;
	public float spinValue = 1.0f;
	public float powerValue = 1.0f;
	public float controlValue = 10.0f;
	
	private Vector3 _helperForce = new Vector3(0, 0, 1);
	
	private float _helper = 2.5f;
	
	/// <summary>
	/// A Disco ball's layer-0 hit clears this, EnableDiscoRays copies it onto the rays renderer,
	/// and SetReady sets it back to true.
	/// </summary>
	private bool isDiscoMeshActive = true;
	
	public BallSounds BallSounds
	{
		get { return mBallSounds; }
	}
	
	public BallType BallType 
    { 
        get { return mType; }
        set { mType = value; }
    }
	
	void Awake()
	{
		if(transform.parent == null)
		{
			transform.SetParent(GameManager.Instance.BallOrigin);
			GameManager.Instance.Ball = transform;
		}

		rb = GetComponent<Rigidbody>();
		rb.isKinematic = true;
		
		gameObject.layer = GlobalConst.sBallLayer;
		
		mOriginalAngularDrag = rb.angularDrag;

        // Keeps the text after the last underscore and before any '('. For example,
        // "Ball_Disco(Clone)" becomes "Disco". mType changes only when that text names a BallType
        // member.
        string name = gameObject.name;
        name = name.Remove(0, name.LastIndexOf('_') + 1);
        int index = name.LastIndexOf('(');
        if (index == -1) { index = name.Length; }
        name = name.Remove(index, name.Length - index);
        mImpactName = GlobalConst.sImpactPath + name;
        if (Enum.IsDefined(typeof(BallType), name)) { mType = (BallType)Enum.Parse(typeof(BallType), name); }
		
		GameObject soundsObject = Instantiate(Resources.Load(GlobalConst.sBallSoundsName)) as GameObject;

		string soundPath = GlobalConst.sBallSfxPath;
		mBallSounds = soundsObject.GetComponent< BallSounds >();
		mBallSounds.LoadSounds(
		soundPath + GlobalConst.sBallSfxFloorPosfix,
		soundPath + GlobalConst.sBallSfxRollPosfix, 
		soundPath + GlobalConst.sBallSfxPinPosfix, 
		GlobalConst.sBallGutterSound);
		
		soundsObject.transform.parent = transform;
		soundsObject.transform.localPosition = Vector3.zero;

        Collider col = GetComponent<Collider>();

		
		// Collider and rigidbody settings come from ballProperties, so it must be assigned before
		// Awake runs.
		col.material.bounciness = ballProperties.bounciness;
		col.material.dynamicFriction = ballProperties.dynamicFriction;
		col.material.staticFriction = ballProperties.staticFriction;
		

		rb.mass = ballProperties.mass;


		powerValue = ballProperties.power;
		controlValue = ballProperties.control;
		maxSpeedValue = ballProperties.maxSpeed;
		minSpeedValue = ballProperties.minSpeed;
		spinValue = ballProperties.spin;


		
	}
	
	
	public float GetMaxSpeedValue()
	{
		return maxSpeedValue;
	}
	
	public float GetMinSpeedValue()
	{
		return minSpeedValue;
	}
	
	public float GetMaxSpinValue()
	{
		return spinValue;
	}
	
	public float GetMaxPowerValue()
	{
		return powerValue;

	}


	void LateUpdate()
	{
		
		if(Light != null)
		{
			// Forces the light to a fixed world rotation after each frame's updates, whatever
			// rotation the rolling ball has.
			Light.transform.rotation =  Quaternion.Euler(new Vector3(78f, 178, 0f));
		}
	}

	void Update()
	{
        if (mThrowed)
        {
            if (prepareForSplit)
            {
                // The split timer only counts while the ball is thrown and a split is pending.
                splitTimer += Time.deltaTime;
                if (splitTimer > timeToSplit)
                {
                    SplitBall();
                }
            }
        }
	}


    private void SplitBall()
    {
        // Clearing the flag and timer first keeps Update from splitting again on later frames.
        splitTimer = 0;
        prepareForSplit = false;
        BowlingData.ItemData item = UserDataManager.Instance.userData.currentBowl;

        string prefabName = GlobalConst.sBallPrefix + item.properties.ballName;
        GameObject ball = Resources.Load(prefabName) as GameObject;
        // The properties are written onto the loaded prefab before it is instantiated, so the
        // copy's Awake reads the current ball's stats.
        ball.GetComponent<Ball>().ballProperties = item.properties;

        Vector3 copyPosition = new Vector3(transform.position.x + splitBallDistance, transform.position.y, transform.position.z);
        Transform copy = GameManager.Instance.InstantiateSynchronizedSceneObject(prefabName, copyPosition, transform.rotation, 0, null).transform;

        transform.position = new Vector3(transform.position.x - splitBallDistance, transform.position.y, transform.position.z);


        copy.localScale = transform.localScale;


        splitBall = copy.GetComponent<Ball>();
        // The copy is marked thrown directly, without mJustThrowed, so FixedThrow never adds the
        // throw forces a second time. It takes this ball's friction, timing, forces and current
        // velocities, and has the settling freeze turned off.
        splitBall.mThrowed = true;
        Rigidbody splitRb = splitBall.GetComponent<Rigidbody>();
        splitRb.isKinematic = false;
        splitRb.angularDrag = rb.angularDrag;
        splitRb.drag = rb.drag;
        splitBall.mKineticAfterColision = false;
        splitBall.mLaneFriction = mLaneFriction;
        splitBall.mThrowTime = mThrowTime;
        splitBall.mThrowForce = mThrowForce;
        splitBall.mTorqueForce = mTorqueForce;
        splitBall.SetVelocities(rb.velocity, rb.angularVelocity);


        GameManager gm = GameManager.Instance;
        // The copy's shadow is made from the first shadow prefab and set to follow the copy.
        splitBallShadow = gm.InstantiateSynchronizedSceneObject(GlobalConst.sBallPath + gm.BallShadowPrefabs[0].name, gm.BallShadowPrefabs[0].position, gm.BallShadowPrefabs[0].rotation, 0, null);
        splitBallShadow.transform.parent = transform.parent;
        splitBallShadow.GetComponent<ShadowBall>().SetBall(copy);
        gm.mBall = transform;
    }


	void FixedUpdate()
	{
		// In multiplayer, only the PhotonView owner runs the physics below; other copies return at
		// once.
		if (!GameManager.Instance.SinglePlayer && !GetComponent<PhotonView>().isMine) {return;}

		if(mJustThrowed)
		{
			mJustThrowed = false;
			FixedThrow();
		}
	
		
		if(mThrowed)
		{

			
			if(mStop)
			{
				// While stopping, each physics step adds the velocity times
				// sBallStoppingForceMultiplier and sets angular drag to 1. Once velocity is zero,
				// nothing is added.
				if(rb.velocity.sqrMagnitude > 0)
				{
					rb.AddForce(rb.velocity*GlobalConst.sBallStoppingForceMultiplier);
					rb.angularDrag = 1;
				}
			}
			else if(Time.time < mThrowTime + GlobalConst.sLaneFrictionTime)
			{
				rb.AddRelativeTorque(mLaneFriction);
			}

			if(!mStop)
			{
				// On the local turn, device tilt steers sideways: a tilt of 0.2 with controlValue
				// 10 gives a force of 2 on x. On the other turn, only a bot opponent supplies a
				// force.
				if ( GameManager.Instance.mMyTurn )
	            {
					rb.AddForce(new Vector3(Input.acceleration.x * controlValue, 0, 0));
	            } else if(!GameManager.Instance.mMyTurn && GameManager.Instance.mBotOpponent)
				{
					rb.AddForce(BotManager.Instance.ApplyAccelerometerForce(this));
					
				}
			}
		}
		
	}
	
	private void OnTriggerEnter(Collider col)
	{
		// Only Slim, Disco and Ice balls react to the lane-end trigger, turning their effects off
		// with onTrigger set.
		if(this.BallType != BallType.Slim && this.BallType != BallType.Disco && this.BallType != BallType.Ice) {return;}
		
		if(col.gameObject.layer == GlobalConst.sLaneEndLayer)
		{
			SetParticleEffects(false, true);
		}
	}
	
	
	void OnCollisionEnter( Collision collision ) 
	{

		if(collision.gameObject.layer == GlobalConst.sFloorLayer)
		{
			// The floor sound plays only on the settling drop, and not when the previous ball
			// state was TranslateBall or RotateBallDir.
			if(mKineticAfterColision && BallManager.Instance.PrevState != BallManager.State.TranslateBall && BallManager.Instance.PrevState != BallManager.State.RotateBallDir )
			{
				
				mBallSounds.Play(BallSounds.SoundType.Floor, 0.5f);
			}
		}
		else if(collision.gameObject.layer == GlobalConst.sGutterLayer) {
			Debug.LogWarning("Gutter!");
			inGutter = true;
			
		}
		else if(collision.gameObject.layer == 0 && mType == BallType.Disco && isDiscoMeshActive)
		{
			isDiscoMeshActive = false;
			Invoke("EnableDiscoRays", 0.5f);
		}
		
		
		// When the settling freeze fires, it takes precedence, and that collision skips the pin
		// handling.
		if( mKineticAfterColision )
		{

			rb.isKinematic = true;
			rb.velocity = Vector3.zero;
			rb.angularVelocity = Vector3.zero;
			mKineticAfterColision = false;
		}
		else if( GameManager.Instance.CurrentState == GameManager.State.Throw_WaitBeforeEnd && collision.gameObject.layer == GlobalConst.sPinLayer)
		{
			ballHitPins = true;
			
			if(!mPushBallFront) {
				
				
				mVelocityOnPinCollision = GetComponent<Rigidbody>().velocity;
				mVelocityOnPinCollision.y = 0;
				
				
			}
			mPushBallFront = true;
			
			// Each contact point gives its pin a separate push: ball power along the reversed
			// contact normal.
			foreach( ContactPoint contact in collision.contacts )
			{
				Pin pin = contact.otherCollider.GetComponent< Pin >();
				Assert(pin != null, "Collided object is not a pin!");
				pin.ApplyBallPower( GetMaxPowerValue() * -contact.normal );
			}
			
			
			// The impact sound plays once per throw until SetReady resets the flag. An Ice ball
			// uses its own volume.
			if( !mImpactPlayed )
			{
				mImpactPlayed = true;
				mBallSounds.Stop( BallSounds.SoundType.Roll );
				
				
				if(mType == BallType.Ice)
				{
					mBallSounds.Play(BallSounds.SoundType.Pin, GlobalConst.sIceBallImpactSoundVolume);
				}
				else 
				{
					mBallSounds.Play( BallSounds.SoundType.Pin, GlobalConst.sBallImpactSoundVolume );
				}
				
				
			}
		}
		
		
	}
	
	private void EnableDiscoRays()
	{
		MeshRenderer[] ms = GetComponentsInChildren<MeshRenderer>();
		
		foreach(MeshRenderer m in ms)
		{
			// Rays renderers are found by exact child object name.
			if(m.gameObject.name == "BOWLING_BALL_DISCO_RAYS")
			{
				m.enabled = isDiscoMeshActive;
			}
		}
	}
	
	private void OnCollisionStay( Collision collision ) 
	{
		// The roll sound starts on the first floor contact after the BallThrowed broadcast arms
		// it, and only once per arming.
		if( mPlayRollSound && collision.gameObject.layer == GlobalConst.sFloorLayer )
		{
			mBallSounds.Play( BallSounds.SoundType.Roll, 1f );
			mPlayRollSound = false;
		}
	}

	public void PlayImpact()
	{
		StartCoroutine(_PlayImpact(transform));
	}

	private IEnumerator _PlayImpact(Transform trans)
	{
			// Spawns the impact effect at the given position and destroys it after one second.
			UnityEngine.Object impact = Instantiate(Resources.Load(mImpactName), trans.position, Quaternion.identity);
			
			yield return new WaitForSeconds(1f);
			
			Destroy(impact);
		yield return 0;
	}
	
	public override void Init()
	{

	}
	
	public override void  Uninit()
	{

	}
	
	public override void PreGameManagerStateIs( GameManager.State state )
	{

		
		// Halting on ShowTrowResults happens in the Pre broadcast, before other actors' post-state
		// handlers run.
		if( state == GameManager.State.Throw_ShowTrowResults )
		{
			SetNotReady();
		}
	}

	public override void PostGameManagerStateIs( GameManager.State state )
	{
		if( state == GameManager.State.Throw_BallThrowed )
		{
			mPlayRollSound = true;
		}
		else if( state == GameManager.State.Throw_HandleNextBall )
		{
			SetReady( GameManager.Instance.BallOrigin.position);
		}
		else if( state == GameManager.State.Throw_StopTheBall
			|| state == GameManager.State.Throw_ShowTrowResults )
		{
			mBallSounds.Stop( BallSounds.SoundType.Roll );
		}
	}

    public void DestroySplitBall()
    {
        if (splitBall != null)
        {
            GameManager.Instance.DestroySynchronizedObject(splitBallShadow);
            GameManager.Instance.DestroySynchronizedObject(splitBall.gameObject);
        }
    }
	
	/// <summary>
	/// Order matters. It removes any split copy, resets per-throw flags, places the ball at the
	/// position with no rotation, then makes it fall until its first collision freezes it. Finally
	/// it turns the trail off.
	/// </summary>
	public virtual void SetReady(Vector3 position)
	{
        DestroySplitBall();

		if(mType == BallType.Disco)
		{
			isDiscoMeshActive = true;
			EnableDiscoRays();
		}
		mImpactPlayed = false;
		mPushBallFront = false;
		mVelocityOnPinCollision = Vector3.zero;
		ballHitPins = false;


		transform.position = position;
		transform.rotation = Quaternion.identity;


		ApplyFallingForceAfterControl();


		SetTrail(false);
		
	}
	
	/// <summary>
	/// Zeroes motion but leaves the rigidbody dynamic.
	/// </summary>
	public virtual void SetNotReady()
	{
		mThrowed = false;
		mJustThrowed = false;
		
		rb.velocity = Vector3.zero;
		rb.angularVelocity = Vector3.zero;
	}
	
	/// <summary>
	/// Stores the forces only; the next FixedUpdate applies them.
	/// </summary>
	public virtual void Throw( Vector3 throwForce, Vector3 torqueForce)
	{
		mJustThrowed = true;
		mThrowForce = throwForce;
		mTorqueForce = torqueForce;
	}
	
	private void FixedThrow()
	{
		mThrowed = true;
		mStop = false;
		rb.angularDrag = mOriginalAngularDrag;
		mThrowTime = Time.time;
		mKineticAfterColision = false;
		rb.isKinematic = false;
		rb.AddForce( mThrowForce );
		rb.AddRelativeTorque( mTorqueForce );
		// The divisor depends on which torque axis dominates. Torque (6,2,0) gives
		// −(6,2,0)/sLaneFrictionFactor1, while (1,3,0) or a tie uses sLaneFrictionFactor2.
		mLaneFriction = -mTorqueForce /
        ( ( Mathf.Abs(mTorqueForce.x) > Mathf.Abs(mTorqueForce.y) )
        ? GlobalConst.sLaneFrictionFactor1
        :	GlobalConst.sLaneFrictionFactor2 );
		
		SetTrail(true);
	}
	

	
	
	public virtual void ApplySpin(float force)
	{
		// Does nothing if Awake has not yet cached the rigidbody.
		if(rb != null) rb.AddForce(new Vector3(force, 0, 0));
	}

	public virtual void ApplyFallingForceAfterControl()
	{
		rb.isKinematic = false;
		rb.velocity = Vector3.zero;
		rb.angularVelocity = Vector3.zero;
		// Arms the freeze on the next collision, so the ball drops and then settles kinematic.
		mKineticAfterColision = true;
	}

	public void Stop()
	{
		mStop = true;
	}
	
	public void SetVelocities( Vector3 velocity, Vector3 angularVelocity )
	{
		rb.velocity = velocity;
		rb.angularVelocity = angularVelocity;
	}

	public void SetTrail (bool enable)
	{
		TrailRenderer trail = GetComponent< TrailRenderer >();
		
		if(trail != null)
		{
			trail.enabled = enable;
		}
	}
	
	public void SetParticleEffects(bool enable, bool onTrigger = false)
	{		
		// First sets every child system to the requested state, then applies fixed index overrides
		// per type. Glass keeps system 0 on and Thunder keeps systems 0, 2 and 3 on, even when
		// disabling, so these types expect at least one and four child systems.
		ParticleSystem [] ps = GetComponentsInChildren<ParticleSystem>();
		
		foreach(ParticleSystem p in ps)
		{		
			p.enableEmission = enable;
		}
		
		if(mType == BallType.Slim)
		{			
			ps[1].enableEmission =  enable;
		}
		
		if(mType == BallType.Glass)
		{
			ps[0].enableEmission = true;
		}
		
		if(mType == BallType.Thunder)
		{
			ps[0].enableEmission = true;
			ps[2].enableEmission = true;
			ps[3].enableEmission = true;
		}
		
		if(mType == BallType.Disco || mType == BallType.Ice || mType == BallType.Slim)
		{
			// Disco, Ice and Slim also clear all particles 0.2 seconds later.
			StartCoroutine(DelayedClear());
		}
		

	
		if(mType == BallType.Disco)
		{
			MeshRenderer[] ms = GetComponentsInChildren<MeshRenderer>();
			
			foreach(MeshRenderer m in ms)
			{
				if(m.gameObject.name == "BOWLING_BALL_DISCO_RAYS")
				{
					// When enabled, the rays use "Particles/Additive V2". When disabled, they use
					// "Particles/Additive" only if the call came from the trigger; otherwise they
					// switch back to V2.
					m.materials[0].shader = enable ? Shader.Find("Particles/Additive V2") : Shader.Find("Particles/Additive") ;
					if(!enable && !onTrigger)
					{
						m.materials[0].shader = Shader.Find("Particles/Additive V2");
					}
				}
			}
		}
	}
	
	
	
	private IEnumerator DelayedClear()
	{	
		yield return new WaitForSeconds( 0.2f );
		
		ParticleSystem[] pss = GetComponentsInChildren<ParticleSystem>();
		// Index 0 is read directly, so at least one child system must exist. Clear(true) also
		// clears each system's children.
		if(pss[0]) { pss[0].Clear(true);}
		for(int i = 1; i < pss.Length; i++) {pss[i].Clear(true);}
		
	}
}
