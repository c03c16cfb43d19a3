/*
 * Referee enemy that watches a five-unit line ahead for enemies and reacts to ball hits with card
 * animations. A plain ball hit shows a yellow card and turns him to the last player. It also
 * spikes the ball unless the ball is invincible. A destruction ball or a stone bursts him. When an
 * enemy in his line is killed, he may show a red card, switch to the referee camera and ban the
 * last player. On death he lifts his bans and leaves LevelController's referee list.
 */
using UnityEngine;

public class Referee : Enemy
{
    [SerializeField]
    private LayerMask enemyLayers;

    /// <summary>
    /// Reused buffer of up to five linecast hits, read by InformEnemyKilled.
    /// </summary>
    private RaycastHit2D[] hit = new RaycastHit2D[5];

    private Animator refereeAnimator;

    private EnemyMovement.MoveState lastMoveState;
    /// <summary>
    /// Stops looking at the ball while either card animation is set.
    /// </summary>
    public override bool shouldLookAtBall { get { return base.shouldLookAtBall && !refereeAnimator.GetBool("redCard") && !refereeAnimator.GetBool("yellowCard"); } }

    private CameraController cameraSelector;

    protected override float hitAnimationDuration
    {
        get
        {
            // Yellow lasts 4.6 s and red 10 s. Otherwise the base duration is used, with an error
            // logged when the referee is not moving.
            if (refereeAnimator.GetBool("yellowCard"))
            {
                return (4.6f);
            }
            else if (refereeAnimator.GetBool("redCard"))
            {
                return (10.0f);
            }
            else if (myMovement.moveState != EnemyMovement.MoveState.MOVING)
            {
                Debug.LogError("Enemy Ref returning default value");
            }
            return base.hitAnimationDuration;
        }
    }

    protected override void SetEnemyType()
    {
        this.enemyType = EnemyType.REFEREE;
    }

    private void Start()
    {
        base.Start();
        refereeAnimator = GetComponentInChildren<Animator>();
        cameraSelector = CameraController.instance;
    }

    protected override void Update()
    {
        base.Update();
        // LinecastNonAlloc writes only the hits it finds, so clearing keeps older entries from
        // being read as seen enemies.
        for (int i = 0; i < hit.Length; ++i)
        {
            hit[i] = new RaycastHit2D();
        }
        // The line starts 1 unit up and runs 5 × localScale.x along x, so a facing scale of ±1
        // picks left or right.
        Physics2D.LinecastNonAlloc(new Vector2(transform.position.x, transform.position.y + 1.0f), new Vector2(transform.position.x + transform.localScale.x * 5, transform.position.y + 1.0f), hit, enemyLayers);
    }

    public void InformEnemyKilled(Enemy _enemy)
    {
        for (int i = 0; i < hit.Length; ++i)
        {
            if (hit[i].transform != null)
            {
                Enemy enemy = hit[i].transform.GetComponent<Enemy>();
                // A red card in progress blocks another ban.
                if (enemy == _enemy && !refereeAnimator.GetBool("redCard"))
                {
                    BanPlayer();
                }
            }
        }
    }

    public override void Die(Vector3 burstVelocity, Vector3 burstPosition)
    {
        LevelController.instance.RemoveRefereeFromList(this);
        base.Die(burstVelocity, burstPosition);
        LevelController.instance.RemoveRefereeFromList(this);

        // Lifts any ban this referee placed on each player still present.
        PlayerController[] playerArray = LevelController.instance.GetAllPlayers();
        for (int i = 0; i < playerArray.Length; i++)
        {
            if (playerArray[i] != null)
            {
                playerArray[i].CancelBan(this.gameObject);
            }
        }

        GameController.UpdateLocalAchievementProgress("ownrules", 1.0f);

        // If the referee camera is showing, this ends its sequence.
        if (CameraController.instance.GetCameraBehaviour<RefereeCamera>().enabled)
        {
            Camera.main.GetComponent<RefereeCamera>().StartEndAction();
        }
    }

