/*
 * Drives one platform of a balance pair vertically between three levels: 3 units below its start,
 * the start itself and 3 units above. A pole is rescaled each frame to reach the ground found by a
 * raycast in Start. Objects landing on the platform go into a load list and add per-tag weights to
 * weightOnPlatform. A move is started by setting targetPosition, the signed distance moveGrenze
 * and moveTimer = 0; Update then slides from oldPosition until that distance is covered. Blockers
 * reported by BalancingCollider shorten a move and push the sibling the opposite amount.
 * destinatingPosition keeps the intended end so SetTargetPositionToDesPos can resume later.
 */
using System.Collections.Generic;
using UnityEngine;


public class BalancingScript : MonoBehaviour
{
    public enum PlatformPosition
    {
        Left,
        Right
    }

    [SerializeField]
    public BalancingScript.PlatformPosition myPosition;
    [SerializeField]
    public bool showDebugLog;

    private BalancePlatforms myParent;

    private Transform myTransform;

    private int weightOnPlatform;

    /// <summary>
    /// End point of the current move; BalancingCollider compares it with the current position to
    /// tell whether the platform is travelling.
    /// </summary>
    public Vector3 targetPosition;
    private float moveSpeed;
    /// <summary>
    /// Start point of the current move; Update offsets from it rather than from the current
    /// position.
    /// </summary>
    private Vector3 oldPosition;

    private GameObject pole;
    private GameObject poleBottom;
    private float distanceToGround;
    private float poleScale;

    public Vector3 startPosition { get; set; }
    public Vector3 destinatingPosition { get; set; }

    /// <summary>
    /// Signed y distance from oldPosition to targetPosition, negative for downward moves.
    /// </summary>
    public float moveGrenze { get; set; }

    private int weightNormal = 2;
    private int weightHeavy = 4;
    private int weightBall = 1;
    private int weigthStone = 8;

    public LayerMask tileLayer { get; set; }

    /// <summary>
    /// Index 0 is the bottom level, 1 the start and 2 the top; SetPlatformPosition and
    /// SetDestinatingPosition accept only 0 to 2.
    /// </summary>
    private Vector3[] positions = new Vector3[3];

    private List<GameObject> loadList = new List<GameObject>();
    /// <summary>
    /// Stones that lost contact but still count toward the weight until LateUpdate sees them leave
    /// sideways.
    /// </summary>
    private List<GameObject> shouldBeUnregisteredList = new List<GameObject>();

    /// <summary>
    /// -1 means idle; any other value means a move is running and holds the distance covered so
    /// far.
    /// </summary>
    private const float MOVE_TIMER_RESET_VALUE = -1f;
    private float moveTimer = MOVE_TIMER_RESET_VALUE;

    private RaycastHit2D[] hit = new RaycastHit2D[1];

    public BalancingScript siblingPlatform { get; set; }

    public bool upIsBlocked { get; set; }
    public bool downIsBlocked { get; set; }

    public bool isMoving { get; set; }

    private bool debugLogs = true;

    public int GetWeight()
    {
        return weightOnPlatform;
    }

    public Vector3 GetTargetPosition()
    {
        return targetPosition;
    }

    public void SetMoveSpeed(float _speed)
    {
        moveSpeed = _speed;
    }

    // Use this for initialization
    void Start()
    {
        myTransform = transform;
        myParent = myTransform.parent.GetComponent<BalancePlatforms>();

        // For a start at y = 5 the levels are 2, 5 and 8.
        positions[1] = myTransform.position;
        positions[2] = new Vector3(positions[1].x, positions[1].y + 3f, positions[1].z);
        positions[0] = new Vector3(positions[1].x, positions[1].y - 3f, positions[1].z);

        tileLayer = myParent.tileLayer;

        oldPosition = positions[1];
        startPosition = positions[1];

        pole = myTransform.FindChild("PoleMiddle").gameObject;
        poleBottom = myTransform.FindChild("PoleBottom").gameObject;

        hit[0] = new RaycastHit2D();

        Debug.DrawLine(myTransform.position, (Vector2)myTransform.position + (-Vector2.up * 20));
        // Casts 20 units downward on the tile layer from just below the platform; with no hit the
        // pole is left unscaled and poleBottom stays a child.
        hit[0] = Physics2D.Raycast(
                                     new Vector3(myTransform.position.x, myTransform.position.y - 0.45f, myTransform.position.z),
                                     -Vector2.up,
                                     20,
                                     tileLayer);

        if (hit[0].collider != null)
        {
            distanceToGround = Mathf.Abs(hit[0].point.y - myTransform.position.y);
            SetPoleScale(distanceToGround);
            poleBottom.transform.position = new Vector2(myTransform.position.x, hit[0].point.y + (poleBottom.GetComponent<Renderer>().bounds.size.y / 2));
            // Detaching poleBottom keeps the pole's foot on the ground while the platform moves.
            poleBottom.transform.parent = null;
        }
        else
        {
            Debug.Log("null");
        }

        SetSiblingPlatform();
        upIsBlocked = false;
        downIsBlocked = false;
    }

