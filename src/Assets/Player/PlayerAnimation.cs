/*
 * Drives the player's Animator and moves the player's parent transform directly, according to the
 * state layer 0 is in. Each Update feeds the animator the distances to the ball and the floor. It
 * detects falling from the vertical velocity of the Rigidbody2D two levels up. Then, unless the
 * game is paused or this component is disabled, it dispatches to Run, Jump, Falling or
 * KickGroundState by state hash. Celebrating runs separately and keeps the player pacing inside
 * the level width. StartMoving and AbortAnimation gate movement, and Init and startShoot rearm the
 * teleport timers.
 */
using UnityEngine;

public class PlayerAnimation : MonoBehaviour
{
    /// <summary>
    /// Set true by startShoot and false by ResetAnimationDone.
    /// </summary>
    public bool animationDone;

    /// <summary>
    /// Full-path hashes compared with the layer 0 state nameHash; layer and state names must match
    /// the controller exactly.
    /// </summary>
    private static readonly int runState = Animator.StringToHash("Foreground.Run");
    private static readonly int jumpState = Animator.StringToHash("Foreground.Jump");
    private static readonly int fallingState = Animator.StringToHash("Foreground.Falling");
    private static readonly int walkState = Animator.StringToHash("Foreground.Walk");
    private static readonly int kickGroundState = Animator.StringToHash("Foreground.Ground Slide Kick");

    private static readonly int celebrateRunState = Animator.StringToHash("Base.Celebrate Run");
    private static readonly int celebrateJumpState = Animator.StringToHash("Base.Celebrate Jump");
    private static readonly int celebrateSlideStartState = Animator.StringToHash("Base.Celebrate Slide Start");
    private static readonly int celebrateSlideRunState = Animator.StringToHash("Base.Celebrate Slide Run");
    private static readonly int celebrateSlideState = Animator.StringToHash("Base.Celebrate Slide");
    /// <summary>
    /// A transition hash, checked so the slide branch already moves during the transition into the
    /// slide start.
    /// </summary>
    private static readonly int idleSlideTransition = Animator.StringToHash("Foreground.Celebrate -> Foreground.Celebrate Slide Start");

    public Animator animator { get; private set; }

    private AnimatorStateInfo currentBaseState;

    private Transform ball;
    private Transform bottomLevelBorder;
    private Transform parentTransform;
    private float startXScale;

    /// <summary>
    /// Delay before Jump may snap the player to ball height; -1 marks it expired and stays until
    /// ResetVariables rearms it.
    /// </summary>
    private float jumpTeleportTimer;
    /// <summary>
    /// Delay before Run may pull the player toward a distant ball.
    /// </summary>
    private float runTeleportTimer;

    private float xDistanceToBall;
    private float xDistanceToBallAbs;
    private float yDistanceToBall;
    private float yDistanceToFloor;

    private float rnd;

    private float fallTimer;

    private float slidingResetTimer;

    /// <summary>
    /// Horizontal speed shared by running, ground kick and celebrating; the kick and slide branches
    /// decay it.
    /// </summary>
    private float xMoveSpeed;

    /// <summary>
    /// -1 or 1, giving the sign of horizontal motion and of the facing scale.
    /// </summary>
    private int direction;

    /// <summary>
    /// True from Start until StartMoving, so no movement runs before StartMoving is called.
    /// </summary>
    private bool disabled;
    private bool celebrate;

    /// <summary>
    /// True from the moment the body drops faster than 1 unit/s until
    /// ForwardFallingAnimationFinished.
    /// </summary>
    private bool alreadyFalling;

    private Vector2 levelBoundaries;

    private PlayerController playerController;

    private void Start()
    {
        animator = GetComponent<Animator>();

        playerController = transform.parent.GetComponent<PlayerController>();

        ball = GameObject.FindWithTag("Ball").transform;
        bottomLevelBorder = GameObject.Find("BottomLevelBorder").transform;

        parentTransform = transform.parent;

        disabled = true;
        Init();

    }

    public void Init()
    {
        // Stored as an absolute value so Run can multiply it by direction to face either way.
        startXScale = Mathf.Abs(parentTransform.localScale.x);
        ResetVariables();
    }

