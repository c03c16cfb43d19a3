/*
 * Manages one player's hold on the ball: picking it up on trigger contact, pinning it at a
 * mirrored offset every LateUpdate, turning toward the aim input while dragging, releasing it
 * after a shot, and dying. It works through static LevelController and InputController state and
 * passes animation to the PlayerAnimation among its children. The Rigidbody2D and the object
 * destroyed on death are both on this object's parent. The platform flag set by collisions is
 * cleared here when the body starts falling.
 */
using UnityEngine;
using System.Collections;

public class PlayerController : MonoBehaviour
{

    public int playerId;

    public AudioClip[] kickSounds;

    /// <summary>
    /// Hold offset: its x is mirrored by facing, and y and z are added as they are.
    /// </summary>
    [SerializeField]
    private Vector3 ballKeepPositionOffset;

    public Vector3 BallKeepPositionOffset
    {
        get { return ballKeepPositionOffset; }
        private set { ballKeepPositionOffset = value; }
    }


    private bool keepingBall;

    public delegate void PlayerAction(GameObject gameObject);
    /// <summary>
    /// Static, so all players share it; Die raises it with the dying object.
    /// </summary>
    public static event PlayerAction OnDeath;

    private CameraController cameraSelector;

    private PlayerAnimation playerAnimation;
    private GameObject ball;
    private BallBase currentBall;
    private GameObject hitImpactFX;

    private Limb[] myLimbs;

    private ArrowIndicator arrowIndicator;

    public bool die;

    private Transform myTransform;

    private Rigidbody2D myRigidbody;

    public void SetPlayerIsOnPlatform()
    {
        isOnPlatform = true;
    }
    public bool isOnPlatform
    {
        get;
        private set;
    }

    private bool mIsGettingAttacked;

    public bool isGettingAttacked
    {
        get
        {
            return mIsGettingAttacked;
        }
        set
        {
            // The timer restarts only on a change from false to true, so repeated true sets don't
            // extend the 0.5 s window LateUpdate enforces.
            if (value == true && mIsGettingAttacked == false)
            {
                isGettingAttackedTimer = 0;
            }
            mIsGettingAttacked = value;
        }
    }

    private float isGettingAttackedTimer;

    void Awake()
    {
       // Each Awake replaces the static event with a no-op handler, so Die can Invoke it without a
       // null check; handlers must subscribe after the players wake.
       OnDeath = delegate (GameObject a) { return; };
    }

   
	// Use this for initialization
	void Start ()
    {
        myTransform = transform;
        // The Rigidbody2D lives on the parent, which is the object Die destroys.
        myRigidbody = myTransform.parent.GetComponent<Rigidbody2D>();

        arrowIndicator = myTransform.GetComponentInChildren<ArrowIndicator>();
        playerAnimation = myTransform.GetComponentInChildren<PlayerAnimation>();
        currentBall = LevelController.instance.ball;
        hitImpactFX = myTransform.FindChild("HitImpactFX").gameObject;

        myLimbs = GetComponentsInChildren<Limb>();

        cameraSelector = CameraController.instance;
	}

    public PlayerAnimation GetAnimation()
    {
        return playerAnimation;
    }

    public bool getKeepingBall()
    {
        return keepingBall;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // pickupFoot is raised before the pickup attempt and undone if TakeBall declined.
        if (col.CompareTag("Ball") && !keepingBall)
        {
            playerAnimation.PickupFoot();
            TakeBall(col.gameObject);
            if (!keepingBall)
            {
                playerAnimation.ResetPickupFoot();
            }
        }
    }

    public void TakeBall(GameObject m_ball)
    {
        // Refused while already holding the ball, during GOAL, or when the ball is spiked.
        if (!keepingBall && LevelController.CurrentState != LevelState.GOAL &&
            !currentBall.ballIsSpiked)
        {
            ball = m_ball;
            // The collider change comes before the GAMEOVER check, so it still applies when the
            // pickup stops there.
            if (ball != null && currentBall.ballType == BallType.DECEPTION &&
                currentBall.powerupType == PowerUp.PowerUpType.T_POWERUP_DESTRUCTION)
            {
                ball.GetComponent<CircleCollider2D>().enabled = false;
            }
            if (LevelController.CurrentState == LevelState.GAMEOVER)
            {
                return;
            }
            keepingBall = true;
            // Picking up the ball resets the static one-shot kill counter.
            Enemy.enemysKilledOneShot = 0;

            // Any state other than IDLE or TUTORIAL is forced to IDLE.
            if (LevelController.CurrentState != LevelState.IDLE &&
                LevelController.CurrentState != LevelState.TUTORIAL)
            {
                LevelController.SetState(LevelState.IDLE);
            }
            // Faces the ball: a ball to the left, or at the same x where Sign returns 1, gives
            // scale -1.
            if (Mathf.Sign(myTransform.position.x - LevelController.ballTransform.position.x) == 1)
            {
                myTransform.localScale = new Vector3(-1, 1, 1);
            }
            else
            {
                myTransform.localScale = new Vector3(1, 1, 1);
            }

            ball.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

            currentBall.keeperBounce = false;

            ChangeBallKeepingPosition();

            playerAnimation.PickupFoot();

            LevelController.instance.SetCurrentPlayer(playerId);

            // Gamepad aim resets only when control passes from a different player.
            if (LevelController.instance.lastPlayer != this)
            {
                InputController.ResetGamePadPosition();
            }
        }
    }

