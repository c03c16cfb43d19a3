/*
 * Controls the ball. It picks the sprite, animator value and HUD pad sprite from the active
 * power-up and the ball type, and launches the ball in baseShoot. Each frame Update holds the ball
 * in place, pulses the burning tint, counts down the spiked state and runs the elastic and scale
 * effects. FixedUpdate probes for ground just below the center, applies friction and caps speed at
 * maxSpeed. Start resolves the child objects, the shoot indicator and the animator, so it must run
 * before shooting or changing power-ups. Subclasses supply Shoot, which is empty here.
 */
using UnityEngine;

public class BallBase : MonoBehaviour
{
	private const float minDistance = 0;
	private const float maxDistance = 7.5f;

	[SerializeField]
	protected AudioClip[] kickSounds;
	[SerializeField]
	protected AudioClip[] kickSoundsMetal;
	[SerializeField]
	protected AudioClip[] kickSoundsSpike;
	[SerializeField]
	protected AudioClip ballSpikePop;
	[SerializeField]
	protected AudioClip ballFireSwoosh;
	[SerializeField]
	private GameObject puffFX;
	private GameObject puffFXInst;

	public Sprite[] ballSprites;
	[SerializeField]
	private LayerMask groundLayers;
	[HideInInspector]
	public bool isGrounded;
	[HideInInspector]
	public bool keeperBounce;

	private float velocityMagnitude;
	/// <summary>
	/// Start sets this to shootPower × 15.5 × 0.725; with the default shootPower of 1 that is about
	/// 11.24 units per second.
	/// </summary>
	private float maxSpeed;
	private float shootPowerMultiplier;

	[HideInInspector]
	public PowerUp.PowerUpType powerupType = PowerUp.PowerUpType.T_POWERUP_NONE;
	public delegate void NotifyCollidersDelegate(bool _state);
	/// <summary>
	/// Raised with true when the destruction power-up starts and with false when it is replaced by
	/// another type.
	/// </summary>
	public event NotifyCollidersDelegate OnEnemyCollidersOff;
	[SerializeField]
	[Range(0f, 5f)]
	protected float shootPower = 1f;
	/// <summary>
	/// Power-up sprites take precedence: invincibility uses index 1 and destruction index 2.
	/// Otherwise NORMAL maps to 0, TIME to 3, DECEPTION to 4, and any other type falls back to 0,
	/// so ballSprites needs at least five entries.
	/// </summary>
	private Sprite currentBallSprite
	{
		get
		{
			switch (powerupType)
			{
				case PowerUp.PowerUpType.T_POWERUP_INVINCIBILITY: return ballSprites[1];
				case PowerUp.PowerUpType.T_POWERUP_DESTRUCTION: return ballSprites[2];
				default:
					int spriteIndex = 0;
					if (ballType == BallType.NORMAL) spriteIndex = 0;
					else if (ballType == BallType.TIME) spriteIndex = 3;
					else if (ballType == BallType.DECEPTION) spriteIndex = 4;
					return ballSprites[spriteIndex];
			}
		}
	}
	[SerializeField]
	private GameObject burningParticles;
	[HideInInspector]
	public BallType ballType { get; private set; }
	/// <summary>
	/// Only TIME and DECEPTION update the visuals; setting NORMAL stores the type but leaves the
	/// sprite, animator and HUD sprite unchanged.
	/// </summary>
	public void SetBallType(BallType newType)
	{
		ballType = newType;

		if (ballType == BallType.TIME)
		{
			ballSpriteRenderer.sprite = ballSprites[3];
			ballAnimator.SetInteger("ballType", 3);
			Singleton<HudAnalogPadRelative>.Instance.ChangeSprite(3);
		}
		else if (ballType == BallType.DECEPTION)
		{
			ballSpriteRenderer.sprite = ballSprites[4];
			ballAnimator.SetInteger("ballType", 4);
			Singleton<HudAnalogPadRelative>.Instance.ChangeSprite(4);
		}
	}

	/// <summary>
	/// Multiplied into velocity on each grounded physics step. At 50 steps per second, and ignoring
	/// other forces, speed falls to about 0.98^50 ≈ 0.36 of its value after one second.
	/// </summary>
	protected float groundFriction = 0.98f;
	protected float magnitudeSoundFactor = 1f;
	public static BallBase ballInstance;

	[SerializeField]
	private GameObject ballTransformationFx;

