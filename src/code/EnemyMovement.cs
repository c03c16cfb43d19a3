using UnityEngine;

public class EnemyMovement : MonoBehaviour {
    /// <summary>
    /// Extra margin beyond the collider edge for the wall and floor probes.
    /// </summary>
    private const float castOffset = 0.075f;
    //state that the enemy is currently in
    [SerializeField]
    private MoveState currentMoveState;
    //the lower the faster
    [SerializeField]
    [Range(0f, 2f)]
    private int moveSpeed;
    private int previousMoveSpeed;
    [Range(-1f, 1f)]
    //not yet implemented
    private int movePatrolDirection = -1;
    //the last position of a patrol movement, needed for turning around
    private int lastMovePatrolDirection;
    [SerializeField]
    private float jumpWaitBeforeNext = 1f;
    //needed for patrol movement
    [Range(0f, 6f)]
    [SerializeField]
    private float movePatrolLength;
    //needed for target movement
    private float movePatrolLengthTraveled;
    private Vector3 moveStartPosition;
    [HideInInspector]
    //not yet implemented
    public bool moveToTarget;
    [HideInInspector]
    //not yet implemented
    public Vector3 targetPosition;
    //when using jump as movement this is the time when the enemy jumps the next time
    [SerializeField]
    [Range(0f, 60f)]
    private float jumpFrequency;
    private float jumpTimer;
    //collision mask
    [SerializeField] // is needed by follow position
    public LayerMask WallLayers;
    private float nerfTimer;
    private float nerfTime = 3.2f;
    //access to the enemy instance
    private Enemy attachedEnemy;
    //attacks are also a special sort of movement, therefor they need to be sychronised
    private EnemyAttack attack;
    //obvious
    private Animator moveAnimator;
    //make blocking work
    private bool lastStepMovementBlocked;
    // forward or backward
    private sbyte currentDirection;
    //we need to turn the enemy around
    private Transform myTransform;
    private float moveDistanceSinceLastTargetPoint;
    //for the jump movement
    private Rigidbody2D myRigidbody;
    //size of the enemy to check for walls
    private float myColliderSize;

    //this access holds many doors open
    public MoveState GetMoveState() {
        return currentMoveState;
    }

    //state
    public MoveState moveState {
        get {
            return currentMoveState;
        }
    }
    //state
    public MoveState movePattern {
        get {
            return currentMoveState;
        }
    }
    // again informations
    public int myMoveSpeed {
        get {
            return moveSpeed;
        }
    }
    //don't move while blocked
    public bool movementBlocked {
        get {
            // && binds before ||, so falling blocks only non-jumping states. Stun or an active
            // attack always blocks.
            return !(currentMoveState == MoveState.JUMP) && attachedEnemy.IsFalling()
                || attachedEnemy.isStunned
                || currentlyCharging;

        }
    }

    private bool currentlyCharging {
        get {
            return attack != null && attack.currentlyAttacking;
        }
    }

    //start depending on the first anme =]
    public void Init() {
        // Init needs an Enemy child with an animator. A patrol starts with distance
        // movePatrolLength, so the first leg covers half a full leg: length 3 gives 3 units, then
        // 6-unit legs.
        myTransform = transform;
        attachedEnemy = GetComponentInChildren<Enemy>();
        moveAnimator = attachedEnemy.animator;
        switch(currentMoveState) {
            case MoveState.PATROL:
                currentDirection = -1;
                myTransform.localScale = new Vector3(myTransform.localScale.x * currentDirection, myTransform.localScale.y, 1f);
                moveDistanceSinceLastTargetPoint = movePatrolLength;
                break;
            case MoveState.JUMP:
                moveAnimator.SetBool("provokeActive", false);
                myRigidbody = GetComponent<Rigidbody2D>();
                break;
        }
        // The animator speed is set only for PATROL.
        SetAnimatorMoveSpeed(moveSpeed);
        attack = GetComponent<EnemyAttack>();
        myColliderSize = GetComponent<Collider2D>().bounds.extents.x;
    }
    //helper method
    private void SetAnimatorMoveSpeed(int speed) {
        if(currentMoveState == MoveState.PATROL) {
            moveAnimator.SetInteger("moveSpeed", speed);
        }
    }

    private void Update() {
        if(movementBlocked) {
            // Remembered so the animator move speed is restored once the block ends, after an
            // attack has changed it.
            lastStepMovementBlocked = true;
            return;
        }
        if(lastStepMovementBlocked) {
            lastStepMovementBlocked = false;
            SetAnimatorMoveSpeed(moveSpeed);
        }

        switch(currentMoveState) {
            case MoveState.NONE:
                break;
            case MoveState.JUMP:
                JumpMovement();
                break;
            case MoveState.PATROL:
                PatrolMovement();
                break;
        }
    }