    void LateUpdate()
    {
        if (isOnPlatform)
        {
            // Leaving a platform is detected as a descent faster than 0.5 units/s.
            if (myRigidbody.velocity.y < -0.5f)
            {
                isOnPlatform = false;
            }
        }
        if (die)
        {
            // While die is set, LateUpdate kills the player with no burst.
            Die(Vector3.zero, myTransform.position);
        }

        if (keepingBall)
        {
            InputController.UpdateGamePadPosition();
            // Every branch ends by pinning the ball, so it follows the player each frame; only
            // DRAG with time left also turns the player toward the aim point.
            if (InputController.TouchDown(0) || InputController.Touching(0) || InputController.useGamepad || InputController.CompareControlState(ControlState.MOUSE_RELATIVE))
            {
                if (LevelController.CurrentState == LevelState.DRAG && LevelInformation.instance.GetCurrentGametime() > 0)
                {
                    if (InputController.useGamepad || InputController.useAnalogPad || InputController.CompareControlState(ControlState.MOUSE_RELATIVE))
                    {
                        // For pad or relative-mouse aim, the player faces right when the aim x is
                        // right of them and left otherwise; the scale is written only when it
                        // changes.
                        if (InputController.IngamePadPosition.x > myTransform.position.x)
                        {
                            if (myTransform.localScale.x != 1)
                            {
                                myTransform.localScale =
                                new Vector3(1, myTransform.localScale.y, myTransform.localScale.z);
                            }
                        }
                        else
                        {
                            if (myTransform.localScale.x != -1)
                            {
                                myTransform.localScale =
                                    new Vector3(-1, myTransform.localScale.y, myTransform.localScale.z);
                            }
                        }
                    }
                    else if (InputController.CompareControlState(ControlState.DIRECT))
                    {
                        // Direct touch uses the same rule, with the touch converted to world
                        // space.
                        if (SoccerUtilities.ScreenToWorldPoint2D(InputController.TouchPosition(0)).x > myTransform.position.x)
                        {
                            if (myTransform.localScale.x != 1)
                            {
                                myTransform.localScale =
                                new Vector3(1, myTransform.localScale.y, myTransform.localScale.z);
                            }
                        }
                        else
                        {
                            if (myTransform.localScale.x != -1)
                            {
                                myTransform.localScale =
                                    new Vector3(-1, myTransform.localScale.y, myTransform.localScale.z);
                            }
                        }
                    }
                    ChangeBallKeepingPosition(true);
                }
                else
                {
                    ChangeBallKeepingPosition(true);
                }

            }
            else
            {
                ChangeBallKeepingPosition(true);
            }
        }

        if (isGettingAttacked)
        {
            isGettingAttackedTimer += Time.deltaTime;
            if (isGettingAttackedTimer > 0.5f)
            {
                isGettingAttacked = false;
            }
        }
    }

    private void ChangeBallKeepingPosition()
    {
        Vector3  newPosition = new Vector3();
        // Facing left adds the offset's x, otherwise it is subtracted. Example: offset (0.5, -0.3,
        // 0) with the player at (2, 1, 0) gives (2.5, 0.7, 0) facing left and (1.5, 0.7, 0) facing
        // right.
        if (myTransform.localScale.x == -1)
        {
            newPosition =
                new Vector3(myTransform.position.x + ballKeepPositionOffset.x, 
                            myTransform.position.y + ballKeepPositionOffset.y,
                            myTransform.position.z + ballKeepPositionOffset.z);
        }
        else
        {
            newPosition =
                new Vector3(myTransform.position.x - ballKeepPositionOffset.x, 
                            myTransform.position.y + ballKeepPositionOffset.y,
                            myTransform.position.z + ballKeepPositionOffset.z);
        }
        currentBall.KeepBallInPosition(true, newPosition);
        
    }