    protected override void BallCollision(GameObject _hitObject)
    {
        if (myHitType == HitType.BALL)
        {
            // A destruction ball turns the collider into a trigger so the ball passes through as
            // he bursts.
            if (_hitObject.GetComponent<BallBase>().powerupType == PowerUp.PowerUpType.T_POWERUP_DESTRUCTION)
            {
                this.GetComponent<BoxCollider2D>().isTrigger = true;
                Burst(_hitObject.GetComponent<Rigidbody2D>().velocity, _hitObject);
            }
            else
            {
                PlayerController lastPlayer = LevelController.instance.lastPlayer;
                TurnToPlayer(lastPlayer);
                // Saved before the card flags are set, so the pre-card move state is kept.
                SaveMoveState();

                if (!refereeAnimator.GetBool("redCard"))
                {
                    refereeAnimator.SetBool("yellowCard", true);
                }

                if (_hitObject.GetComponent<BallBase>().powerupType == PowerUp.PowerUpType.T_POWERUP_INVINCIBILITY)
                {
                    if (!refereeAnimator.GetBool("redCard"))
                    {
                        refereeAnimator.SetBool("yellowCard", true);
                    }
                }
                else
                {
                    Debug.Log("Spiked Ball!");
                    SetHitAnimationRunning();
                    ball.SpikedBall();
                }
            }
        }
        else if (myHitType == HitType.STONE)
        {
            this.GetComponent<BoxCollider2D>().isTrigger = true;
            Burst(_hitObject.GetComponent<Rigidbody2D>().velocity, _hitObject);
        }
    }

    private void SaveMoveState()
    {
        // Skipped during a card so a later hit cannot overwrite the state saved before the first
        // card.
        if (!refereeAnimator.GetBool("redCard") && !refereeAnimator.GetBool("yellowCard"))
        {
            lastMoveState = myMovement.GetMoveState();
        }
    }

    private void BanPlayer()
    {
        // A ban needs the first and last player ids from LevelController to differ and a ball that
        // is not DECEPTION.
        if (LevelController.instance.GetFirstPlayerID() != LevelController.instance.GetLastPlayerID() && ball.ballType != BallType.DECEPTION)
        {
            PlayerController lastPlayer = LevelController.instance.lastPlayer;

            cameraSelector.SwitchCameraType(CameraController.CameraType.REFEREE);
            Camera.main.GetComponent<RefereeCamera>().StartRefereeCamera(this, lastPlayer);

            SaveMoveState();
            TurnToPlayer(lastPlayer);

            // A red card replaces any yellow card in progress.
            refereeAnimator.SetBool("redCard", true);
            refereeAnimator.SetBool("yellowCard", false);

            SetHitAnimationRunning();

            lastPlayer.GetBanned();
        }
    }

    private void TurnToPlayer(PlayerController _player)
    {
        if (_player != null)
        {
            // Flips the follow transform's x scale toward the player: -1 to the left, 1 to the
            // right, unchanged when level.
            if (_player.transform.position.x < myFollowPosition.myTransform.position.x)
            {
                if (myFollowPosition.myTransform.localScale.x != -1)
                {
                    myFollowPosition.myTransform.localScale = new Vector3(-1, myFollowPosition.myTransform.localScale.y, myFollowPosition.myTransform.localScale.z);
                }
            }
            else if (_player.transform.position.x > myFollowPosition.myTransform.position.x)
            {
                if (myFollowPosition.myTransform.localScale.x != 1)
                {
                    myFollowPosition.myTransform.localScale = new Vector3(1, myFollowPosition.myTransform.localScale.y, myFollowPosition.myTransform.localScale.z);
                }
            }
        }
    }

    public void SetLastMoveState()
    {
    }

    protected override void SetShootThroughAble(bool _state)
    {
        // true makes the collider a trigger so objects pass through.
        this.gameObject.GetComponent<BoxCollider2D>().isTrigger = _state;
    }
}