	private bool ballBurning;
	private bool ballPulsing;
	private float pulseTimer;
	private GameObject burningParticleSystem;
	private GameObject trailParticleSystem;
	private ParticleSystem ballFire1;
	private ParticleSystem ballFire2;
	private ParticleSystem trailParticle;

	private bool keepBallInPosition;
	private Vector3 ballKeepPosition;

	/// <summary>
	/// Seconds since the ball was last held in place: reset to 0 while held and increased by scaled
	/// time otherwise.
	/// </summary>
	[HideInInspector]
	public float flyTime;

	[HideInInspector]
	public bool ballIsSpiked;
	/// <summary>
	/// Set to 2 by SpikedBall and counted down in real seconds, because Update divides deltaTime by
	/// timeScale.
	/// </summary>
	public float spikedBallTimer;
	public bool powerupActive;
	public bool secondPowerupCollected;

	[HideInInspector]
	public SpriteRenderer ballSpriteRenderer;
	protected Transform ballSprite;

	private Sprite previousBallSprite;

	//BALL GLOW
	private BallPulse ballPulse;

	//TRANSFORMATION
	public bool transformation;
	public Vector3 ballTransformationScale;

	private ShootIndicator shootIndicator;

	[SerializeField]
	private AnimationCurve shootPowerCurve;

	private Animator ballAnimator;
	/// <summary>
	/// Sign of the vertical velocity. Mathf.Sign returns 1 for zero, so a ball at rest reads as
	/// moving up.
	/// </summary>
	private int yDirectionBall;

	[SerializeField]
	private float elasticTime = 0.75f;
	[SerializeField]
	private float elasticForce = 1.0f;
	/// <summary>
	/// Start sets this equal to elasticTime, so ElasticEffect stays idle until the counter is set
	/// below elasticTime.
	/// </summary>
	private float elasticCounter;
	private float elasticSpeed;
	private Vector3 elasticVector;
	private Vector3 elasticDir;

	/// <summary>
	/// Makes SpikedBall act once; only ResetSpikedBall clears it.
	/// </summary>
	public bool wasSpiked;

	void Awake()
	{
		// The most recently awakened ball becomes the static reference.
		ballInstance = this;
	}

	// Use this for initialization
	protected void Start()
	{
		shootPowerMultiplier = 15.5f;
		// A full-strength shot (curve value 1, shootPower 1) starts at 15.5 but is clamped by
		// FixedUpdate to about 11.24, so the top 27.5% of shot speed is cut off.
		maxSpeed = shootPower * shootPowerMultiplier * 0.725f;
		elasticCounter = elasticTime;

		// These lookups need children named BallSprite, BallFire (containing BallFire1 and
		// BallFire2) and Trail (containing Particle System); a missing child throws here.
		ballSprite = transform.FindChild("BallSprite");
		ballSpriteRenderer = ballSprite.GetComponent<SpriteRenderer>();
		ballPulse = this.gameObject.GetComponentInChildren<BallPulse>();

		shootIndicator = GameObject.FindGameObjectWithTag("ShootIndicator").GetComponent<ShootIndicator>();

		ballAnimator = ballSpriteRenderer.GetComponent<Animator>();

		burningParticleSystem = transform.FindChild("BallFire").gameObject;
		trailParticleSystem = transform.FindChild("Trail").gameObject;

		ballFire1 = burningParticleSystem.transform.FindChild("BallFire1").GetComponent<ParticleSystem>();
		ballFire2 = burningParticleSystem.transform.FindChild("BallFire2").GetComponent<ParticleSystem>();
		trailParticle = trailParticleSystem.transform.FindChild("Particle System").GetComponent<ParticleSystem>();

		// Assigning rather than adding a no-op handler means raising the event never finds a null
		// delegate. It also drops any handler subscribed before Start ran.
		OnEnemyCollidersOff =  (bool _) => {};

		// Detached from the ball so the effect no longer follows the ball's transform.
		ballTransformationFx.transform.parent = null;

		// A single puff instance is created once and reused by BallFX.
		puffFXInst = Instantiate(puffFX, transform.position, transform.rotation) as GameObject;
	}

