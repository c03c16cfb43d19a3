/*
 * Keeps an enemy on the ground and tracks its falls. Init has to run first: it initializes the
 * optional movement and attack scripts, caches the transform and rigidbody, and snaps the enemy
 * onto the ground below it. Each frame, Update starts a fall when the body drops fast enough and
 * fires the landing trigger once the vertical speed settles, but the fall only ends when
 * LandingAnimationFinished is called. Touching a platform snaps the enemy onto its top, and moving
 * or balance platforms also carry it. While the enemy is idle it turns to face the ball.
 */
using UnityEngine;

//this script handles falling enemies and landing on platforms.

public class EnemyFollowPosition : MonoBehaviour {

    /// <summary>
    /// cross references
    /// </summary>

    //cross reference to the enemy movement script
    [SerializeField]
    private EnemyMovement myMovementScript;
    //If this enemy can attack it has a attack script attached, cross reference for more information
    [SerializeField]
    private EnemyAttack myAttackScript;
    //enemy script reference. this enemy is still the old one, so the old script needs to be attached.
    [HideInInspector]
    public Enemy myEnemy;

    private Rigidbody2D myRigidbody;

    private float jumpingFallCheckTimer;

    /// <summary>
    /// Set in Init and null before it, so MoveToGround, LookAtBall and the collision snapping all
    /// depend on Init having run.
    /// </summary>
    public Transform myTransform {
        get;
        private set;
    }
    //since attacking is a movement, these scripts need to cross check and also have extra features when idling
    private bool lookAtBallBlocked {
        // A missing movement or attack script never blocks turning; any move state other than
        // NONE, or a running attack, does.
        get {
            return (myMovementScript != null && myMovementScript.moveState != EnemyMovement.MoveState.NONE)
                || (myAttackScript != null && myAttackScript.currentlyAttacking);
        }
    }

    public void Init() {
        if(myMovementScript != null) {
            myMovementScript.Init();
        }
        if(myAttackScript != null) {
            myAttackScript.Init();
        }
        myTransform = transform;
        myRigidbody = GetComponent<Rigidbody2D>();
        MoveToGround();
    }

    // adjuste position to ground
    private void MoveToGround() {
        // Casts one unit straight down against the movement script's wall layers; without a
        // movement script a default hit with no collider is used, so no snapping happens.
        RaycastHit2D hit = myMovementScript != null ? Physics2D.Raycast(myTransform.position, -Vector2.up, 1f, myMovementScript.WallLayers) : new RaycastHit2D();
        if(hit.collider != null) {
            // Puts the collider's bottom on the ground's top, allowing for the collider's offset
            // from the pivot: ground top at 2, half height 0.5, collider center 0.2 above the
            // pivot gives pivot y = 2 + 0.5 - 0.2 = 2.3.
            myTransform.position = new Vector2(myTransform.position.x, hit.collider.bounds.center.y + hit.collider.bounds.extents.y + GetComponent<Collider2D>().bounds.extents.y -
                    (GetComponent<Collider2D>().bounds.center.y - myTransform.position.y)
                    );
        }
        // Runs even when nothing was hit, so the Enemy transform always matches this one after
        // Init.
        myEnemy.transform.position = myTransform.position;
    }

    //falling check
    public bool currentlyFalling {
        get;
        private set;
    }

    private void Update() {
        // A fall starts only when falling faster than 0.5 units per second, not during a jump by
        // the movement script, and not while a fall is already running.
        if(myRigidbody.velocity.y < -0.5f && (myMovementScript == null || !myMovementScript.currentlyJumping) && !currentlyFalling) {
            InitFalling();
        } else if(currentlyFalling) {
            // A vertical speed within 0.01 of zero counts as landed.
            if(SoccerUtilities.IsApproximatelyEqual(myRigidbody.velocity.y, 0f, 0.01f)) {
                FallingLanding();
            }
        }

        if(myEnemy.shouldLookAtBall && !lookAtBallBlocked) {
            LookAtBall();
        }
    }

    private void InitFalling() {
        if(!currentlyFalling) {
            myEnemy.SetIsOnPlatform(false);
            currentlyFalling = true;
            myEnemy.animator.SetTrigger("falling");
        }
    }

    /// <summary>
    /// Makes sure the landing trigger fires only once per fall, even though the velocity check
    /// passes on many frames.
    /// </summary>
    private bool landingTriggerSet;
    private void FallingLanding() {
        if(!landingTriggerSet) {
            landingTriggerSet = true;
            myEnemy.animator.SetTrigger("landing");
        }
    }

    /// <summary>
    /// The only place that clears currentlyFalling, so no new fall can start until it is called.
    /// </summary>
    public void LandingAnimationFinished() {
        landingTriggerSet = false;
        currentlyFalling = false;
    }

    private void LookAtBall() {
        // The sign of the ball's offset picks the facing and the scale's size is kept: ball at x
        // 3, enemy at x 5, scale 1.2 gives -1.2. Mathf.Sign of 0 is 1, so the enemy faces right
        // when level with the ball.
        float scaleX = Mathf.Sign(LevelController.ballTransform.position.x - myTransform.position.x) * Mathf.Abs(myTransform.localScale.x);
        // Writes the scale only when the facing actually changes.
        if(myTransform.localScale.x != scaleX) {
            myTransform.localScale = new Vector3(scaleX, myTransform.localScale.y, myTransform.localScale.z);
        }
    }

    private void OnCollisionEnter2D(Collision2D col) {
        GameObject go = col.gameObject;
        if(go.CompareTag("MovingPlatform") || go.CompareTag("BalancePlatform")) {
            // Uses the same snapping as MoveToGround, but against the platform that was touched.
            myTransform.position = new Vector2(myTransform.position.x, col.collider.bounds.center.y + col.collider.bounds.extents.y + GetComponent<Collider2D>().bounds.extents.y -
                    (GetComponent<Collider2D>().bounds.center.y - myTransform.position.y)
                    );
            // Parenting plus a kinematic body makes the enemy ride with the platform instead of
            // sliding off under physics.
            transform.parent = go.transform;
            myRigidbody.isKinematic = true;
            myEnemy.SetIsOnPlatform(true);
            if(go.CompareTag("BalancePlatform")) {
                go.GetComponent<BalancingScript>().RegisterGameObjectOnBalancePlatform(this.gameObject);
            } else {
                col.gameObject.GetComponent<MovingPlatform>().RegisterGameObjectOnPlatform(this.gameObject);
            }
        } else if(go.CompareTag("DestroyablePlatform") || go.CompareTag("Platform")) {
            myTransform.position = new Vector2(myTransform.position.x, col.collider.bounds.center.y + col.collider.bounds.extents.y + GetComponent<Collider2D>().bounds.extents.y -
                   (GetComponent<Collider2D>().bounds.center.y - myTransform.position.y)
                   );
            myEnemy.SetIsOnPlatform(true);
        }
    }
}