    public bool currentlyJumping {
        get;
        private set;
    }

    private void JumpMovement() {
        if(!waitForJumpStarted) {
            // Counts down and jumps only while vertical speed is exactly zero.
            if(myRigidbody.velocity.y == 0f) {
                if(!landingTriggerSet && currentlyJumping) {
                    moveAnimator.SetTrigger("jumpLanding");
                    landingTriggerSet = true;
                    currentlyJumping = false;
                }
                jumpTimer -= Time.deltaTime;
                if(jumpTimer <= 0f) {
                    moveAnimator.SetTrigger("jump");
                    moveAnimator.ResetTrigger("jumpLanding"); // can occure shortly befor lading otherwise
                    jumpTimer = jumpWaitBeforeNext;
                    // Stays in the else branch until StartJump is called.
                    waitForJumpStarted = true;
                    landingTriggerSet = false;
                }
            }
        } else {
            jumpInAirTimer += Time.deltaTime;

            if(jumpInAirTimer > 0.56f) {
                jumpInAirTimer = 0f;
                currentlyJumping = false;
            }
        }
    }

    private bool landingTriggerSet;
    bool waitForJumpStarted;
    private float jumpInAirTimer;

    /// <summary>
    /// Sets vertical speed to 5.5 and keeps horizontal speed. The ground loop then waits for
    /// vertical speed to return to zero.
    /// </summary>
    public void StartJump() {
        waitForJumpStarted = false;
        myRigidbody.velocity = new Vector2(myRigidbody.velocity.x, 5.5f);
        currentlyJumping = true;
    }

    /// <summary>
    /// Probes a point past the collider edge by castOffset plus this frame's step: extents 0.4,
    /// speed 2, dt 0.02 gives 0.515. Heights are 0.07 for a wall, -0.1 for floor ahead and 0.57 for
    /// an upper wall.
    /// </summary>
    private bool CheckForWall() {
        //hit wall in direction of movement
        return Physics2D.OverlapPoint(((Vector2)myTransform.position) + new Vector2(attachedEnemy.lookDirection * (
            myColliderSize + castOffset + moveSpeed * Time.deltaTime),
            0.07f), WallLayers);
    }

    private bool CheckEndOfPlatform() {
        //not hit floor in direction of movement
        return !Physics2D.OverlapPoint(((Vector2)myTransform.position) + new Vector2(attachedEnemy.lookDirection * (
            myColliderSize + castOffset + moveSpeed * Time.deltaTime),
            -0.1f), WallLayers);
    }

    private bool CheckForUpperWall() {
        return Physics2D.OverlapPoint(((Vector2)myTransform.position) + new Vector2(attachedEnemy.lookDirection * (
            myColliderSize + castOffset + moveSpeed * Time.deltaTime),
            0.57f), WallLayers);
    }

    private void PatrolMovement() {

        // Continues while all probes are clear and the current leg is shorter than twice
        // movePatrolLength.
        if(!CheckForWall() && !CheckEndOfPlatform() && !CheckForUpperWall() && moveDistanceSinceLastTargetPoint < movePatrolLength * 2f) {
            // Realigns the facing with currentDirection before stepping.
            if(currentDirection > 0 && attachedEnemy.lookDirection == -1 ||
                currentDirection < 0 && attachedEnemy.lookDirection == 1) {
                Turn();
            }
            Move(moveSpeed);
        } else {
            // An early turn mirrors the distance so the way back is as long as the way here. With
            // length 3, walked 4 becomes 2, leaving 4 to go. A full leg resets to 0.
            if(moveDistanceSinceLastTargetPoint < movePatrolLength * 2f) {
                moveDistanceSinceLastTargetPoint = movePatrolLength * 2f - moveDistanceSinceLastTargetPoint;
            } else {
                moveDistanceSinceLastTargetPoint = 0f;
            }
            currentDirection *= -1;
            Turn();
        }
    }

    public void ResetPatrolLength() {
        moveDistanceSinceLastTargetPoint = movePatrolLength;
    }

    private void Turn() {
        myTransform.localScale = new Vector3(myTransform.localScale.x * -1, myTransform.localScale.y, 1f);
    }

    /// <summary>
    /// Moves along lookDirection, not currentDirection, and counts toward the patrol leg.
    /// </summary>
    public void Move(float speed) {
        float frameDistance = speed * Time.deltaTime;
        myTransform.Translate(new Vector3(frameDistance * attachedEnemy.lookDirection, 0f, 0f));
        moveDistanceSinceLastTargetPoint += frameDistance;
    }

    public enum MoveState {
        NONE,
        PATROL,
        /// <summary>
        /// MOVING shares PATROL's value, so the PATROL cases also handle it.
        /// </summary>
        MOVING = PATROL,
        MOVETOTARGET,
        JUMP
    }
}
