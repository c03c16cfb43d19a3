/*
 * Pickup that gives the ball its powerUpType when the ball enters its trigger, then hides itself
 * and times the effect. During the last five seconds of powerUpDuration, the ball and HUD pad
 * sprites blink between the power-up look and the ball's base look. At expiry the ball returns to
 * T_POWERUP_NONE if it still carries this type. The pickup then respawns after powerUpRespawnTime,
 * or is destroyed when that is 0. If the ball collects the opposite type meanwhile, the shared
 * secondPowerupCollected flag makes this instance end and reappear at once.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour
{
    public delegate void PowerupAction(PowerUpType type);
    public static event PowerupAction OnPowerupUsed;

    [SerializeField]
    private float powerUpDuration = 10.0f;
    private BallBase ball;

    public enum PowerUpType
    {
        T_POWERUP_INVINCIBILITY,
        T_POWERUP_DESTRUCTION,
        T_POWERUP_NONE,
    }

    public PowerUpType powerUpType;

    [SerializeField]
    private AudioClip collectSound;

    /// <summary>
    /// Seconds since pickup. Reset to 0 on expiry or cancel.
    /// </summary>
    private float powerUpActiveTime;
    private float powerUpRemainingTime;
    [SerializeField]
    private float powerUpRespawnTime;
    /// <summary>
    /// Counts up while deactivated until it reaches powerUpRespawnTime.
    /// </summary>
    private float powerUpDeactiveTime;
    /// <summary>
    /// activated means the effect is running; deactivated means the pickup is waiting to respawn.
    /// </summary>
    private bool activated, deactivated;

    private SpriteRenderer[] childrenRenderer;
    [SerializeField]
    private GameObject particleFx;
    private Animator animator;
    private Sprite normalBallSprite;
    private Sprite powerupBallSprite;
    private GameObject TransformationFX;

	private void Awake ()
	{
        // An empty handler means OnPowerupUsed never needs a null check. Each PowerUp's Awake also
        // replaces all earlier subscribers, so listeners must subscribe after these Awake calls.
        OnPowerupUsed = delegate(PowerUpType type) { };
	}

    private void Start()
    {
        ball = LevelController.instance.ball;
        childrenRenderer = this.gameObject.GetComponentsInChildren<SpriteRenderer>();
        // Needs a child named TransformationFX with at least two children of its own, which expiry
        // re-enables.
        TransformationFX = transform.FindChild("TransformationFX").gameObject;
        animator = GetComponent<Animator>();
    }

    private void Update()
    {
        if (activated)
        {
            powerUpActiveTime += Time.deltaTime;
            powerUpRemainingTime = powerUpDuration - powerUpActiveTime;
            if (powerUpRemainingTime < 5)
            {
                // Captures the power-up sprite on the first frame of the last five seconds so
                // blinking can restore it. Cleared at expiry.
                if (powerupBallSprite == null)
                {
                    powerupBallSprite = ball.ballSpriteRenderer.sprite;
                }
                // sin > -0.5 holds for two thirds of each cycle of about 0.31 s (2π/20), so the
                // power-up sprite shows most of the time.
                if ((Mathf.Sin(powerUpRemainingTime * 20) + 0.5f) > 0)
                {
                    // Sprites change only while the ball still carries this pickup's type, so a
                    // replaced pickup leaves the ball alone.
                    if (powerUpType == PowerUpType.T_POWERUP_DESTRUCTION && ball.powerupType == PowerUp.PowerUpType.T_POWERUP_DESTRUCTION)
                    {
                        Singleton<HudAnalogPadRelative>.Instance.ChangeSprite(2);
                        ball.ballSpriteRenderer.sprite = powerupBallSprite;
                    }
                    if (powerUpType == PowerUpType.T_POWERUP_INVINCIBILITY && ball.powerupType == PowerUp.PowerUpType.T_POWERUP_INVINCIBILITY)
                    {
                        Singleton<HudAnalogPadRelative>.Instance.ChangeSprite(1);
                        ball.ballSpriteRenderer.sprite = powerupBallSprite;
                    }
                }
                else
                {
                    // Base index by ball type: NORMAL 0, TIME 3, DECEPTION 4. The same index
                    // selects ball.ballSprites and the HUD pad sprite.
                    int spriteBallStateIndex = 0;
                    if (ball.ballType == BallType.NORMAL)
                    {
                        spriteBallStateIndex = 0;
                    }
                    else if (ball.ballType == BallType.TIME)
                    {
                        spriteBallStateIndex = 3;
                    }
                    else if (ball.ballType == BallType.DECEPTION)
                    {
                        spriteBallStateIndex = 4;
                    }

                    if (powerUpType == PowerUpType.T_POWERUP_DESTRUCTION && ball.powerupType == PowerUp.PowerUpType.T_POWERUP_DESTRUCTION)
                    {
                        ball.ballSpriteRenderer.sprite = ball.ballSprites[spriteBallStateIndex];
                        Singleton<HudAnalogPadRelative>.Instance.ChangeSprite(spriteBallStateIndex);
                    }
                    if (powerUpType == PowerUpType.T_POWERUP_INVINCIBILITY && ball.powerupType == PowerUp.PowerUpType.T_POWERUP_INVINCIBILITY)
                    {
                        ball.ballSpriteRenderer.sprite = ball.ballSprites[spriteBallStateIndex];
                        Singleton<HudAnalogPadRelative>.Instance.ChangeSprite(spriteBallStateIndex);
                    }
                }
            }
            if (powerUpActiveTime >= powerUpDuration)
            {
                if (powerUpType == PowerUpType.T_POWERUP_DESTRUCTION && ball.powerupType == PowerUp.PowerUpType.T_POWERUP_DESTRUCTION)
                {
                    ball.ChangePowerupType(PowerUp.PowerUpType.T_POWERUP_NONE);
                }
                if (powerUpType == PowerUpType.T_POWERUP_INVINCIBILITY && ball.powerupType == PowerUp.PowerUpType.T_POWERUP_INVINCIBILITY)
                {
                    ball.ChangePowerupType(PowerUp.PowerUpType.T_POWERUP_NONE);
                }

                ball.powerupActive = false;
                powerupBallSprite = null;
                powerUpRemainingTime = 0;
                powerUpActiveTime = 0;

                activated = false;
                deactivated = true;

                particleFx.SetActive(false);
                TransformationFX.SetActive(false);
                TransformationFX.transform.GetChild(0).gameObject.SetActive(true);
                TransformationFX.transform.GetChild(1).gameObject.SetActive(true);

                // With respawn time 0 the pickup is removed. Otherwise the deactivated block below
                // brings it back.
                if (powerUpRespawnTime == 0)
                {
                    Destroy(this.gameObject);
                }
            }
        }
        // The pickup collected second sets this flag on the ball. Only a pickup of the opposite
        // type reacts to it and clears it.
        if (ball.secondPowerupCollected)
        {
            if (powerUpType == PowerUpType.T_POWERUP_DESTRUCTION && ball.powerupType == PowerUp.PowerUpType.T_POWERUP_INVINCIBILITY 
                || powerUpType == PowerUp.PowerUpType.T_POWERUP_INVINCIBILITY && ball.powerupType == PowerUp.PowerUpType.T_POWERUP_DESTRUCTION)
            {
                powerUpRemainingTime = 0;
                powerUpActiveTime = 0;

                activated = false;
                deactivated = true;

                particleFx.SetActive(false);
                TransformationFX.SetActive(false);
                TransformationFX.transform.GetChild(0).gameObject.SetActive(true);
                TransformationFX.transform.GetChild(1).gameObject.SetActive(true);

                // Presetting the timer to the respawn time lets the deactivated block below reset
                // the pickup in this same frame.
                powerUpDeactiveTime = powerUpRespawnTime;
                ball.secondPowerupCollected = false;
            }
        }
        
        if (deactivated == true)
        {
            powerUpDeactiveTime += Time.deltaTime;
            if (powerUpDeactiveTime >= powerUpRespawnTime)
            {
                powerUpDeactiveTime = 0;
                // The Reset trigger, renderers and collider undo what OnTriggerEnter2D hid.
                animator.SetTrigger("Reset");

                foreach (SpriteRenderer child in childrenRenderer)
                {
                    child.enabled = true;
                }
                this.GetComponent<Collider2D>().enabled = true;

                deactivated = false;
                activated = false;
            }
        }
    }

    protected void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.CompareTag("Ball"))
        {
            switch (powerUpType)
            {
                case PowerUpType.T_POWERUP_INVINCIBILITY:
                    Tutorial_5 tut5 = FindObjectOfType<Tutorial_5>();
                    if (tut5 != null) tut5.ShowTutorial();
                    break;
                case PowerUpType.T_POWERUP_DESTRUCTION:
                    Tutorial_4 tut4 = FindObjectOfType<Tutorial_4>();
                    if (tut4 != null) tut4.ShowTutorial();
                    break;
            }

            // Never null here because Awake assigned an empty handler.
            OnPowerupUsed(powerUpType);
            
            particleFx.SetActive(true);
            TransformationFX.SetActive(true);
            BallBase.ballInstance.BallTransformationFxStart();
            ball.transformation = true;
            ball.ballTransformationScale = new Vector3(2, 2, 2);
            ball.ballSpriteRenderer.transform.localScale = ball.ballTransformationScale;

            // A power-up already active on the ball marks this as the second pickup. The
            // opposite-type pickup then cancels itself in its Update.
            if (ball.powerupActive)
            {
                ball.secondPowerupCollected = true;
            }
            ball.powerupActive = true;
            animator.SetTrigger("Hide");

            switch (powerUpType)
            {
                case PowerUpType.T_POWERUP_INVINCIBILITY:
                    ball.ChangePowerupType(PowerUp.PowerUpType.T_POWERUP_INVINCIBILITY);
                    break;
                case PowerUpType.T_POWERUP_DESTRUCTION:
                    ball.ChangePowerupType(PowerUp.PowerUpType.T_POWERUP_DESTRUCTION);
                    break;
            }

            activated = true;
            // Disabling the collider blocks repeated pickups until the respawn reset re-enables
            // it.
            this.GetComponent<Collider2D>().enabled = false;

            Audio.PlaySound(collectSound, 1, true);

            if (HUDPowerUpDisplay.instance != null)
            {
                HUDPowerUpDisplay.instance.Show(powerUpType);
            }

            foreach (SpriteRenderer child in childrenRenderer)
            {
                child.enabled = false;
            }
        }
    }
}