	//Actual shooting
	protected void baseShoot(Vector3 ShootTargetPosition)
	{
		if (powerupType == PowerUp.PowerUpType.T_POWERUP_INVINCIBILITY)
		{
			Audio.PlaySound(SoccerUtilities.GetRandomClipFromArray(kickSoundsMetal));
		}
		else if (powerupType == PowerUp.PowerUpType.T_POWERUP_DESTRUCTION)
		{
			Audio.PlaySound(SoccerUtilities.GetRandomClipFromArray(kickSoundsSpike));
		}
		else
		{
			Audio.PlaySound(SoccerUtilities.GetRandomClipFromArray(kickSounds));
		}

		if (ballBurning)
		{
			Audio.PlaySound(ballFireSwoosh);
		}
	
		// Converting to Vector2 drops z, so the aim direction lies in the 2D plane.
		Vector2 ShootTarget = ShootTargetPosition;
		Vector2 ballPosition = transform.position;

		SoccerUtilities.PlayVibration(93);

		float indicatorStrength = shootIndicator.GetIndicatorStrength();

		// Speed is the curve value at the indicator strength × shootPower × 15.5. For example, a
		// curve value of 0.5 with shootPower 1 gives 7.75. If the target equals the ball position,
		// the normalized direction is zero and the ball does not move.
		GetComponent<Rigidbody2D>().velocity = (ShootTarget - ballPosition).normalized * (shootPowerCurve.Evaluate(indicatorStrength) * (shootPower * shootPowerMultiplier));

		yDirectionBall = (int)Mathf.Sign(GetComponent<Rigidbody2D>().velocity.y);
	}

	/// <summary>
	/// Activating zeroes the motion and snaps the ball at once, and Update repeats this every
	/// frame. Deactivating only clears the flag, so the ball stays at rest until it is shot or
	/// pushed.
	/// </summary>
	public void KeepBallInPosition(bool activated, Vector3 ballKeepPosition)
	{
		if (activated)
		{
			this.ballKeepPosition = ballKeepPosition;

			flyTime = 0f;
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			GetComponent<Rigidbody2D>().angularVelocity = 0f;

			transform.position = ballKeepPosition;
		}

		keepBallInPosition = activated;
	}

	public int GetYDirectionBall()
	{
		return yDirectionBall;
	}

	/// <summary>
	/// Enabling shows fire only while the ball is burning, while disabling always hides it. The
	/// trail follows the value, and Clear removes particles that are already alive.
	/// </summary>
	public void SetParticleSystems(bool value)
	{
		if (ballBurning && value)
		{
			burningParticleSystem.SetActive(true);
			ballFire1.Clear();
			ballFire2.Clear();
		}
		if (!value)
		{
			burningParticleSystem.SetActive(false);
			ballFire1.Clear();
			ballFire2.Clear();
		}

		trailParticleSystem.SetActive(value);
		trailParticle.Clear();
	}

	void Update()
	{
		// While paused nothing advances, including flyTime and the spiked countdown.
		if (LevelController.instance.CompareCurrentState(LevelState.PAUSE))
		{
			return;
		}

		if (keepBallInPosition)
		{
			flyTime = 0f;
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			GetComponent<Rigidbody2D>().angularVelocity = 0f;

			transform.position = ballKeepPosition;
		}
		else
		{
			flyTime += Time.deltaTime;
		}

		if (ballPulsing)
		{
			if(LevelController.CurrentState != LevelState.PAUSE && IngameMenuController.instance != null && !IngameMenuController.instance.GetExtraTimePanel().activeInHierarchy)
				pulseTimer += Time.deltaTime / Time.timeScale * 6 ;
			// The green channel is (sin + 1.25) × 0.5, which ranges from 0.125 to 1.125, and blue
			// is 0.75 of that. At sin = −1 this gives green 0.125 and blue about 0.094, for an
			// orange-red tint.
			ballSpriteRenderer.color = new Color(	1.0f,
													(Mathf.Sin(pulseTimer) + 1.25f) * 0.5f,
													0.75f * (Mathf.Sin(pulseTimer) + 1.25f) * 0.5f,
													1);

			if(LevelController.CurrentState == LevelState.GAMEOVER)
			{
				DisableBallPulsing();
			}
		}

		// While spiked, the ball is kinematic, the game timer is stopped and the sprite spins at
		// 60°/s. After 2 real seconds the ball, the gamepad and the level ball are reset.
		if (ballIsSpiked)
		{
			GetComponent<Rigidbody2D>().isKinematic = true;
			spikedBallTimer -= Time.deltaTime / Time.timeScale;
			LevelInformation.instance.stopedGameTime = true;
			ballSprite.localEulerAngles += new Vector3(0, 0, 60 * Time.deltaTime);

			if (spikedBallTimer <= 0f)
			{
				ResetSpikedBall();
				InputController.ResetGamePadPosition();
				LevelController.instance.ResetBall();
			}
		}

		if (powerupType == PowerUp.PowerUpType.T_POWERUP_NONE)
		{
			// A spike only takes effect on a ball with a power-up, so this reset never cancels the
			// spiked spin.
			ballSprite.rotation = Quaternion.identity;
		}

		ElasticEffect();

		if (transformation) TransformationEffect();

		// The first 0.1 s of flight keeps the direction set by the shot.
		if (flyTime > 0.1f)
		{
			yDirectionBall = (int)Mathf.Sign(GetComponent<Rigidbody2D>().velocity.y);
		}
	}