    private void SetSiblingPlatform()
    {
        switch (myPosition)
        {
            case PlatformPosition.Left:
                siblingPlatform = myTransform.parent.FindChild("RightBalancePlatform").GetComponent<BalancingScript>();
                break;
            case PlatformPosition.Right:
                siblingPlatform = myTransform.parent.FindChild("LeftBalancePlatform").GetComponent<BalancingScript>();
                break;
            default:
                break;
        }
    }

    private void SetPoleScale(float distance)
    {
        // Bounds height divided by local y scale gives the pole's height at scale 1, so an
        // unscaled height of 2 and a distance of 6 give scale 3; the pole is centred halfway to
        // the ground.
        poleScale = distance / (pole.GetComponent<Renderer>().bounds.size.y / pole.transform.localScale.y);
        pole.transform.position = new Vector2(myTransform.position.x, myTransform.position.y - (distance / 2));
        pole.transform.localScale = new Vector3(1f, poleScale, 1f);
    }

    private void UpdatePoleScale()
    {
        // Reuses the ground point from Start's raycast and rescales only when the distance
        // actually changed.
        float tempDistance = Mathf.Abs(hit[0].point.y - myTransform.position.y);

        if (tempDistance != distanceToGround)
        {
            SetPoleScale(tempDistance);
            distanceToGround = tempDistance;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // moveTimer grows by deltaTime × moveSpeed, so it is the distance travelled in world
        // units.
        if (moveTimer != MOVE_TIMER_RESET_VALUE)
        {
            moveTimer += Time.deltaTime * moveSpeed;

            if (oldPosition.y > targetPosition.y)
            {
                // Downward case: with moveGrenze = -3 the platform snaps to the target once
                // moveTimer reaches 3, because -3 <= -3.
                if (-moveTimer <= moveGrenze)
                {
                    // Snapping to the exact target discards the last frame's overshoot and becomes
                    // the start point for the next move.
                    myTransform.position = targetPosition;

                    oldPosition = myTransform.position;

                    moveTimer = MOVE_TIMER_RESET_VALUE;
                    isMoving = false;
                }
                else
                {
                    transform.position = new Vector3(oldPosition.x, oldPosition.y - moveTimer, oldPosition.z);
                }
            }
            else if (oldPosition.y < targetPosition.y)
            {
                if (moveTimer >= moveGrenze)
                {
                    myTransform.position = targetPosition;

                    oldPosition = myTransform.position;

                    moveTimer = MOVE_TIMER_RESET_VALUE;
                    isMoving = false;
                }
                else
                {
                    transform.position = new Vector3(oldPosition.x, oldPosition.y + moveTimer, oldPosition.z);
                }
            }
        }

        UpdatePoleScale();
    }

    private void LateUpdate()
    {
        // Iterates backwards so RemoveAt does not skip entries.
        for (int i = shouldBeUnregisteredList.Count - 1; i >= 0; i--)
        {
            // A stone is unregistered only once its whole horizontal extent lies more than 1.725
            // units left or right of the platform centre, so one that merely bounces stays
            // counted.
            if (shouldBeUnregisteredList[i].transform.position.x + (shouldBeUnregisteredList[i].GetComponent<Renderer>().bounds.size.x / 2) < myTransform.position.x - 1.725f
                || shouldBeUnregisteredList[i].transform.position.x - (shouldBeUnregisteredList[i].GetComponent<Renderer>().bounds.size.x / 2) > myTransform.position.x + 1.725f)
            {
                UnregisterGameObjectOnBalancePlatform(shouldBeUnregisteredList[i]);
                shouldBeUnregisteredList.RemoveAt(i);
            }
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.CompareTag("Stone"))
        {
            // Stones count only when their centre is above the platform; contact from below adds
            // no weight.
            if (col.gameObject.transform.position.y > myTransform.position.y)
            {
                RegisterGameObjectOnBalancePlatform(col.gameObject);
                // Landing again cancels a pending unregister.
                if (shouldBeUnregisteredList.Contains(col.gameObject))
                {
                    shouldBeUnregisteredList.Remove(col.gameObject);
                }
            }

        }
        else if (col.gameObject.CompareTag("PlayerHolder"))
        {
            RegisterGameObjectOnBalancePlatform(col.gameObject);
        }
    }

    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.CompareTag("Stone"))
        {
            // Losing contact does not remove the stone's weight at once; LateUpdate decides once
            // it has left sideways.
            if (!shouldBeUnregisteredList.Contains(col.gameObject))
            {
                shouldBeUnregisteredList.Add(col.gameObject);
            }
        }
    }

    /// <summary>
    /// Ignored while moving; when not already at the level, starts a move there and also records it
    /// as destinatingPosition.
    /// </summary>
    public void SetPlatformPosition(int _highLevel)
    {
        if (isMoving)
        {
            return;
        }

        if (myTransform.position != positions[_highLevel])
        {
            isMoving = true;
            if (debugLogs)
            {
                Debug.Log("Set " + myTransform.name + " Position " + _highLevel);

            }

            // From y = 5 to level 0 at y = 2 this gives moveGrenze = -3.
            moveGrenze = positions[_highLevel].y - myTransform.position.y;
            targetPosition = positions[_highLevel];
            moveTimer = 0f;

            destinatingPosition = targetPosition;
        }
    }

    /// <summary>
    /// Shortens the current move so the platform stops short of a blocker, keeping the original
    /// target in destinatingPosition. The margin depends on the tag: a generic object takes 1.2×
    /// its own height, Tile 0.2× its height plus 0.3× the platform's, and Stone 0.5× plus 0.3×.
    /// Example: a generic blocker 2 units above with height 1 gives 2 − 1.2 = 0.8, so this platform
    /// rises 0.8 and the sibling sinks 0.8.
    /// </summary>
    public void SetBlockingPosition(Collider2D _blockingGameObject)
    {
        if (debugLogs)
        {
            Debug.Log("SetBlockingPosition");

        }
        destinatingPosition = targetPosition;

        isMoving = true;

        float blockingDistance = Mathf.Abs(myTransform.position.y - _blockingGameObject.transform.position.y);

        if (!_blockingGameObject.CompareTag("Stone") && !_blockingGameObject.CompareTag("Tile"))
        {
            blockingDistance -= _blockingGameObject.GetComponent<Collider2D>().bounds.size.y * 1.2f;
        }
        else if (!_blockingGameObject.CompareTag("Stone"))
        {
            blockingDistance -= (_blockingGameObject.GetComponent<Collider2D>().bounds.size.y * 0.2f)
                + (myTransform.GetComponent<Collider2D>().bounds.size.y * 0.3f);
        }
        else
        {
            blockingDistance -= (_blockingGameObject.GetComponent<Collider2D>().bounds.size.y * 0.5f)
                 + (myTransform.GetComponent<Collider2D>().bounds.size.y * 0.3f);

            Debug.Log("Distance: " + blockingDistance);
        }

        //Anhoepfen
        if (myTransform.position.y < _blockingGameObject.transform.position.y)
        {
            // Retargets only when the blocker's bottom edge is below 0.3 units over the top level,
            // that is within reach of the platform's travel.
            if (_blockingGameObject.transform.position.y - (_blockingGameObject.GetComponent<Collider2D>().bounds.size.y / 2) < positions[2].y + 0.3f)
            {
                targetPosition = new Vector3(myTransform.position.x, base.gameObject.transform.position.y + blockingDistance);
                moveTimer = 0f;
                oldPosition = myTransform.position;
                // SetTargetPositionByDistance leaves moveGrenze alone, so both distances are
                // recomputed here after both targets are set.
                siblingPlatform.SetTargetPositionByDistance(-blockingDistance);

                moveGrenze = targetPosition.y - myTransform.position.y;
                siblingPlatform.moveGrenze = siblingPlatform.GetTargetPosition().y - siblingPlatform.myTransform.position.y;
            }
        }
        //Abhoepfen
        else if (myTransform.position.y > _blockingGameObject.transform.position.y)
        {
            if (_blockingGameObject.transform.position.y + (_blockingGameObject.GetComponent<Collider2D>().bounds.size.y / 2) > positions[0].y - 0.3f)
            {
                targetPosition = new Vector3(myTransform.position.x, base.gameObject.transform.position.y - blockingDistance);
                moveTimer = 0f;
                oldPosition = myTransform.position;
                siblingPlatform.SetTargetPositionByDistance(blockingDistance);

                moveGrenze = targetPosition.y - myTransform.position.y;
                siblingPlatform.moveGrenze = siblingPlatform.GetTargetPosition().y - siblingPlatform.myTransform.position.y;
            }

        }
    }

    /// <summary>
    /// Sets the target relative to the current position and restarts the move from here; the caller
    /// must set moveGrenze.
    /// </summary>
    public void SetTargetPositionByDistance(float _distance)
    {
        isMoving = true;
        targetPosition =
                    new Vector3(
                                myTransform.position.x,
                                base.gameObject.transform.position.y + _distance
                     );
        moveTimer = 0f;
        oldPosition = myTransform.position;
    }

    /// <summary>
    /// Resumes the interrupted move for both platforms toward their destinatingPosition; does
    /// nothing while this platform is still moving.
    /// </summary>
    public void SetTargetPositionToDesPos()
    {
        Debug.Log("Platform: " + myTransform.name + " destinatingPosition " + destinatingPosition);
        Debug.Log("Platform: " + siblingPlatform.name + " destinatingPosition " + siblingPlatform.destinatingPosition);

        Debug.Log("Top: " + positions[2] + " Middle " + positions[1] + " Bottom " + positions[0] + " isMoving " + isMoving);


        if (isMoving) return;
        if (debugLogs)
        {
            Debug.Log("SetTargetPositionToDesPos");
        }
        isMoving = true;

        moveGrenze = destinatingPosition.y - myTransform.position.y;
        siblingPlatform.moveGrenze = siblingPlatform.destinatingPosition.y - siblingPlatform.myTransform.position.y;
        targetPosition = destinatingPosition;

        siblingPlatform.SetTargetPositionDirect(siblingPlatform.destinatingPosition);

        moveTimer = 0f;
    }

    public void SetTargetPositionDirect(Vector3 _vector)
    {
        isMoving = true;
        targetPosition = _vector;
        moveTimer = 0f;
    }

    public GameObject GetPlatform()
    {
        return gameObject;
    }

    /// <summary>
    /// Duplicates are ignored, and each object is parented to the platform so it rides along.
    /// </summary>
    public void RegisterGameObjectOnBalancePlatform(GameObject _gameObject)
    {
        if (!loadList.Contains(_gameObject))
        {
            if (_gameObject.transform.parent != transform)
            {
                _gameObject.transform.parent = transform;
            }

            if (_gameObject.CompareTag("Enemy"))
            {
                // An Enemy-tagged object is a follower; its Enemy is what gets listed and weighed,
                // and its OnDeath removes that weight.
                Enemy tempEnemy = _gameObject.GetComponent<EnemyFollowPosition>().myEnemy;

                tempEnemy.OnDeath += UnregisterGameObjectOnBalancePlatform;

                loadList.Add(tempEnemy.gameObject);
                AddWeight(tempEnemy.gameObject);
            }
            else
            {
                if (_gameObject.CompareTag("PlayerHolder"))
                {
                    // PlayerHolder is made kinematic so physics doesn't fight the parenting.
                    _gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                }
                loadList.Add(_gameObject);
                AddWeight(_gameObject);
            }
        }
    }

    public void UnregisterGameObjectOnBalancePlatform(GameObject _gameObject)
    {
        if (loadList.Contains(_gameObject))
        {
            // Unregistering moves the object back to the scene root.
            _gameObject.transform.parent = null;
            loadList.Remove(_gameObject);
            SubWeight(_gameObject);
        }
    }

    private void AddWeight(GameObject _gameObject)
    {
        WeigthOperation(_gameObject, false);
    }

    private void SubWeight(GameObject _gameObject)
    {
        WeigthOperation(_gameObject, true);
    }

    /// <summary>
    /// Weights are PlayerHolder 2, normal enemy 2, heavy enemy 4, Ball 1 and Stone 8, so a player
    /// plus a stone totals 10; other tags can sit in loadList while adding nothing.
    /// </summary>
    private void WeigthOperation(GameObject _gameObject, bool subtract)
    {
        if (_gameObject.CompareTag("PlayerHolder"))
        {
            weightOnPlatform += weightNormal * (subtract ? -1 : 1);
        }
        else if (_gameObject.CompareTag("Enemy"))
        {
            if (_gameObject.GetComponent<Enemy>().enemyType != EnemyType.HEAVY)
            {
                weightOnPlatform += weightNormal * (subtract ? -1 : 1);
            }
            else
            {
                weightOnPlatform += weightHeavy * (subtract ? -1 : 1);
            }
        }
        else if (_gameObject.CompareTag("Ball"))
        {
            weightOnPlatform += weightBall * (subtract ? -1 : 1);
        }
        else if (_gameObject.CompareTag("Stone"))
        {
            weightOnPlatform += weigthStone * (subtract ? -1 : 1);
        }
    }

    /// <summary>
    /// Only records the level to resume to; nothing moves until SetTargetPositionToDesPos is
    /// called.
    /// </summary>
    public void SetDestinatingPosition(int _position)
    {
        destinatingPosition = positions[_position];
    }
}