    /// <summary>
    /// Computes the same point as above and also writes it straight to
    /// LevelController.ballTransform.
    /// </summary>
    private void ChangeBallKeepingPosition(bool applyDirectly)
    {
        Vector3  newPosition = new Vector3();
        if (myTransform.localScale.x == -1)
        {
            newPosition =
                new Vector3(myTransform.position.x + ballKeepPositionOffset.x,
                            myTransform.position.y + ballKeepPositionOffset.y,
                            myTransform.position.z + ballKeepPositionOffset.z);
        }
        else
        {
            newPosition =
                new Vector3(myTransform.position.x - ballKeepPositionOffset.x, 
                            myTransform.position.y + ballKeepPositionOffset.y,
                            myTransform.position.z + ballKeepPositionOffset.z);
        }
        currentBall.KeepBallInPosition(true, newPosition);
        LevelController.ballTransform.position = newPosition;
    }

    public void ResetAfterShot()
    {
        // No release during GOAL, so the ball stays held.
        if(LevelController.CurrentState == LevelState.GOAL) {
            return;
        }
        
        // -1 clears the current player.
        LevelController.instance.SetCurrentPlayer(-1);
        keepingBall = false;
        playerAnimation.ResetPickupFoot();
        // The release point adds the offset without the facing mirror.
        currentBall.KeepBallInPosition(false, myTransform.position + ballKeepPositionOffset);
    }

    public int GetPlayerId()
    {
        return playerId;
    }

    public void SetPlayerId(int newPlayerId)
    {
        playerId = newPlayerId;
    }

    public void Die(Vector3 burstVelocity, Vector2 burstPoint)
    {
        // A controller not tagged Player unregisters itself from a BalancingScript on its parent;
        // a Player-tagged one unregisters its parent from one on its grandparent.
        if (!myTransform.CompareTag("Player") && myTransform.parent != null)
        {
            if (myTransform.parent.GetComponent<BalancingScript>())
            {
                BalancingScript platform = myTransform.parent.GetComponent<BalancingScript>();
                platform.UnregisterGameObjectOnBalancePlatform(gameObject);
            }
        }
        else if (myTransform.CompareTag("Player") && myTransform.parent.parent != null)
        {
            if (myTransform.parent.parent.GetComponent<BalancingScript>())
            {
                BalancingScript platform = myTransform.parent.parent.GetComponent<BalancingScript>();
                platform.UnregisterGameObjectOnBalancePlatform(myTransform.parent.gameObject);
            }
        }
        OnDeath.Invoke(gameObject);

        // The effect is detached so it outlives the destroyed player.
        hitImpactFX.SetActive(true);
        hitImpactFX.transform.parent = null;
        for (int i = 0; i < myLimbs.Length; i++)
        {
            if (myLimbs[i] != null)
            {
                // Limbs move to layer 15 before being removed with the burst.
                myLimbs[i].gameObject.layer = 15;
                myLimbs[i].Remove(burstVelocity, burstPoint);
            }
        }
        LevelController.instance.RemovePlayerFromList(playerId);

        // If the holder dies, the ball and pad are reset and drag is handed to the level's current
        // player.
        if (keepingBall)
        {
            LevelController.instance.ResetBall();
            InputController.ResetGamePadPosition();
            Singleton<HudAnalogPadRelative>.Instance.ResetPad();
            LevelController.instance.DragOnPlayer(LevelController.instance.GetCurrentPlayer());
        }

        // Destroys the parent, taking this object and its children with it.
        Destroy(myTransform.parent.gameObject);
    }

    public void GetBanned()
    {
        playerAnimation.Ban();
    }

    public void CancelBan(GameObject _gameObject)
    {
        playerAnimation.CancelBan();

        RefereeCamera refereeCamera = cameraSelector.GetCameraBehaviour<RefereeCamera>();

        refereeCamera.CancelCameraMovement();
    }

    public bool CheckFalling()
    {
        return playerAnimation.CheckFalling();
    }

    public void Strike()
    {
        // No strike while falling; otherwise the strike animation starts after 0.5 s.
        if (!CheckFalling())
            StartCoroutine(WaitForEnemyBursted());
    }

    public void UpdateArrowStatus(bool value = false)
    {
        if (arrowIndicator != null)
        {
            // The arrow shows for false and hides for true.
            arrowIndicator.show = !value;
        }
    }

    IEnumerator WaitForEnemyBursted()
    {

        yield return new WaitForSeconds(0.5f);

        playerAnimation.Strike();
    }
}