	/// <summary>
	/// Restores physics, the sorting layer and the sprite from currentBallSprite, and parks the
	/// animator in its default state. Pulsing restarts if the ball is still burning, since
	/// SpikedBall turned it off.
	/// </summary>
	public void ResetSpikedBall()
	{
		GetComponent<Rigidbody2D>().isKinematic = false;
		GetComponent<Rigidbody2D>().fixedAngle = false;

		ballSpriteRenderer.sprite = this.currentBallSprite;
		ballSpriteRenderer.sortingLayerName = "Ball";

		ballAnimator.Play("Ball@Default");
		ballAnimator.enabled = false;

		LevelInformation.instance.stopedGameTime = false;
		ballIsSpiked = false;

		if (ballBurning)
		{
			EnableBallPulsing();
		}

		wasSpiked = false;
	}

	private void TransformationEffect()
	{
		// Vector3 inequality here is approximate, so the lerp ends, and clears transformation,
		// once the sprite scale is close to the ball's scale.
		if (ballSpriteRenderer.transform.localScale != transform.localScale)
		{
			ballSpriteRenderer.transform.localScale = Vector3.Lerp(ballSpriteRenderer.transform.localScale, transform.localScale, 5.0f * Time.deltaTime);
		}
		else transformation = false;
	}

	private void ElasticEffect()
	{
		if (elasticCounter < elasticTime)
		{
			elasticCounter += Time.deltaTime;
			// Each frame adds elasticDir × sin(counter × elasticSpeed) × 0.02 to elasticVector.
			// The Slerp then moves from that toward the real scale by counter / elasticTime, so
			// the wobble fades out by the end.
			float forceFactor = (Mathf.Sin(elasticCounter * elasticSpeed)) * 0.02f;

			elasticVector += (elasticDir * forceFactor);

			ballSpriteRenderer.transform.localScale = Vector3.Slerp(elasticVector,
																	transform.localScale,
																	Mathf.Clamp(elasticCounter / elasticTime, 0f, 1f));

			if (elasticCounter >= elasticTime) elasticCounter = elasticTime;
		}
	}

	public void BallTransformationFxStart()
	{
		// Disabling and re-enabling restarts the effect, and the child scale is reset to 2 first.
		ballTransformationFx.SetActive(false);
		ballTransformationFx.transform.GetChild(0).localScale = Vector3.one * 2f;
		ballTransformationFx.SetActive(true);
	}

	public void BallTransformationFxEnd()
	{
		ballTransformationFx.SetActive(false);
	}

	void FixedUpdate()
	{
		float groundDist = 0.301f;
		// Probes a point 0.301 below the center; the ball is grounded when any collider in
		// groundLayers covers that point.
		isGrounded = Physics2D.OverlapPoint(transform.position + new Vector3(0f, -groundDist, 0f), groundLayers);

		if (isGrounded)
		{
			GetComponent<Rigidbody2D>().velocity *= groundFriction;
		}

		if (GetComponent<Rigidbody2D>().velocity.magnitude > maxSpeed)
		{
			GetComponent<Rigidbody2D>().velocity = GetComponent<Rigidbody2D>().velocity.normalized * maxSpeed;
		}

		velocityMagnitude = GetComponent<Rigidbody2D>().velocity.magnitude;
	}

	protected void OnCollisionEnter2D(Collision2D collision)
	{
		// Collisions without contact points are ignored. Non-enemy hits with a relative speed
		// above 5 trigger vibration.
		if(collision.contacts.Length == 0)
		{
			return;
		}

		if (!collision.gameObject.CompareTag("Enemy"))
		{
			if (collision.relativeVelocity.magnitude > 5f)
			{
				SoccerUtilities.PlayVibration(97);
			}
		}
	}

	public float GetVelocityMagnitude()
	{
		return velocityMagnitude;
	}