    public void startShoot()
    {
        animationDone = true;
        animator.SetBool("startMoving", false);
        if (playerController.kickSounds.Length > 0)
        {
            Audio.PlaySound(SoccerUtilities.GetRandomClipFromArray(playerController.kickSounds), 1);
        }

        ResetVariables();
    }

    void Update()
    {
        // Falling
        if (!alreadyFalling)
        {
            // Falling starts when the body drops faster than 1 unit/s; fallTimer holds the fall
            // state for at least 1 s.
            if (transform.parent.parent.GetComponent<Rigidbody2D>().velocity.y < -1)
            {
                animator.SetBool("landing", false);
                animator.SetBool("falling", true);
                alreadyFalling = true;
                fallTimer = 1f;
            }
        }
        else
        {
            // Landing is flagged as soon as the body stops descending, even while the timer still
            // runs.
            if (transform.parent.parent.GetComponent<Rigidbody2D>().velocity.y >= 0)
            {
                animator.SetBool("landing", true);
            }
        }

        if (alreadyFalling)
        {
            if (fallTimer > 0)
            {
                fallTimer -= Time.deltaTime;
            }
            else
            {
                // After the minimum second, the fall ends once descent is slower than 1 unit/s.
                // Example: a 0.4 s drop still ends at 1 s, while a 2 s drop ends when velocity
                // rises above -1.
                if (transform.parent.parent.GetComponent<Rigidbody2D>().velocity.y >= -1)
                {
                    fallTimer = 0;
                    animator.SetBool("landing", true);
                    ForwardFallingAnimationFinished();
                }
            }
        }

        // Set before the pause check so the animator keeps getting it while paused.
        animator.SetFloat("yDistanceToBall", Mathf.Abs(transform.root.position.y + playerController.BallKeepPositionOffset.y - ball.transform.position.y));
        // The integer Range excludes its upper bound, giving 0, 1 or 2, rerolled every frame.
        animator.SetInteger("randomIdle", Random.Range(0, 3));

        if (LevelController.CurrentState == LevelState.PAUSE)
        {
            return;
        }

        // Celebration runs ahead of the disabled check, and it sets disabled itself.
        if (celebrate)
        {
            Celebrating();
        }

        if (disabled)
        {
            return;
        }

        currentBaseState = animator.GetCurrentAnimatorStateInfo(0);

        xDistanceToBall = transform.position.x - ball.position.x;
        xDistanceToBallAbs = Mathf.Abs(xDistanceToBall);
        yDistanceToBall = ball.position.y - transform.position.y;
        yDistanceToFloor = transform.parent.transform.position.y - bottomLevelBorder.position.y;

        animator.SetFloat("xDistanceToBall", xDistanceToBall);
        animator.SetFloat("xDistanceToBallAbs", xDistanceToBallAbs);
        animator.SetFloat("yDistanceToFloor", yDistanceToFloor);
        // Counts as facing only when the ball is to the right and the scale is exactly 1.
        animator.SetBool("isFacingTheBall", ball.position.x > parentTransform.position.x && parentTransform.localScale.x == 1);

        if (currentBaseState.nameHash == runState || currentBaseState.nameHash == walkState)
        {
            Run();
        }
        else if (currentBaseState.nameHash == jumpState)
        {
            Jump();
        }
        else if (currentBaseState.nameHash == fallingState)
        {
            Falling();
        }
        else if (currentBaseState.nameHash == kickGroundState)
        {
            KickGroundState();
        }
    }

    private void Run()
    {
        var stopDistance = 0.7f;
        // Speed is 3 in the walk state and 7 in the run state.
        xMoveSpeed = currentBaseState.nameHash == walkState ? 3 : 7;
        direction = ball.position.x < transform.position.x ? -1 : 1;

        // Within 0.7 of the ball the player neither moves nor turns.
        if (xDistanceToBallAbs < stopDistance)
        {
            return;
        }

        // With a distant ball and no touch, an extra step proportional to the gap is added each
        // frame once runTeleportTimer (0.2 s after a reset) runs out. Example: a gap of 10 adds
        // 8.6 * DT() * 60, which is the whole gap minus 1.4 when DT() * 60 is 1.
        if (xDistanceToBallAbs >= 5 && !InputController.Touching(0))
        {
            if (runTeleportTimer > 0)
            {
                runTeleportTimer -= SoccerUtilities.DT();
            }
            else
            {
                parentTransform.position += Vector3.right * (direction * (xDistanceToBallAbs - stopDistance * 2f) * SoccerUtilities.DT() * 60);
            }
        }

        parentTransform.position += Vector3.right * (direction * SoccerUtilities.DT() * xMoveSpeed);

        // Mirrors the parent so it faces the ball.
        parentTransform.localScale = new Vector3(startXScale * direction, parentTransform.localScale.y, parentTransform.localScale.z);
    }

