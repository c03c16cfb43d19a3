/*
 * Builds a platform from two end pieces and size - 2 middle pieces, adds a BoxCollider2D that fits
 * them, then moves it back and forth along x or y in Update. The movement is a small state machine
 * in moveState: 0 computes the first target, 1 and 2 move toward a larger or smaller coordinate,
 * and 3 waits waitTimer seconds before heading the other way. Objects tagged PlayerHolder, and
 * stones landing above the pivot, are parented to the platform so they ride along. Stones that
 * lose contact are queued and unparented in LateUpdate only once they are fully past the
 * collider's horizontal span.
 */
using System.Collections.Generic;
using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
    enum movePattern { None, UpDown, LeftRight };

    /// <summary>
    /// Total piece count including both ends; 2 hides the middle piece, and 3 or more lays out size
    /// - 2 middle pieces.
    /// </summary>
    [SerializeField]
    int size;
    [SerializeField]
    GameObject leftEnd;
    [SerializeField]
    GameObject middlePart;
    [SerializeField]
    GameObject rightEnd;

    bool isFinished = false;
    bool isUpsideDown = false;

    [SerializeField]
    movePattern currentMovePattern;

    /// <summary>
    /// Travel length in inspector units; Start divides it by 5, so 10 becomes 2 world units.
    /// </summary>
    [SerializeField]
    float moveDistance;
    [SerializeField]
    float moveSpeed;
    [SerializeField]
    float waitTimer;
    [SerializeField]
    bool startMoveFromMiddle;
    [SerializeField]
    bool invertMovePattern;

    Vector2 startPosition;
    float targetPosition;
    bool movedColliders;
    /// <summary>
    /// 0 = choose first target, 1 = moving toward a larger coordinate, 2 = moving toward a smaller
    /// one, 3 = waiting; mStateBefore records which leg came before the wait.
    /// </summary>
    int moveState = 0;
    float timeNow = 0;
    int mStateBefore;
    float platformSpriteHeight;
    Transform myTransform;

	/// <summary>
	/// Coordinate on the axis that does not move, captured in Start and reapplied at each end snap
	/// so the platform stays on its line.
	/// </summary>
	float fixedValue;

    /// <summary>
    /// Movement runs only while this is true; clearing it freezes the platform where it is.
    /// </summary>
    public bool isTriggered = true;
    bool visible = true;

    /// <summary>
    /// Stones that stopped touching the platform but are still parented, waiting for LateUpdate to
    /// release them.
    /// </summary>
    List<GameObject> shouldBeUnregisteredList = new List<GameObject>();

    void Start()
    {
        myTransform = transform;
        moveDistance /= 5;
        // Counts as upside down only when the local rotation equals exactly 180 degrees about z;
        // that swaps the end pieces and flips the vertical Translate signs.
        isUpsideDown = myTransform.localRotation == Quaternion.Euler(new Vector3(0f, 0f, 180));

        startPosition = myTransform.position;

        // Width of the middle section, e.g. size 4 with 1-wide middle pieces gives 2, so each end
        // piece sits 1 plus half its own width from the pivot.
        float platformLength = (size - 2) * middlePart.GetComponent<Renderer>().bounds.size.x;

        if (!isUpsideDown)
        {
            leftEnd.transform.position = new Vector2(myTransform.position.x - platformLength * 0.5f - leftEnd.GetComponent<Renderer>().bounds.size.x * 0.5f, myTransform.position.y);
            rightEnd.transform.position = new Vector2(myTransform.position.x + platformLength * 0.5f + rightEnd.GetComponent<Renderer>().bounds.size.x * 0.5f, myTransform.position.y);
        }
        else
        {
            rightEnd.transform.position = new Vector2(myTransform.position.x - platformLength * 0.5f - leftEnd.GetComponent<Renderer>().bounds.size.x * 0.5f, myTransform.position.y);
            leftEnd.transform.position = new Vector2(myTransform.position.x + platformLength * 0.5f + rightEnd.GetComponent<Renderer>().bounds.size.x * 0.5f, myTransform.position.y);
        }

        if (size == 2)
        {
            middlePart.SetActive(false);
        }
        else if (size >= 3)
        {
            // The existing middle piece takes the first slot, half a piece in from the left edge
            // of the section.
            middlePart.transform.position = new Vector2(myTransform.position.x - platformLength * 0.5f + 1 * middlePart.GetComponent<Renderer>().bounds.size.x * 0.5f, myTransform.position.y);

            // Adds size - 3 copies, each one piece further right; e.g. size 5 makes two copies,
            // for three middle pieces in total.
            for (int i = 1; i <= size - 3; i++)
            {
                GameObject newMid = Instantiate(middlePart, new Vector2(myTransform.position.x - platformLength * 0.5f + middlePart.GetComponent<Renderer>().bounds.size.x * 0.5f + i * middlePart.GetComponent<Renderer>().bounds.size.x, myTransform.position.y), middlePart.transform.parent.transform.localRotation) as GameObject;
                newMid.transform.parent = middlePart.transform.parent;
            }
        }

        BoxCollider2D platformCollider = gameObject.AddComponent<BoxCollider2D>();
        // The collider covers the middle plus 80 percent of both end widths and 63 percent of the
        // middle's height, shifted down 0.15.
        platformCollider.size = new Vector2(platformLength + (leftEnd.GetComponent<Renderer>().bounds.size.x + rightEnd.GetComponent<Renderer>().bounds.size.x) * 0.8f, middlePart.GetComponent<Renderer>().bounds.size.y * 0.63f);
        platformCollider.offset = new Vector2(platformCollider.offset.x, platformCollider.offset.y - 0.15f);

        platformSpriteHeight = GetComponentInChildren<SpriteRenderer>().sprite.bounds.size.y;

        // None leaves fixedValue at 0; it is not read then, because the movement switch has no
        // None case.
        switch (currentMovePattern)
        {
		    case movePattern.LeftRight:
                fixedValue = transform.position.y; 
                break;
            case movePattern.UpDown:
                fixedValue = transform.position.x; 
                break;
        }
    }

    void Update()
    {
        MovingPlattform();
    }

    void MovingPlattform()
    {
        // visible starts true; while it is false the platform stands still.
        if (!visible)
        {
            return;
        }

        if (isTriggered)
        {
            if (!isFinished)
            {
                switch (currentMovePattern)
                {
                    case movePattern.LeftRight:
                        switch (moveState)
                        {
                            case 0:
                                // First leg: a full moveDistance from the start, or half of it
                                // with startMoveFromMiddle, so the platform swings evenly about
                                // its start. E.g. distance 2 from x 0 gives targets 2, 0, 2 and so
                                // on; from the middle, 1, -1, 1. invertMovePattern starts toward
                                // the smaller side instead.
                                if (!invertMovePattern)
                                {
                                    if (!startMoveFromMiddle)
                                    {
                                        targetPosition = startPosition.x + moveDistance;
                                    }
                                    else
                                    {
                                        targetPosition = startPosition.x + moveDistance * 0.5f;
                                    }
                                    moveState = 1;
                                }
                                else
                                {
                                    if (!startMoveFromMiddle)
                                    {
                                        targetPosition = startPosition.x - moveDistance;
                                    }
                                    else
                                    {
                                        targetPosition = startPosition.x - moveDistance * 0.5f;
                                    }
                                    moveState = 2;
                                }
                                break;
                            case 1:
                                // Moves in world space until it reaches or passes the target; the
                                // overshoot is at most one frame's step.
                                if (myTransform.position.x < targetPosition)
                                {
                                    myTransform.Translate(new Vector2 (moveSpeed * Time.deltaTime, 0.0f), Space.World);
                                }
                                else
                                {
                                    //move back
                                    myTransform.position = new Vector2(targetPosition, fixedValue);
                                    // After snapping exactly onto the target, aims a full
                                    // moveDistance back, so the return leg is full length even
                                    // when the first leg was half.
                                    targetPosition = myTransform.position.x - moveDistance;
                                    // mStateBefore tells the wait state to continue in state 2.
                                    mStateBefore = moveState;
                                    moveState = 3;
                                }
                                break;
                            case 2:
                                if (myTransform.position.x > targetPosition)
                                {
									myTransform.Translate(new Vector2 (-moveSpeed * Time.deltaTime, 0.0f), Space.World);
                                }
                                else
                                {
                                    myTransform.position = new Vector2(targetPosition, fixedValue);
                                    targetPosition = myTransform.position.x + moveDistance;
                                    mStateBefore = moveState;
                                    moveState = 3;
                                }
                                break;
                            case 3:
                                // timeNow is reset after each wait, so every wait lasts waitTimer
                                // seconds counted from the arrival frame.
                                timeNow += Time.deltaTime;
                                if (timeNow >= waitTimer)
                                {
                                    // Reverses the leg recorded before waiting: a wait reached
                                    // from state 1 continues in state 2, and the other way round.
                                    if (mStateBefore == 2)
                                    {
                                        moveState = 1;
                                    }
                                    else if (mStateBefore == 1)
                                    {
                                        moveState = 2;
                                    }
                                    timeNow = 0;
                                }
                                break;
                        }
                        break;
                    case movePattern.UpDown:
                        switch (moveState)
                        {
                            case 0:
                                if (!invertMovePattern)
                                {
                                    if (!startMoveFromMiddle)
                                    {
                                        targetPosition = startPosition.y + moveDistance;
                                    }
                                    else
                                    {
                                        targetPosition = startPosition.y + moveDistance * 0.5f;
                                    }
                                    moveState = 1;
                                }
                                else
                                {
                                    if (!startMoveFromMiddle)
                                    {
                                        targetPosition = startPosition.y - moveDistance;
                                    }
                                    else
                                    {
                                        targetPosition = startPosition.y - moveDistance * 0.5f;
                                    }
                                    moveState = 2;
                                }
                                break;
                            case 1:
                                // Vertical legs compare world y but Translate in the platform's
                                // local space, so an upside-down platform flips the sign to still
                                // move upward in world terms.
                                if (myTransform.position.y < targetPosition)
                                {
                                    if(!isUpsideDown)
                                    { 
                               	        myTransform.Translate(new Vector2(0.0f, moveSpeed * Time.deltaTime));
                               	    }
                                   	else
                                   	{
										myTransform.Translate(new Vector2(0.0f, -moveSpeed * Time.deltaTime));
                               	    }
                                }
                                else
                                {
                                    //move back
                                    myTransform.position = new Vector2(fixedValue, targetPosition);
                                    targetPosition = myTransform.position.y - moveDistance;
                                    mStateBefore = moveState;
                                    moveState = 3;
                                }
                                break;
                            case 2:
                                if (myTransform.position.y > targetPosition)
                                {
                                   	if(!isUpsideDown)
                                   	{
									    myTransform.Translate(new Vector2(0.0f, -moveSpeed * Time.deltaTime));
                               	    }
                               	    else
                               	    {
									    myTransform.Translate(new Vector2(0.0f, moveSpeed * Time.deltaTime));
                               	    }
                                }
                                else
                                {
                                    //move back
                                    myTransform.position = new Vector2(fixedValue, targetPosition);
                                    targetPosition = myTransform.position.y + moveDistance;
                                    mStateBefore = moveState;
                                    moveState = 3;
                                }
                                break;
                            case 3:
                                timeNow += Time.deltaTime;
                                if (timeNow >= waitTimer)
                                {
                                    if (mStateBefore == 2)
                                    {
                                        moveState = 1;
                                    }
                                    else if (mStateBefore == 1)
                                    {
                                        moveState = 2;
                                    }
                                    timeNow = 0;
                                }
                                break;
                        }
                        break;
                }
            }
        }
    }


    void OnCollisionEnter2D(Collision2D col)
    {
        // Player holders are registered whenever they collide, from any side.
        if (col.gameObject.CompareTag("PlayerHolder"))
        {
            RegisterGameObjectOnPlatform(col.gameObject);
        }

        else if (col.gameObject.CompareTag("Stone"))
        {
            // Stones are registered only when their pivot is above the platform's; landing again
            // cancels a pending release.
            if (col.gameObject.transform.position.y > myTransform.position.y)
            {
                RegisterGameObjectOnPlatform(col.gameObject);

                if (shouldBeUnregisteredList.Contains(col.gameObject))
                {
                    shouldBeUnregisteredList.Remove(col.gameObject);
                }
            }
        }
    }

    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.CompareTag("Stone"))
        {
            // Leaving contact only queues the stone; it stays parented until LateUpdate finds it
            // off the span, so a stone bouncing on the platform keeps riding.
            if (!shouldBeUnregisteredList.Contains(col.gameObject))
            {
                shouldBeUnregisteredList.Add(col.gameObject);
            }
        }
    }

    public void RegisterGameObjectOnPlatform(GameObject _gameObject)
    {
        // Skips reassigning the parent when it is already this platform.
        if (_gameObject.transform.parent != transform)
        {
            _gameObject.transform.parent = transform;
        }

        // Expects the player holder's first child to carry a PlayerController, which is told it is
        // now on a platform.
        if (_gameObject.CompareTag("PlayerHolder"))
            _gameObject.transform.GetChild(0).GetComponent<PlayerController>().SetPlayerIsOnPlatform();
    }

    public void UnregisterGameObjectOnPlatform(GameObject _gameObject)
    {
        if (_gameObject != null)
        {
            // Detaching makes the object a root of the scene again.
            _gameObject.transform.parent = null;
        }
    }

    void LateUpdate()
    {
        // Walks backwards so RemoveAt does not shift entries that are not yet checked.
        for (int i = shouldBeUnregisteredList.Count - 1; i >= 0; i--)
        {
            // Released only when the stone's renderer lies wholly left or wholly right of the
            // collider width centred on the platform pivot; stones still within that span stay
            // parented and queued.
            if (shouldBeUnregisteredList[i].transform.position.x + shouldBeUnregisteredList[i].GetComponent<Renderer>().bounds.size.x / 2 < myTransform.position.x - GetComponent<Collider2D>().bounds.size.x / 2
                || shouldBeUnregisteredList[i].transform.position.x - shouldBeUnregisteredList[i].GetComponent<Renderer>().bounds.size.x / 2 > myTransform.position.x + GetComponent<Collider2D>().bounds.size.x / 2)
            {
                UnregisterGameObjectOnPlatform(shouldBeUnregisteredList[i]);
                shouldBeUnregisteredList.RemoveAt(i);
            }
        }
    }
}
