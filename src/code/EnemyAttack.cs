using UnityEngine;

/// <summary>
/// Each frame this casts a ray in the facing direction for a player carrying the ball. It then
/// walks to where that player stood, attacks, and walks back to the x position it started from.
/// Init must run before Update, because attachedEnemy and ball are used without null checks.
/// </summary>
public class EnemyAttack : MonoBehaviour {
    private BallBase ball;
    // is this object currently in the attacking?
    [SerializeField]
    private bool shouldAttack;
    //this is the player that the attacke is trying to find
    private PlayerController targetObject;
    //needed for attacking direction
    [SerializeField]
    private EnemyMovement myMovement;
    //for information on what state this ai currently has
    private AttackState g_currentAttackState;
    private AttackState attackStateBeforeHelmet;
    //used to store current time of attack antimation
    private float counter;
    [SerializeField]
    //what to check collision with
    private LayerMask layersToCheck;
    //Raycast to detekt a player on the field;
    private Vector3 rayDirection;
    /// <summary>
    /// One-slot buffer, so RaycastNonAlloc reports at most one hit and the array is reused every
    /// frame without allocating.
    /// </summary>
    RaycastHit2D[] hit = new RaycastHit2D[1];
    [SerializeField]
    private float sightLength;
    // used to get the position of the player holder
    private PlayerController player;
    //player character holder
    private GameObject playerHolder;
    //animations
    [SerializeField]
    private Animator attackAnimator;
    //access to enemy instance
    private Enemy attachedEnemy;
    //Get access to the playerAnimationScript so the ball can be blocked during an attack
    private PlayerAnimation playerAnimationScript;
    //position where the attack starts
    private float positionBeforeAttacking;
    //player to run to
    private float playerPosition;
    //wich direction to attack
    private int attackDirection;
    //only kill the player one time during the animation
    private bool playerAlreadyKilled;

    // Set Attack State to something else so the switch statement can work, but we are still able to trigger things when this state is changed
    public AttackState GetCurrentAttackState() {
        return this.currentAttackState;
    }
    /// <summary>
    /// Every assignment goes through SetCurrentAttackState, so entry actions run again even when
    /// the new state equals the old one. Reading the field directly skips them.
    /// </summary>
    private AttackState currentAttackState {
        get {
            return g_currentAttackState;
        }
        set {
            SetCurrentAttackState(value);
        }
    }

    //Save a needed cross reference
    public void Init() {
        attachedEnemy = base.GetComponentInChildren<Enemy>();
        myMovement = base.GetComponent<EnemyMovement>();
        ball = LevelController.instance.ball;
    }

    /// <summary>
    /// Entry actions for each state. Assigning WALKBACK from inside the ATTACK case re-enters this
    /// method and then returns, so none of the ATTACK entry actions run.
    /// </summary>
    private void SetCurrentAttackState(AttackState newState) {
        g_currentAttackState = newState;
        switch(g_currentAttackState) {
            //make sure that the current attack state is changed before enabling this script so this wont happen
            case AttackState.NONE:
                playerAlreadyKilled = false;
                break;
            case AttackState.WALKTOWARDS:
                attackAnimator.SetInteger("moveSpeed", 2);
                break;
            case AttackState.ATTACK:
                if(player != null) {
                    if(!player.getKeepingBall() || player.isGettingAttacked) {
                        this.currentAttackState = AttackState.WALKBACK;
                        return;
                    }
                }
                attackAnimator.SetInteger("moveSpeed", 1);
                // Marks the player, so a second attacker reaching ATTACK sees isGettingAttacked
                // and falls back to WALKBACK.
                player.isGettingAttacked = true;
                if(targetObject != null) {
                    CameraController.instance.SwitchCameraType(CameraController.CameraType.HEAVY);
                    Camera.main.GetComponent<HeavyCamera>().StartHeavyCamera(attachedEnemy.GetComponent<EnemyHeavy>());
                    attackAnimator.SetTrigger("attack");
                }
                break;
            case AttackState.WALKBACK:
                // Zeroing here gives the next ATTACK a timer in Update that starts from 0.
                counter = 0f;
                attackAnimator.SetInteger("moveSpeed", 1);
                break;
        }
    }

    private bool attackBlocked {
        get {
            return attachedEnemy.IsFalling() || attachedEnemy.isStunned || attachedEnemy.isOnPlatform;
        }
    }

    public bool currentlyAttacking {
        get;
        private set;
    }

