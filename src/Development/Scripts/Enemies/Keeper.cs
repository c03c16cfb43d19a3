/*
 * Drives a goalkeeper enemy that predicts where a rightward-moving ball will cross its x position,
 * then fires a kick, punch or jump block animation depending on the ball's height there. A trigger
 * collider detects the ball and a solid collider blocks it. Once the inherited ball reports
 * burning, UnlockGoal hides the keeper bar, stops blocking and turns the solid collider into a
 * taller trigger; only after that does OnTriggerEnter2D reach the base enemy handling. Ball hits
 * raise the static OnKeeperGotShot event with the level's goal flag.
 */
using UnityEngine;

public class Keeper : Enemy {

    public delegate void KeeperAction(bool goalWasUnlocked);
    /// <summary>
    /// Awake resets this to an empty delegate so BallCollision can invoke it without a null check;
    /// the reset also drops any handler added before the keeper's Awake runs.
    /// </summary>
    public static event KeeperAction OnKeeperGotShot;

    BoxCollider2D detectionObject;
    BoxCollider2D stabilisationCol;

    /// <summary>
    /// Cached crossing point of the ball; Vector2.zero means no prediction yet, so clearing it
    /// forces a fresh prediction on the next trigger stay.
    /// </summary>
    Vector2 ballTargetPosition = Vector2.zero;

    bool goalUnlocked;
    RadialBar keeperBar;

    public bool GetGoalUnlocked()
    {
        return goalUnlocked;
    }

    void Awake()
    {
        base.Awake();

        OnKeeperGotShot = delegate {};
    }



	protected override void SetEnemyType() {
        enemyType = EnemyType.KEEPER;
    }

    void Start() {
        base.Start();

        // Expects exactly two BoxCollider2D components: the one marked as trigger becomes the
        // detection collider and the other the stabilisation collider; if cols[0] is not a
        // trigger, cols[1] is taken as detection either way.
        BoxCollider2D[] cols = GetComponents<BoxCollider2D>();

        if (cols[0].isTrigger) {
            detectionObject = cols[0];
            stabilisationCol = cols[1];
        } else {
            detectionObject = cols[1];
            stabilisationCol = cols[0];
        }

        keeperBar = GameObject.Find("Radial Bar Keeper").GetComponent<RadialBar>();
    }

    void Update() {
        // goalUnlocked limits UnlockGoal to a single run, even though the ball keeps burning
        // across frames.
        if (ball.GetBallBurning() && !goalUnlocked) {
            UnlockGoal();
        }
    }

    public void UnlockGoal() {
        keeperBar.Hide();
        goalUnlocked = true;
        animator.SetBool("noBlock", true);
        // With the detection trigger off and the stabilisation collider now a trigger 1.5 tall at
        // offset 0.8, the ball passes through, and OnTriggerEnter2D starts forwarding to the base
        // class.
        detectionObject.enabled = false;
        stabilisationCol.isTrigger = true;
        stabilisationCol.size = new Vector2(stabilisationCol.size.x, 1.5f);
        stabilisationCol.offset = new Vector2(stabilisationCol.offset.x, 0.8f);
    }