	public void ChangePowerupType(PowerUp.PowerUpType newPowerupType)
	{
		if (powerupType == PowerUp.PowerUpType.T_POWERUP_DESTRUCTION
			&& newPowerupType != PowerUp.PowerUpType.T_POWERUP_DESTRUCTION)
		{
			OnEnemyCollidersOff(false);
		}

		powerupType = newPowerupType;

		// All three layer ignores are cleared on every call, so only the invincibility case turns
		// the 8/18 ignore back on.
		Physics2D.IgnoreLayerCollision(8, 11, false);
		Physics2D.IgnoreLayerCollision(8, 17, false);
		Physics2D.IgnoreLayerCollision(8, 18, false);

		switch (powerupType)
		{
			case PowerUp.PowerUpType.T_POWERUP_NONE:	//STANDARD BALL
			{
				int spriteIndex = 0;
				if (ballType == BallType.NORMAL) spriteIndex = 0;
				else if (ballType == BallType.TIME) spriteIndex = 3;
				else if (ballType == BallType.DECEPTION) spriteIndex = 4;
				ballSpriteRenderer.sprite = ballSprites[spriteIndex];
				ballAnimator.SetInteger("ballType", spriteIndex);
				Singleton<HudAnalogPadRelative>.Instance.ChangeSprite(spriteIndex);
				ballSpriteRenderer.color = new Color(ballSpriteRenderer.color.r, ballSpriteRenderer.color.g, ballSpriteRenderer.color.b, 1f);
			}
				break;

			case PowerUp.PowerUpType.T_POWERUP_INVINCIBILITY:	//INVINCIBLE BALL
				ballSpriteRenderer.sprite = ballSprites[1];
				ballSpriteRenderer.color = new Color(ballSpriteRenderer.color.r, ballSpriteRenderer.color.g, ballSpriteRenderer.color.b, 1f);
				Singleton<HudAnalogPadRelative>.Instance.ChangeSprite(1);
				Physics2D.IgnoreLayerCollision(8, 18, true);
				// Invincibility pairs sprite 1 with animator value 2, while destruction pairs
				// sprite 2 with animator value 1.
				ballAnimator.SetInteger("ballType", 2);
				break;

			case PowerUp.PowerUpType.T_POWERUP_DESTRUCTION:	//DESTRUCTION BALL
				ballSpriteRenderer.sprite = ballSprites[2];
				ballSpriteRenderer.color = new Color(ballSpriteRenderer.color.r, ballSpriteRenderer.color.g, ballSpriteRenderer.color.b, 1f);
				ballAnimator.SetInteger("ballType", 1);
				Singleton<HudAnalogPadRelative>.Instance.ChangeSprite(2);
				OnEnemyCollidersOff(true);
				break;
		}
	}

	public void SetBallBurning()
	{
		// ballBurning stays set when DisableBallPulsing stops the visuals, which lets
		// ResetSpikedBall restart pulsing.
		ballBurning = true;
		EnableBallPulsing();
	}

	public bool GetBallBurning()
	{
		return ballBurning;
	}

	private void EnableBallPulsing()
	{
		ballPulse.gameObject.SetActive(true);
		ballPulsing = true;

		burningParticles.SetActive(true);
	}

	public void DisableBallPulsing()
	{
		ballPulsing = false;
		burningParticles.SetActive(false);

		ballPulse.gameObject.SetActive(false);
		ballSpriteRenderer.color = Color.white;
	}

	public void SpikedBall()
	{
		// A ball without a power-up only sets wasSpiked and returns, so later spikes are ignored
		// until ResetSpikedBall runs.
		if (!wasSpiked)
		{
			wasSpiked = true;

			if (powerupType == PowerUp.PowerUpType.T_POWERUP_NONE)
			{
				return;
			}

			if (ballBurning)
			{
				DisableBallPulsing();
			}

			previousBallSprite = ballSpriteRenderer.sprite;

			BallFX();

			ballAnimator.enabled = true;
			ballAnimator.SetTrigger("isSpiked");

			ballSpriteRenderer.sortingLayerName = "Foreground";

			spikedBallTimer = 2f;

			ballIsSpiked = true;

			transform.rotation = Quaternion.identity;
			// Freezing physics rotation leaves only the sprite spin from Update visible.
			GetComponent<Rigidbody2D>().fixedAngle = true;

			Audio.PlaySound(ballSpikePop);
		}
	}

	public virtual void Shoot(Vector3 ShootTargetPosition)
	{
	}

	public void BallFX() {
		// Toggling the instance off and on restarts the puff at the ball's current position.
		puffFXInst.SetActive(false);
		puffFXInst.transform.position = transform.position;
		puffFXInst.SetActive(true);
	}
}