    private void Update() {
        // While falling, stunned or on a platform, nothing advances, so an attack in progress
        // freezes in its current state.
        if(attackBlocked) {
            return;
        }
        if(!currentlyAttacking) {
            if(attachedEnemy.lookDirection == -1) {
                rayDirection = -Vector3.right;
            } else {
                rayDirection = Vector3.right;
            }
            // The ray starts 0.5 units above the pivot and reaches sightLength along the facing
            // direction.
            int hitCount = Physics2D.RaycastNonAlloc(new Vector2(transform.position.x, transform.position.y + 0.5f), rayDirection, hit, sightLength, layersToCheck);
            for(int i = 0; i < hitCount; ++i) {
                // GetChild(0) throws for a hit with no children. A hit without a PlayerController
                // leaves player null, so the next call throws. The empty catch skips such hits,
                // though player has already been overwritten.
                try {
                    // get the transform at child position 0 (PlayerCharacterAnimator)
                    //if the transform was found then find the script, if not return to not get a error
                    Transform ObjectToCheck = hit[i].transform.GetChild(0);
                    if(ObjectToCheck != null) {
                        player = ObjectToCheck.GetComponent<PlayerController>();
                    } else {
                        return;
                    }
                    playerHolder = hit[i].transform.gameObject;
                    playerAnimationScript = player.GetAnimation();
                    // With a DECEPTION ball no player is targeted.
                    bool isInvincible = ball.ballType == BallType.DECEPTION;
                    if(!isInvincible && player.getKeepingBall() && !player.isOnPlatform) {
                        targetObject = player;
                        this.currentAttackState = AttackState.WALKTOWARDS;
                        // Only the x at detection time is stored. The enemy walks to this
                        // snapshot, not to the player's live position.
                        playerPosition = player.transform.position.x;
                        currentlyAttacking = true;
                        positionBeforeAttacking = this.transform.position.x;
                        // +1 when the player is to the right, otherwise -1. It drives the approach
                        // and, negated, the walk back.
                        attackDirection = (playerPosition > this.transform.position.x) ? 1 : -1;
                        break;
                    }
                } catch {
                }
            }
        } else {
            switch(this.currentAttackState) {
                case AttackState.WALKTOWARDS:
                    // The approach runs at 2 units per second, twice the walk-back speed.
                    this.transform.Translate(new Vector2(attackDirection * 2 * Time.deltaTime, 0f));
                    // Within 1.1 units of the stored x it attacks, unless the player has dropped
                    // the ball by then.
                    if(Mathf.Abs(this.transform.position.x - playerPosition) <= 1.1f) {
                        if(player != null) {
                            if(!player.getKeepingBall()) {
                                this.currentAttackState = AttackState.WALKBACK;
                                return;
                            }
                        }
                        this.currentAttackState = AttackState.ATTACK;
                    }

                    break;
                case AttackState.ATTACK:
                    // From 0.3 s on, KillPlayer is called each frame but acts only once. At 3.9 s
                    // the attack ends if the animation event has not already ended it. Before 0.3
                    // s, losing the ball cancels with "breakAttack".
                    counter += Time.deltaTime;
                    if(counter >= 0.3f) {
                        KillPlayer(targetObject);
                    }
                    if(counter >= 3.9f) {
                        AttackAnimationFinished();
                    } else if(counter < 0.3f) {
                        if(player != null) {
                            if(!player.getKeepingBall()) {
                                this.currentAttackState = AttackState.WALKBACK;
                                attackAnimator.SetTrigger("breakAttack");
                                return;
                            }
                        }
                    }
                    break;
                case AttackState.WALKBACK:
                    // Flips whenever it is past the start position and facing away from it, so the
                    // walk back always faces the start.
                    if((this.transform.position.x < positionBeforeAttacking && attachedEnemy.lookDirection == -1)
                        || (this.transform.position.x > positionBeforeAttacking && attachedEnemy.lookDirection == 1)) {
                        this.transform.localScale = new Vector3(this.transform.localScale.x * -1, this.transform.localScale.y, this.transform.localScale.z);
                    }
                    // Walks back at 1 unit per second. Once it is level with or past the start, it
                    // snaps to the exact start x so no overshoot builds up.
                    if((attackDirection == -1 && this.transform.position.x < positionBeforeAttacking)
                        || (attackDirection == 1 && this.transform.position.x > positionBeforeAttacking)) {
                        this.transform.Translate(new Vector2((-attackDirection) * Time.deltaTime, 0f));
                    } else {
                        this.transform.position = new Vector2(positionBeforeAttacking, this.transform.position.y);
                        AttackFinishedAction();
                    }

                    break;
            }
        }
    }

    //reset all values
    private void AttackFinishedAction() {
        currentlyAttacking = false;
        attackAnimator.SetBool("attack", false);
        // Entering NONE clears playerAlreadyKilled for the next attack.
        currentAttackState = AttackState.NONE;
    }

    //kill the player when touching the ball
    private void KillPlayer(PlayerController player) {
        // playerAlreadyKilled makes Die run at most once per attack. Without a target the attack
        // simply ends.
        if(!playerAlreadyKilled) {
            if(targetObject != null) {
                playerAlreadyKilled = true;
                // Bursts upward at 10. The burst point is shifted on x by the enemy's scale x:
                // with scale -1 it lies 1 unit right of the player.
                targetObject.Die(Vector3.up * 10f, new Vector3(targetObject.transform.position.x - this.transform.localScale.x, targetObject.transform.position.y, targetObject.transform.position.z));
            } else {
                AttackAnimationFinished();
            }
        }
    }

    //attack animation was finished (through animation event)
    public void AttackAnimationFinished() {
        // Both the animation event and the 3.9 s timeout can call this. Only the first call while
        // still in ATTACK acts, turning the enemy to face back.
        if(currentAttackState == AttackState.ATTACK) {
            currentAttackState = AttackState.WALKBACK;
            this.transform.localScale = new Vector3(this.transform.localScale.x * -1, this.transform.localScale.y, this.transform.localScale.z);
        }
    }


    //needed for attacking
    public enum AttackState {
        NONE,
        WALKTOWARDS,
        ATTACK,
        WALKBACK
    }
}