    void OnTriggerStay2D(Collider2D col) {
        if (col.CompareTag("Ball")) {
            if (col.GetComponent<Rigidbody2D>().velocity == Vector2.zero) {
                ballTargetPosition = Vector2.zero;
            }

            // Only rightward motion is predicted; a ball moving left or straight up or down falls
            // to the else branch and clears the cached target.
            if (col.GetComponent<Rigidbody2D>().velocity.x > 0) {
                // One frame of travel: normalized velocity times speed times deltaTime equals
                // velocity * deltaTime, e.g. velocity (10, 0) at 0.02 s gives (0.2, 0).
                Vector2 ballMovement = col.GetComponent<Rigidbody2D>().velocity.normalized * (col.GetComponent<Rigidbody2D>().velocity.magnitude * Time.deltaTime);
                Vector2 _ballPositionPredicted = (Vector2)col.transform.position + ballMovement;

                if (ballTargetPosition == Vector2.zero) {
                    int framesInAdvance = 1;
                    Vector3 calculatedBallPos = PredictRigidbody2DPosition(col.GetComponent<Rigidbody2D>(), framesInAdvance);

                    // Steps the prediction forward one frame at a time, capped at 60, until the
                    // ball reaches the keeper's x; e.g. a ball at x 0 moving 0.2 per frame toward
                    // a keeper at x 5 stops at 25 frames with predicted x 5.
                    while (calculatedBallPos.x < transform.position.x && framesInAdvance < 60) {
                        framesInAdvance++;
                        calculatedBallPos = PredictRigidbody2DPosition(col.GetComponent<Rigidbody2D>(), framesInAdvance);
                    }

                    ballTargetPosition = calculatedBallPos;                    
                }

                if (!goalUnlocked) {

                    // Height bands relative to the keeper's y: between y-2 and y+0.9 kicks, from
                    // there up to y+1.5 punches, below y+3.3 jumps; higher balls get no block.
                    if (ballTargetPosition.y < transform.position.y + 0.9f && ballTargetPosition.y > transform.position.y - 2) {
                        // Reaction distance grows with the square of per-frame x travel: at 0.2
                        // per frame, 0.04 * 15 = 0.6, so the kick fires once the predicted x
                        // passes keeper x - 1.6.
                        if (_ballPositionPredicted.x > transform.position.x - 1 - Mathf.Pow(ballMovement.x, 2) * 15) {
                            animator.SetTrigger("kickBlock");
                        }

                    } else if (ballTargetPosition.y > transform.position.y - 2 && ballTargetPosition.y < transform.position.y + 1.5f) {
                        if (_ballPositionPredicted.x > transform.position.x - 1 - Mathf.Pow(ballMovement.x, 2) * 5) {
                            animator.SetTrigger("punchBlock");
                        }

                    } else if (ballTargetPosition.y < transform.position.y + 3.3f) {
                        // Targets below y-2 also reach this jump branch and use factor 25; targets
                        // from y+1.5 up to y+3.3 use the wider factor 35.
                        if (ballTargetPosition.y < transform.position.y + -2) {
                            if (_ballPositionPredicted.x > transform.position.x - 1 - Mathf.Pow(ballMovement.x, 2) * 25) {
                                animator.SetTrigger("jumpBlock");
                            }
                        } else if (_ballPositionPredicted.x > transform.position.x - 1 - Mathf.Pow(ballMovement.x, 2) * 35) {
                            animator.SetTrigger("jumpBlock");
                        }
                    }
                }

            }
            else {
                ballTargetPosition = Vector2.zero;
            }
        }
    }

    // Predicts the position of a RigidBody (2D!) 
    // will have in the next frame. Please note that collision and gravity are ignored
    Vector3 PredictRigidbody2DPosition(Rigidbody2D body, int framesInAdvance = 1) {
        // Linear extrapolation only: velocity is read once, so the result is position + velocity *
        // deltaTime * framesInAdvance, using the current frame's deltaTime for every frame ahead.
        Vector3 position = body.transform.position;
        // the distance is obtained by multiplying the velocity...
        Vector3 distance = body.velocity;
        distance *= Time.deltaTime;
        // ... by the number of frames in advance.
        distance *= framesInAdvance;
        // finally, the predicted position is the position plus the distance
        position += distance;

        return position;
    }



    
    public void BounceBackBall() {
        // Clears the cached target when it lay below y+3.2, so the next trigger stay predicts the
        // rebound afresh; higher targets stay cached.
        if (ballTargetPosition.y < transform.position.y + 3.2f) {
            ballTargetPosition = Vector2.zero;
        }
    }

    void OnTriggerEnter2D(Collider2D col) {
        // UnlockGoal makes the stabilisation collider a trigger; while it stays solid, trigger
        // entries do not reach the base handling.
        if (stabilisationCol.isTrigger) {
            base.OnTriggerEnter2D(col);
        }
    }

	protected override void BallCollision(GameObject _ball) {
        // Uses the LevelController goal flag, not this keeper's own goalUnlocked, both as the
        // event argument and to decide whether the base collision handling runs.
        OnKeeperGotShot(LevelController.instance.GetGoalUnlocked());

        if (LevelController.instance.GetGoalUnlocked()) {
            base.BallCollision(_ball);
        }
	}

	/// <summary>
	/// Empty override: calls on a keeper change nothing.
	/// </summary>
	protected override void SetShootThroughAble(bool _state) {

	}
}

public class KeeperForwardAnimation : MonoBehaviour {

}
