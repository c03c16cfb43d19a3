using UnityEngine;

//script for heavy enemy (the boss of each level)
//simply inherites all enemy functionality
public class EnemyHeavy : Enemy {

    BoxCollider2D myCollider;

    [SerializeField]
    private GameObject starFX;

    private bool isInjured;
    [SerializeField]
    private float injuredTime = 5f;
    private float injuredTimer;

    private float laughTimer;

    protected override void SetEnemyType() {
        enemyType = EnemyType.HEAVY;
    }
    // store collider reference for turning it on and off
    void Start() {
        // This Start replaces Enemy's, so the base setup is called explicitly.
        base.Start();
        myCollider = transform.GetComponent<BoxCollider2D>();
    }
    //check for enemy injured state
    public override bool isStunned {
        get {
            // Injury counts as stunned, so attack and movement scripts that check isStunned pause
            // while injured.
            return base.isStunned || isInjured;
        }
    }

    protected override void Update() {
        base.Update();

        // At one hit point the boss becomes injured. The guard in EnemyAlmostDeadAction makes the
        // repeated calls harmless.
        if(hitPoints == 1) {
            EnemyAlmostDeadAction();
        }

        if(isInjured) {
            starFX.SetActive(true);
            injuredTimer += Time.deltaTime;
            if(injuredTimer >= injuredTime) {
                // After injuredTime (5 s by default) the boss recovers.
                ReeanbleHeavyAlmostDead();
            }
        }

        if(myMovement.moveState == EnemyMovement.MoveState.NONE) {
            laughTimer += Time.deltaTime;
            // Laughs after 15 s idle. Random.Range(0, 5) on ints yields 0 to 4, so the next laugh
            // comes 11 to 15 s later.
            if(laughTimer > 15f && isInjured == false) {
                animator.SetTrigger("laugh");
                laughTimer = Random.Range(0, 5);
            }
        }

    }

    // heavy is dead, count it for the achievement
    public override void Die(Vector3 burstVelocity, Vector3 burstPosition) {
        base.Die(burstVelocity, burstPosition);
        // Each heavy death adds 1 to the "fightbullies" progress.
        GameController.UpdateLocalAchievementProgress("fightbullies", 1f);
    }

    // disable injured state and reenable collisions
    void ReeanbleHeavyAlmostDead() {
        // This is a tutorial, therefore it has to (re)show itself
        Tutorial_Heavy heavyTutorial = GameObject.FindObjectOfType(typeof(Tutorial_Heavy)) as Tutorial_Heavy;
        if(heavyTutorial != null) {
            heavyTutorial.ShowTutorial();
        }
        // Back to 2 hit points, so one more hit makes it injured again. A falling state still open
        // from the injury is also closed.
        isInjured = false;
        injuredTimer = 0f;
        hitPoints = 2;
        myCollider.isTrigger = false;
        starFX.SetActive(false);
        animator.SetBool("injured", false);
        animator.ResetTrigger("attack");
        if(myFollowPosition.currentlyFalling) {
            myFollowPosition.LandingAnimationFinished();
        }
    }

    //disable collisions and start animation to indicate
    //enemy state = injured
    protected override void EnemyAlmostDeadAction() {
        if(!isInjured) {
            isInjured = true;
            // As a trigger, the collider lets things pass through while the boss is injured.
            myCollider.isTrigger = true;
            animator.SetBool("injured", true);
        }
    }
}
