/*
 * Turns a platform in 90 degree steps when the ball strikes it faster than burstThreshold,
 * choosing the direction from the quadrant around the middle part where the ball hits. Each turn
 * is a slerp from oldRotation to targetRotationZ lasting 2 / rotationSpeed seconds, driven by
 * moveTimer in Update. Four quadrant flags, set by overlapping balance platforms and by stones
 * resting on top, can forbid a turn toward that side while the platform is level. Touching other
 * objects mid-turn reverses the turn back to rotationBeforeTurnZ. A child InflPlatform_Collider
 * supplies the collision and trigger calls.
 */
using System;
using UnityEngine;

namespace TORDALOR
{
    public class InfluenceablePlatform : MonoBehaviour
    {
        /// <summary>
        /// moveTimer holds this value while no turn is running; any other value means Update is
        /// advancing a slerp.
        /// </summary>
        const float MOVE_TIMER_RESET_VALUE = -1f;

        SpriteRenderer[] myRenderer;
        Vector3 startPosition = new Vector3(0, 0, 0);
        GameObject middlePart;
        float startRotationZ;
        float targetRotationZ;
        [SerializeField] float burstThreshold;
        [SerializeField]
        [Range(1, 20)]
        float rotationSpeed = 10;
        float moveTimer;
        /// <summary>
        /// Scales moveTimer so that an interrupted turn reverts in the time already spent; 1 means
        /// normal speed.
        /// </summary>
        float moveTimerCancelFactor;
        Quaternion oldRotation;
        /// <summary>
        /// Vertical direction value read from BallBase, refreshed every frame once a ball has been
        /// seen; negative values gate two of the level-platform cases.
        /// </summary>
        int ballDirection;
        /// <summary>
        /// Quadrant flags: a true flag blocks the level-platform turns listed in HandleCollision.
        /// </summary>
        bool topLeftBlock;
        bool topRightBlock;
        bool downLeftBlock;
        bool downRightBlock;
        GameObject cleftEnd;
        GameObject crightEnd;
        GameObject cmiddlePart;
        BallBase ball;
        float rotationBeforeTurnZ;
        public bool isRotating;
        bool rockOnPlatform;
        float oldRockposition;
        GameObject rockObject;

        // Use this for initialization
        void Start()
        {
            moveTimerCancelFactor = 1;
            middlePart = transform.FindChild("Middle").gameObject;
            targetRotationZ = transform.rotation.eulerAngles.z;
            // moveTimer starts at 0 rather than the reset value, so the first 2 / rotationSpeed
            // seconds run a slerp from this rotation to itself, which then clears isRotating.
            oldRotation = transform.rotation;
        }

        // Update is called once per frame
        void Update()
        {
            if (rockOnPlatform)
            {
                // Re-evaluates the stone block only when the tracked stone's y changes, e.g. when
                // it settles or is lifted.
                if (oldRockposition != rockObject.transform.position.y)
                {
                    Debug.Log("Updating Rock position " + oldRockposition + " " + rockObject.transform.position.y);
                    blockBecauseOfStone(rockObject);
                    oldRockposition = rockObject.transform.position.y;
                }
            }

            Quaternion newRotation = Quaternion.Euler(new Vector3(0, 0, targetRotationZ));

            if (moveTimer != MOVE_TIMER_RESET_VALUE)
            {
                moveTimer += Time.deltaTime;

                // The turn ends once the scaled time reaches 2 / rotationSpeed, e.g. 0.2 s at
                // rotationSpeed 10; the end rotation is snapped exactly and becomes the start for
                // the next turn.
                if (moveTimer * moveTimerCancelFactor >= 2 / rotationSpeed)
                {
                    transform.rotation = newRotation;
                    oldRotation = transform.rotation;
                    moveTimer = MOVE_TIMER_RESET_VALUE;
                    moveTimerCancelFactor = 1;
                    isRotating = false;
                }
                else
                {
                    // The slerp fraction runs from 0 to 1 over the scaled duration.
                    transform.rotation = Quaternion.Slerp(oldRotation, newRotation, (moveTimer * moveTimerCancelFactor) / (2 / rotationSpeed));
                }
            }


            if (ball != null)
            {
                ballDirection = ball.GetYDirectionBall();
            }
        }

