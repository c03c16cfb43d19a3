/*
 * Enemy takes ball and stone contacts from both collisions and triggers and sends them to
 * HandleHit, which sorts the hit by tag. BallCollision then starts a short hit cooldown and, for
 * stones or fast enough balls, calls Burst. Burst lowers hit points, strips attachments, and
 * either plays the hit reaction or calls Die. Die reports the kill, raises OnDeath, shows the time
 * popup, updates achievements, bursts the limbs and destroys the object. Start needs SetEnemyType
 * to run first, and it detaches the enemy and its follow position from their parents. LateUpdate
 * then copies the follow position's position and facing every frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour {
#region Delegates
    public delegate void EnemyAction(GameObject gameObject);
    public delegate void EnemyStateAction(bool state);

    /// <summary>
    /// Every enemy's Awake replaces this with an empty handler, so any handlers added before that
    /// Awake are no longer attached.
    /// </summary>
    public static event EnemyAction OnStaticDeath;
    public event EnemyAction OnDeath;

    /// <summary>
    /// Raised in Start with requiredForGoal, telling listeners whether this enemy counts toward the
    /// goal.
    /// </summary>
    public static event EnemyStateAction OnCreate;

#endregion

#region Enums
    public EnemyType enemyType {
        get;
        protected set;
    }
#endregion
    protected enum HitType {
        NONE,
        BALL,
        STONE
    }

    [SerializeField]
    protected bool lookAtBall = true;
    public virtual bool shouldLookAtBall {
        get { return this.lookAtBall; }
    }

    public sbyte lookDirection
    {
        // Returns 1 when the follow position's x scale is positive and -1 otherwise, zero
        // included.
        get { return (sbyte)((this.myFollowPosition.myTransform.localScale.x > 0) ? 1 : -1); }
    }

    private EnemyMovement g_myMovement;
    public EnemyMovement myMovement
    {
        get { return this.g_myMovement; }
        private set { this.g_myMovement = value; }
    }

    private EnemyAttack g_myAttack;
    public EnemyAttack myAttack
    {
        get { return this.g_myAttack; }
        private set { this.g_myAttack = value; }
    }

    public Animator animator {
        get; protected set;
    }

    public virtual bool isStunned {
        // True while the hit animation timer runs or while the follow position reports it is
        // falling.
        get { return this.hitAnimationRunning || this.myFollowPosition.currentlyFalling; }
    }

    public bool isOnPlatform { get; private set; }
    public void SetIsOnPlatform(bool onPlatform)
    {
        // Acts only on a real change. Landing on a platform resets the patrol length, and leaving
        // one does nothing.
        if (this.isOnPlatform != onPlatform)
        {
            this.isOnPlatform = onPlatform;
            if (onPlatform)
            {
                this.myMovement.ResetPatrolLength();
            }
        }
    }
    public bool hitAnimationRunning { get; private set; }
    private float hitAnimationTimer;
    /// <summary>
    /// Counted down in Update with Time.deltaTime, so the value is in seconds.
    /// </summary>
    protected virtual float hitAnimationDuration { get { return 3.1f; } }

    /// <summary>
    /// Heavy enemies and referees stay stunned 1.1 seconds after landing and all others 1.0 second.
    /// FallingAnimationFinished uses this as its Invoke delay.
    /// </summary>
    private float stunnedTimeAfterLanding { get { switch (this.enemyType) { case EnemyType.HEAVY: case EnemyType.REFEREE: return 1.1f; default: return 1.0f; } } }

    [SerializeField]
    private GameObject myHead;
    [SerializeField]
    private LayerMask groundLayers;

    [Range(1, 10), SerializeField]
    protected int hitPoints = 1;
    [SerializeField]
    protected bool requiredForGoal = true;

    /// <summary>
    /// Indexed by the integer value of enemyType in ExtraTimeBallTime, so the entries must follow
    /// EnemyType's declaration order. Only values 0 to 4 are in range.
    /// </summary>
    public static readonly int[] timeBonus = { 3, 5, 0, 0, -5 };

    /// <summary>
    /// Static counter shared by all enemies. Die raises it for each non-mascot kill made while game
    /// time is not over.
    /// </summary>
    public static byte enemysKilledOneShot = 0;

    public bool canFall;
    public bool jumping;
    public bool alreadyFalling;
    private bool standingOnGround;
    /// <summary>
    /// Counted in frames, not seconds. BallCollision sets it to 2, the first LateUpdate lowers it
    /// to 1, and the second lowers it to 0 and restores canHit.
    /// </summary>
    protected float hitCooldown = 0;
    public float burstThreshold;

    [SerializeField]
    private AudioClip hitSound;
    [SerializeField]
    private AudioClip dieSound;

    [SerializeField]
    private GameObject timePopup_prefab;

    protected BallBase ball;
    protected HitType myHitType;

    private bool dead = false;
    private int provokeState = 0;

    private float fallingSpeed = 0.0f;

    protected bool canHit = true;

    protected GameObject hitImpactFX;
    protected GameObject timePopup;

    private CCText timePopupText;
    private ArrowIndicator arrowIndicator;
    protected List<EnemyAttachment>       attachments;
    protected Transform myTransform;
    protected Limb[] myLimbs;
    protected RaycastHit2D[] objectUnderMe = new RaycastHit2D[1];
    private Collider2D colliderUnderMe;

    [SerializeField]
    protected EnemyFollowPosition myFollowPosition;

    protected void Awake() {
        this.myTransform = this.transform;
        this.arrowIndicator = this.myTransform.GetComponentInChildren<ArrowIndicator>();
        // The Animator must sit on a child named PlayerHolder. If that child is missing,
        // GetComponent is called on null and throws.
        this.animator = this.myTransform.FindChild("PlayerHolder").GetComponent<Animator>();
        // The static events get empty handlers so that OnCreate can be raised in Start without a
        // null check.
        OnStaticDeath = delegate(GameObject a) {};
        OnCreate = delegate(bool a) {};
    }

    /// <summary>
    /// This function only exists atm until the whole thing is recoded.
    /// Please do not copy it. 
    /// </summary>
    protected virtual void SetEnemyType() {
        this.enemyType = EnemyType.NORMAL;
    }

    protected void Start() {
        // Each head gets its own x position and is unparented before the rest of setup.
        this.MoveMyHeadOutside();
		// Must run before the type checks below, which decide whether a time popup exists and
		// whether the follow position is used.
		this.SetEnemyType();
        this.canFall = true;

        this.myLimbs = GetComponentsInChildren<Limb>();
        this.attachments = new List<EnemyAttachment>(GetComponentsInChildren<EnemyAttachment>());
        
        // Read from the parent before InitFollowPosition clears the parent.
        this.myMovement = this.myTransform.parent.GetComponent<EnemyMovement>();
        this.myAttack = this.myTransform.parent.GetComponent<EnemyAttack>();
        this.hitImpactFX = this.myTransform.FindChild("HitImpactFX").gameObject;

        // Keepers and referees get no time popup, so timePopup stays null for them. Later code
        // that touches it repeats this type check.
        if(this.enemyType != EnemyType.KEEPER && this.enemyType != EnemyType.REFEREE) {
            this.timePopup = Instantiate<GameObject>(timePopup_prefab);
            timePopup.transform.parent = this.myTransform.FindChild("TimePopupHolder");
            timePopup.transform.localPosition = Vector3.zero;

            timePopup.GetComponent<TimePopup>().SetTime(this.enemyType);
        }

        this.ball = LevelController.instance.ball;

        for (int i = 0; i < myLimbs.Length; i++)
        {
            myLimbs[i].attachedEnemy = this;
        }

        // Die removes this subscription before the object is destroyed.
        this.ball.OnEnemyCollidersOff += this.OnCollidersOff;
        Enemy.OnCreate(this.requiredForGoal);

        if(this.enemyType != EnemyType.KEEPER && this.enemyType != EnemyType.REFEREE) {
            this.timePopupText = this.timePopup.transform.FindChild("TimeText").transform.GetComponent<CCText>();
        }

        // Kept last because it unparents this transform, which the lookups above depend on.
        this.InitFollowPosition();
    }

    protected void InitFollowPosition()
    {
        // Keepers skip this step: they keep their parent and never copy a follow position.
        if (this.enemyType != EnemyType.KEEPER)
        {
            if (this.myFollowPosition != null)
            {
                this.myFollowPosition.myEnemy = this;
                this.myFollowPosition.Init();
                // Both objects move to the scene root, so moving the old parent no longer moves
                // them. From here on, LateUpdate copies the follow position onto the enemy.
                this.myFollowPosition.myTransform.parent = null;
                this.myTransform.parent = null;
            }
            else
            {
                Debug.LogError("The Enemy: " + gameObject.name + " has not followPosition GameObject attached. Please fix.");
            }
        }
    }

    protected virtual void Update()
    {
	    if (this.enemyType == EnemyType.NORMAL) {
            // Normal enemies pick a new random provokeState from 0 to 5 every frame, because
            // Random.Range's integer upper bound is exclusive.
            this.animator.SetInteger("provokeState", UnityEngine.Random.Range (0, 6));
        }

        if(this.hitAnimationRunning) {
            this.hitAnimationTimer -= Time.deltaTime;
            if(this.hitAnimationTimer <= 0.0f) {
                // Subclasses can override HitAnimationRunningFinished to react when the stun ends.
                this.HitAnimationRunningFinished();
            }
        }
    }
    protected virtual void HitAnimationRunningFinished() {
        this.hitAnimationRunning = false;
    }

    void FixedUpdate()
    {
    }

    public void SetStandingOnGround(bool state)
    {
        this.standingOnGround = state;
    }

    protected void LateUpdate()
    {

        if (this.hitCooldown > 0)
        {
            this.hitCooldown--;
        }

        if (this.hitCooldown <= 0 && !this.canHit)
        {
            this.canHit = true;
        }
        // Keepers never follow; every other type tracks the detached follow position after the
        // cooldown check.
        if (this.enemyType != EnemyType.KEEPER)
        {
            this.FollowPosition();
        }
    }
    private void FollowPosition()
    {
        // Copies the position, and takes only the x scale so the facing flips with the follow
        // position. The y scale is kept and z is set to 1.
        if (this.myTransform.position != this.myFollowPosition.myTransform.position)
        {
            this.myTransform.position = this.myFollowPosition.myTransform.position;
        }
        if (this.myTransform.localScale.x != this.myFollowPosition.myTransform.localScale.x)
        {

            this.myTransform.localScale = new Vector3(this.myFollowPosition.myTransform.localScale.x, this.myTransform.localScale.y, 1);
        }
    }

    public void FallingAnimationFinished() {
        this.alreadyFalling = false;
        this.animator.SetBool("landing", false);
        // Invoke looks the method up by its name string, so renaming LandingAnimationFinished
        // would silently stop the hand-back to the follow position.
        Invoke("LandingAnimationFinished", this.stunnedTimeAfterLanding);
    }

    void LandingAnimationFinished()
    {
        this.myFollowPosition.LandingAnimationFinished();
    }

    public void SetLandingFalseAfterInjuredLanding() {
    }

    public bool IsFalling()
    {
        return this.alreadyFalling;
    }

    public void UpdateArrowStatus(bool disableAll = false)
    {
        if (this.arrowIndicator != null)  {
            // The arrow is shown unless disableAll is true. Enemies without an ArrowIndicator
            // child ignore the call.
            this.arrowIndicator.show = !disableAll;
        }
    }

    protected virtual void EnemyAlmostDeadAction() {
        // Turning the box collider into a trigger means later ball contacts arrive through
        // OnTriggerEnter2D instead of OnCollisionEnter2D.
        this.GetComponent<BoxCollider2D>().isTrigger = true;
    }

    protected virtual void SetShootThroughAble(bool _state)
    {
        // Only enemies with more than one hit point switch between trigger and solid when the ball
        // turns enemy colliders on or off.
        if (this.hitPoints > 1)
        {
            this.gameObject.GetComponent<BoxCollider2D>().isTrigger = _state;
        }
    }

    private void MoveMyHeadOutside() {
        // A static counter gives each head a distinct x position of -1, -2, -3 and so on before
        // the head is unparented.
        LevelController.enemyHeadTransforms++;
        this.myHead.transform.position = new Vector3(-LevelController.enemyHeadTransforms, 0, 0);
        this.myHead.transform.parent = null;
    }
    protected void OnCollisionEnter2D(Collision2D col) {
        this.HandleHit(col.collider);
    }
    protected void OnTriggerEnter2D(Collider2D col) {
        this.HandleHit(col);
    }

    protected void playHitSound()
    {
        Audio.PlaySound(this.hitSound);
    }
    protected void playDieSound()
    {
        Audio.PlaySound(this.dieSound, 0.5f);
    }
    private void OnCollidersOff(bool _state)
    {
        this.SetShootThroughAble(_state);
    }
    private void ExtraTimeBallTime()
    {
        // Only for the time ball and non-mascot enemies. The popup shows twice the table value:
        // index 0 gives 3 and "+6", index 4 gives -5 and "-10", and zero gives "+0".
        if (this.ball.ballType == BallType.TIME && this.enemyType != EnemyType.MASCOT)
        {
            int bonus = Enemy.timeBonus[(int)this.enemyType];
            string bonusSign = string.Empty;

            if (bonus >= 0) { bonusSign = "+"; }
            this.timePopupText.Text = bonusSign + (bonus * 2).ToString();
        }
    }

    private void HandleHit(Collider2D col) {
        // After a hit, canHit stays false until the frame cooldown in LateUpdate ends, so contacts
        // in that window are dropped.
        if (this.canHit) {
            if (col.gameObject.CompareTag("Ball") || col.gameObject.CompareTag("Stone")) {
                if (col == null) {
                    return;
                }
                // Both the damage check and Burst later read this Rigidbody2D's velocity.
                if (col.GetComponent<Rigidbody2D>() == null) {
                    return;
                }
                // While the ball is in a keeper bounce its contacts are ignored, but stones still
                // count.
                if (this.ball.keeperBounce && col.gameObject.CompareTag("Ball")) {
                    return;
                }
                if (col.gameObject.CompareTag("Ball")) {
                    this.myHitType = HitType.BALL;
                } else if (col.gameObject.CompareTag("Stone")) {
                    this.myHitType = HitType.STONE;
                } else {
                    Debug.LogError("Something hit an enemy that is neither a ball nor a stone");
                }
                // The stone is told about the contact unless it hit a keeper.
                if (this.myHitType == HitType.STONE && this.enemyType != EnemyType.KEEPER) {
                    col.GetComponent<Stone>().SetValuesForCol();
                }

                this.BallCollision(col.gameObject);
            } else {
                return;
            }
        }
    }

    protected virtual void BallCollision(GameObject _hitObject) {
        this.canHit = false;
        this.hitCooldown = 2f;

        // Stones always damage. A ball damages only when its speed exceeds burstThreshold: with
        // threshold 5, a ball at speed 4 starts the cooldown but does nothing else.
        if (this.myHitType != HitType.BALL || (this.myHitType == HitType.BALL && _hitObject.GetComponent<Rigidbody2D>().velocity.magnitude > this.burstThreshold)) {

            SoccerUtilities.PlayVibration(99);
            this.hitImpactFX.SetActive(true);
            this.Burst(_hitObject.GetComponent<Rigidbody2D>().velocity, _hitObject);

            // When hit points reach 0 or less, Burst has already called Die. Unity defers Destroy
            // to the end of the frame, so this cleanup still runs.
            if (this.hitPoints <= 0) {
                if (this.myHitType == HitType.BALL) {
                    // Referees are told only about kills made by the ball.
                    for (int i = 0; i < LevelController.instance.referees.Count; i++) {
                        LevelController.instance.referees[i].InformEnemyKilled(this);
                    }
                }

                hitImpactFX.GetComponentInChildren<WobbleAndDeactivate>().SetDestroy(true);

                // The impact effect is unparented so it outlives the destroyed enemy.
                hitImpactFX.transform.parent = null;
                if (!LevelController.gametimeIsOver && this.enemyType != EnemyType.KEEPER && this.enemyType != EnemyType.REFEREE) {
                    this.timePopup.SetActive(true);
                    this.timePopup.GetComponent<TimePopup>().enabled = true;
                    timePopup.transform.parent = null;
                }
                
                // After a kill the ball keeps 70 percent of its velocity, except against a keeper;
                // a stone keeps 95 percent.
                if (this.myHitType == HitType.BALL && this.enemyType != EnemyType.KEEPER) {
                    _hitObject.GetComponent<Rigidbody2D>().velocity = _hitObject.GetComponent<Rigidbody2D>().velocity * 0.7f;
                } else if (this.myHitType == HitType.STONE) {
                    _hitObject.GetComponent<Rigidbody2D>().velocity = _hitObject.GetComponent<Rigidbody2D>().velocity * 0.95f;
                }
            }
        }
    }

    public void Burst(Vector2 burstVelocity, GameObject burstObject) {
        if (this.myHitType == HitType.BALL) {
            // With the destruction power-up, the ball kills outright. A keeper is killed outright
            // only once the kill counter equals the required kills; before that it loses one point
            // like any other hit.
            if (this.ball.powerupType == PowerUp.PowerUpType.T_POWERUP_DESTRUCTION && (this.enemyType != EnemyType.KEEPER || LevelController.instance.GetRequiredKills() == LevelController.instance.GetKillCounter())) {
                this.hitPoints = 0;
            } else {
                this.hitPoints--;
            }
        } else if (this.myHitType == HitType.STONE) {
            this.hitPoints = 0;
            // A stone strips every attachment and sends each off with the reversed velocity. The
            // loop runs backwards so RemoveAt does not shift the indexes still to be visited.
            for (int i = this.attachments.Count - 1; i >= 0; i--) {
                this.attachments[i].Remove(-burstVelocity);
                this.attachments.RemoveAt(i);
            }
        }

        // A survivor takes the almost-dead action at exactly 1 hit point and loses at most one
        // attachment per hit, always the front one.
        if (this.hitPoints > 0) {
            if(this.hitPoints <= 1) {
                this.EnemyAlmostDeadAction();
            }
            if (this.attachments.Count > 0) {
                this.attachments[0].Remove(burstVelocity);
                this.attachments.RemoveAt(0);
            }

            this.playHitSound();

            this.animator.SetTrigger("hit");
            SetHitAnimationRunning();
        } else {
            // Ball kills credit a strike to the last player when there is one.
            if(myHitType == HitType.BALL && LevelController.instance.lastPlayer != null) {
                LevelController.instance.lastPlayer.Strike();
            }
            this.Die(burstVelocity, burstObject.transform.position);
            this.playDieSound();
        }
    }

    public virtual void Die(Vector3 burstVelocity, Vector3 burstPosition) {
        // The dead flag makes repeated calls in the same frame do nothing, because Destroy is
        // deferred.
        if (!this.dead) {
            this.animator.SetTrigger("dead");
            this.GetComponent<BoxCollider2D>().enabled = false;
            // Only enemies marked requiredForGoal add to the level's kill count.
            if (this.requiredForGoal) {
                LevelController.instance.AddKill(this);
            }

            if (this.OnDeath != null) {
                this.OnDeath(this.gameObject);
            }
            if (this.enemyType != EnemyType.KEEPER && this.enemyType != EnemyType.REFEREE && !LevelController.gametimeIsOver) {
                this.timePopup.SetActive(true);
                this.ExtraTimeBallTime();
                this.timePopup.GetComponent<TimePopup>().enabled = true;
                this.timePopup.transform.parent = null;
                if (this.enemyType != EnemyType.MASCOT) {
                    GameController.UpdateLocalAchievementProgress("99problems", 1.0f);

                    Enemy.enemysKilledOneShot++;
                    // Uses == so the achievement fires only on the exact fifth counted kill, and
                    // only if that kill came from the ball.
                    if (Enemy.enemysKilledOneShot == 5  && this.myHitType == HitType.BALL) {
                        GameController.UpdateLocalAchievementProgress("luckystrike", 1.0f);
                    }
                }
            }

            // Every limb is sent off with the burst velocity from the impact position.
            for (int i = 0; i < this.myLimbs.Length; i++)
            {
                this.myLimbs[i].Remove(burstVelocity, burstPosition);
            }

            this.ball.OnEnemyCollidersOff -= this.OnCollidersOff;
            this.dead = true;
            Destroy(this.transform.gameObject);
        }
    }

    public void DisableHitAnimationRunning()
    {
        // Ends the stun at once, without calling HitAnimationRunningFinished.
        this.hitAnimationTimer = 0.0f;
        this.hitAnimationRunning = false;
    }

    protected void SetHitAnimationRunning() {
        // A hit during a running stun does not restart the timer, so repeated hits never make the
        // stun longer than hitAnimationDuration.
        if(!this.hitAnimationRunning) {
            this.hitAnimationRunning = true;
            this.hitAnimationTimer = this.hitAnimationDuration;
        }
    }

    protected void OnDestroy()
    {
        // The follow position was moved to the scene root in InitFollowPosition, so it has to be
        // destroyed explicitly. Any exception thrown here is swallowed.
        if (this.enemyType != EnemyType.KEEPER)
        {
            try
            {
                Destroy(this.myFollowPosition.gameObject);
            }
            catch
            {

            }
        }
    }
}