    private void Jump()
    {
        // Only a vertical gap of 2.5 or more runs the snap timer.
        if (Mathf.Abs(yDistanceToBall) >= 2.5f)
        {
            if (jumpTeleportTimer > 0)
            {
                jumpTeleportTimer -= SoccerUtilities.DT();

                // When the timer expires, -1 lets the next frame snap, and from then on it skips
                // the normal rise until ResetVariables.
                if (jumpTeleportTimer <= 0)
                {
                    jumpTeleportTimer = -1;
                }
            }
            else if (jumpTeleportTimer == -1)
            {
                // When shootDirection is -1, the player stops 1 unit short of the ball height.
                float yOffset = animator.GetInteger("shootDirection") == -1 ? 1 : 0;
                parentTransform.position += Vector3.up * (yDistanceToBall - yOffset);
            }
        }

        if (jumpTeleportTimer == -1)
        {
            return;
        }

        Vector3 previousPosition = InputController.TouchPrevPosition(0);

        Vector3 touchPosition = Camera.main.ScreenToWorldPoint(new Vector3(previousPosition.x - Camera.main.transform.position.x, previousPosition.y, -Camera.main.transform.position.z));

        // Rises DT() * 10 per frame, capped at 0.2, and never above the ball; the clamp also sets
        // z to 0.
        parentTransform.position += Vector3.up * Mathf.Clamp(SoccerUtilities.DT() * 10, 0f, 0.2f);

        if (parentTransform.position.y > ball.position.y)
        {
            parentTransform.position = new Vector3(parentTransform.position.x, ball.position.y, 0f);
        }

        bool ballIsInFront = ball.position.x < touchPosition.x;
        bool playerIsFacingRight = parentTransform.localScale.x == startXScale;

        // The value is 1 when "ball left of the touch point" agrees with "facing right", otherwise
        // -1; the snap above reads it back.
        animator.SetInteger("shootDirection", ballIsInFront == playerIsFacingRight ? 1 : -1);
    }

    private void KickGroundState()
    {
        // Keeps sliding in the last run direction while losing 1 unit/s of speed each second.
        xMoveSpeed -= Time.deltaTime;
        parentTransform.position += Vector3.right * (direction * SoccerUtilities.DT() * xMoveSpeed);
    }

    private void Falling()
    {
        // Uses the same capped step as Jump, but downward, and never goes below the bottom border.
        parentTransform.position += Vector3.down * Mathf.Clamp(SoccerUtilities.DT() * 10, 0, 0.2f);

        if (parentTransform.position.y < bottomLevelBorder.position.y)
        {
            parentTransform.position = new Vector3(parentTransform.position.x, bottomLevelBorder.position.y, 0);
        }
    }