        public void CollisionEnter2D(Collision2D collider)
        {
            // Only the first ball to collide is cached; later balls still trigger turns, but the
            // direction value keeps coming from the cached one.
            if (ball == null)
            {
                if (collider.transform.CompareTag("Ball"))
                {
                    ball = collider.gameObject.GetComponent<BallBase>();
                    ballDirection = ball.GetYDirectionBall();
                }
            }

            if (collider.transform.CompareTag("Ball"))
            {
                // Contacts at or below burstThreshold never turn the platform.
                if (collider.gameObject.GetComponent<Rigidbody2D>().velocity.magnitude > burstThreshold)
                {
                    HandleCollision(collider);

                }
            }

            if (collider.transform.CompareTag("Stone"))
            {
                // Stones that land during a turn are not tracked.
                if (!isRotating)
                {
                    blockBecauseOfStone(collider.transform.gameObject);
                    oldRockposition = collider.transform.position.y;
                    rockObject = collider.transform.gameObject;
                    rockOnPlatform = true;
                }
            }
        }

        public void TriggerEnter2D(Collider2D collider)
        {
            if (!collider.transform.CompareTag("Ball"))
            {
                if (collider.transform.parent != null)
                {
                    if (!isRotating)
                    {
                        // Balance platforms are recognised by their parent's tag; overlaps during
                        // a turn set no flags.
                        if (collider.transform.parent.transform.CompareTag("BalancePlatform"))
                        {
                            CheckForBlockingParts(collider);
                        }
                    }
                }

                // Any other non-ball trigger not named Coin and not tagged Player reverses a
                // running turn: at rotationSpeed 10, a hit 0.05 s into the 0.2 s turn gives factor
                // 4, so the reversal also completes after 0.05 s.
                if (collider.transform.name != "Coin" && isRotating && !collider.transform.CompareTag("Player"))
                {
                    targetRotationZ = rotationBeforeTurnZ;
                    // Starting the reverse slerp from the current rotation keeps the motion
                    // continuous.
                    oldRotation = transform.rotation;
                    moveTimerCancelFactor = (2 / rotationSpeed) / moveTimer;
                    moveTimer = 0;
                }
            }
        }

        public void TriggerExit2D(Collider2D collider)
        {
            if (!collider.transform.CompareTag("Ball"))
            {
                if (collider.transform.parent != null)
                {
                    if (collider.transform.parent.transform.CompareTag("BalancePlatform"))
                    {
                        // Clears all four flags, including any set by a resting stone.
                        UnblockParts();
                    }
                }
            }
        }

        public void CollisionExit2D(Collision2D collider)
        {
            if (collider.transform.CompareTag("Ball"))
            {
                // A fast ball leaving the surface counts as another strike.
                if (collider.gameObject.GetComponent<Rigidbody2D>().velocity.magnitude > burstThreshold)
                {
                    HandleCollision(collider);

                }
            }

            if (collider.transform.CompareTag("Stone"))
            {
                if (!isRotating)
                {
                    // Unblocks every side and stops tracking the stone; if the platform is
                    // turning, tracking continues instead.
                    UnblockParts();
                    rockOnPlatform = false;
                    oldRockposition = 0.0f;
                }
            }
        }