    private void Celebrating()
    {
        // Tests the next step against the open range (0, LevelWidth); if the step would leave that
        // range, the player turns around instead of moving.
        if (parentTransform.position.x + direction * xMoveSpeed * SoccerUtilities.DT() > levelBoundaries.x && parentTransform.position.x + direction * xMoveSpeed * SoccerUtilities.DT() < levelBoundaries.y)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).nameHash == celebrateRunState)
            {
                parentTransform.position += Vector3.right * (direction * SoccerUtilities.DT() * xMoveSpeed);
                disabled = true;
            }
            else if (animator.GetCurrentAnimatorStateInfo(0).nameHash == celebrateJumpState)
            {
                disabled = true;
            }
            else if (animator.GetCurrentAnimatorStateInfo(0).nameHash == celebrateSlideState || animator.GetCurrentAnimatorStateInfo(0).nameHash == celebrateSlideStartState
                                                                                              || animator.GetAnimatorTransitionInfo(0).nameHash == idleSlideTransition)
            {
                parentTransform.position += Vector3.right * (direction * SoccerUtilities.DT() * xMoveSpeed);
                disabled = true;

                // The slide slows by 5 units/s each second, reaching zero from 5 in about a
                // second. A negative value is clamped to 0, and the check below then fires in the
                // same frame: slideReset turns on for 1.5 s and the speed goes back to 5.
                if (xMoveSpeed > 0)
                {
                    xMoveSpeed -= 5 * Time.deltaTime;
                }
                else if (xMoveSpeed < 0)
                {
                    xMoveSpeed = 0;
                }

                if (xMoveSpeed == 0)
                {
                    animator.SetBool("slideReset", true);
                    slidingResetTimer = 1.5f;
                    xMoveSpeed = 5;
                }
            }
            else if (animator.GetCurrentAnimatorStateInfo(0).nameHash == celebrateSlideRunState)
            {
                xMoveSpeed = 5;
                parentTransform.position += Vector3.right * (direction * SoccerUtilities.DT() * xMoveSpeed);

                // slideReset is cleared after 1.5 s spent in slide-run.
                slidingResetTimer -= Time.deltaTime;
                if (slidingResetTimer <= 0)
                {
                    animator.SetBool("slideReset", false);
                }
            }
        }
        else
        {
            direction *= -1;
            // Mirrors facing; the y and z scales are forced to 1.
            parentTransform.localScale = new Vector3(parentTransform.localScale.x * -1, 1, 1);
        }


    }

    private void ResetVariables()
    {
        // Rearmed by Init and startShoot.
        jumpTeleportTimer = 0.1f;
        runTeleportTimer = 0.2f;
    }

    public void StartShooting()
    {
        animator.SetTrigger("startShooting");
    }

    public void StartMoving()
    {
        animator.SetBool("startMoving", true);
        disabled = false;
    }

    public void AbortAnimation()
    {
        animator.ResetTrigger("startShooting");
        animator.SetBool("startMoving", false);
        disabled = true;
    }

    public void ResetAnimationDone()
    {
        animationDone = false;
    }

    public void Celebrate()
    {
        if (!celebrate)
        {
            // rnd selects the celebration in the animator; above y 0.5, only 0.5 or 3.5 are used.
            rnd = Random.Range(0f, 5.99f);
            if (transform.position.y > 0.5f)
            {
                rnd = Random.value < 0.5f ? 0.5f : 3.5f;
            }
            animator.SetFloat("random", rnd);

            animator.SetBool("startCelebrating", true);
            // Nothing in this class clears celebrate, so later calls do nothing.
            celebrate = true;

            xMoveSpeed = 5;

            // Speed is 7 only for rnd between 1 and 2, which the raised-position case never
            // produces.
            if (rnd > 1 && rnd < 2)
            {
                xMoveSpeed = 7;
            }

            direction = parentTransform.localScale.x == startXScale ? 1 : -1;

            levelBoundaries = new Vector2(0, LevelController.instance.LevelWidth);
        }
    }

    public void Depression()
    {
        animator.SetTrigger("startDepression");
    }

    public void PickupFoot()
    {
        animator.SetBool("pickupFoot", true);
    }

    public void ResetPickupFoot()
    {
        animator.SetBool("pickupFoot", false);
    }

    public void PickupJump()
    {

    }

    public void Ban()
    {
        animator.SetTrigger("ban");
        animator.SetBool("gettingBanned", true);
    }


    public void CancelBan()
    {
        // animator is assigned in Start, so a call before Start does nothing.
        if (animator != null)
        {
            animator.SetBool("ban", false);
            animator.SetTrigger("cancelBan");
        }
    }

    public void Die()
    {
        // Applies an upward burst of 12.5 at the controller's position.
        playerController.Die(Vector3.up * 12.5f, playerController.transform.position);
    }

    public void ForwardFallingAnimationFinished()
    {
        // Also called from Update once a fall ends.
        alreadyFalling = false;
    }

    public bool CheckFalling()
    {
        return alreadyFalling;
    }

    public void Strike()
    {
        // Picks a value from 1 to 4, since the upper bound is excluded.
        animator.SetInteger("randomStrike", Random.Range(1, 5));
        animator.SetTrigger("startStrike");
    }
}