        void HandleCollision(Collision2D collider)
        {
            Vector3 _ballPos = collider.transform.position;
            Vector3 _platformPos = middlePart.transform.position;
            // Rounded angle in 0 to 359; mid-turn angles match neither branch, so a strike during
            // a turn is ignored. A target of -90 from an earlier turn reads back as 270 here.
            startRotationZ = Mathf.RoundToInt(transform.rotation.eulerAngles.z) % 360;

            if (startRotationZ == 0 || startRotationZ == 180 || startRotationZ == 360)
            {
                // Level case: a ball above-left while moving down, or below-right, turns +90; a
                // ball below-left, or above-right while moving down, turns -90. E.g. at 0 degrees
                // a ball striking below-right targets 90.
                if ((_ballPos.x < _platformPos.x && _ballPos.y > _platformPos.y && ballDirection < 0) || (_ballPos.x > _platformPos.x && _ballPos.y < _platformPos.y))
                {
                    if (!topRightBlock && !downLeftBlock)
                    {
                        targetRotationZ = startRotationZ + 90;
                    }
                }
                else if ((_ballPos.x < _platformPos.x && _ballPos.y < _platformPos.y) || (_ballPos.x > _platformPos.x && _ballPos.y > _platformPos.y && ballDirection < 0))
                {
                    if (!topLeftBlock && !downRightBlock)
                    {
                        targetRotationZ = startRotationZ - 90;
                    }
                }

                // The timer restarts and isRotating is set even when no case matched or the turn
                // was blocked; the slerp then runs toward the unchanged target.
                rotationBeforeTurnZ = startRotationZ;
                moveTimer = 0;
                isRotating = true;
            }

            else if (startRotationZ == 270 || startRotationZ == 90)
            {
                // Upright platforms ignore the block flags and the ball direction.
                if ((_ballPos.x < _platformPos.x && _ballPos.y > _platformPos.y) || (_ballPos.x > _platformPos.x && _ballPos.y < _platformPos.y))
                {
                    targetRotationZ = startRotationZ - 90;
                }
                else if ((_ballPos.x < _platformPos.x && _ballPos.y < _platformPos.y) || (_ballPos.x > _platformPos.x && _ballPos.y > _platformPos.y))
                {
                    targetRotationZ = startRotationZ + 90;
                }

                rotationBeforeTurnZ = startRotationZ;
                moveTimer = 0;
                isRotating = true;
            }
        }

        void CheckForBlockingParts(Collider2D collider)
        {
            // Expects the balance platform's parent to have children named Left and Right, each
            // with a Renderer.
            cleftEnd = collider.gameObject.transform.parent.transform.FindChild("Left").gameObject;
            crightEnd = collider.gameObject.transform.parent.transform.FindChild("Right").gameObject;

            Vector3 _pos = collider.transform.position;
            Vector3 _platformPosition = middlePart.transform.position;

            // Horizontal span of the balance platform, taken from the outer edges of its end
            // pieces.
            float leftBound = cleftEnd.transform.position.x - cleftEnd.GetComponent<Renderer>().bounds.extents.x;
            float rightBound = crightEnd.transform.position.x + crightEnd.GetComponent<Renderer>().bounds.extents.x;

            // The collider's height against the middle part picks the top or bottom flags, and the
            // span lying left of, right of, or across the middle x picks the side; a span across
            // the middle blocks both sides of that half. Equal y, or a span edge exactly at the
            // middle x, sets nothing.
            if (_pos.y > _platformPosition.y)
            {
                if (rightBound < _platformPosition.x)
                {
                    topLeftBlock = true;
                }
                else if (leftBound > _platformPosition.x)
                {
                    topRightBlock = true;
                }
                else if (leftBound < _platformPosition.x && _platformPosition.x < rightBound)
                {
                    topRightBlock = true;
                    topLeftBlock = true;

                }
            }
            else if (_pos.y < _platformPosition.y)
            {
                if (rightBound < _platformPosition.x)
                {
                    downLeftBlock = true;

                }
                else if (leftBound > _platformPosition.x)
                {
                    downRightBlock = true;

                }
                else if (leftBound < _platformPosition.x && _platformPosition.x < rightBound)
                {
                    downRightBlock = true;
                    downLeftBlock = true;

                }
            }
        }

        void UnblockParts()
        {
            topLeftBlock = false;
            topRightBlock = false;
            downLeftBlock = false;
            downRightBlock = false;
        }

        void blockBecauseOfStone(GameObject rock)
        {
            // Only stones above this platform's pivot set a flag, blocking the side they sit on
            // and freeing the other top side; stones below, or at exactly the pivot x, change
            // nothing.
            if (rock.transform.position.x < transform.position.x)
            {
                if (rock.transform.position.y > transform.position.y)
                {
                    topLeftBlock = true;
                    topRightBlock = false;
                }
            }
            else if (rock.transform.position.x > transform.position.x)
            {
                if (rock.transform.position.y > transform.position.y)
                {
                    topRightBlock = true;
                    topLeftBlock = false;
                }

            }
        }
    }

}
