using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Parent of the two platforms of a balance ("LeftBalancePlatform", "RightBalancePlatform").
/// The heavier platform goes down and the lighter one goes up; with equal weight both stay in the middle.
/// While something blocks the way (registered by the BalancingColliders) the platforms don't start a new move;
/// they go on to their destination when the way is free again.
/// </summary>
public class BalancePlatforms : MonoBehaviour
{
    private const int POSITION_BOTTOM = 0;
    private const int POSITION_MIDDLE = 1;
    private const int POSITION_TOP = 2;

    public LayerMask tileLayer;

    [SerializeField]
    private float moveSpeed = 1.5f;

    private BalancingScript leftPlatform;
    private BalancingScript rightPlatform;

    private List<Collider2D> blockingObjects = new List<Collider2D>();

    private void Start()
    {
        leftPlatform = transform.FindChild("LeftBalancePlatform").GetComponent<BalancingScript>();
        rightPlatform = transform.FindChild("RightBalancePlatform").GetComponent<BalancingScript>();

        leftPlatform.SetMoveSpeed(moveSpeed);
        rightPlatform.SetMoveSpeed(moveSpeed);
    }

    private void Update()
    {
        if (blockingObjects.Count > 0)
        {
            return;
        }

        int leftWeight = leftPlatform.GetWeight();
        int rightWeight = rightPlatform.GetWeight();

        int leftPosition = POSITION_MIDDLE;
        int rightPosition = POSITION_MIDDLE;

        if (leftWeight > rightWeight)
        {
            leftPosition = POSITION_BOTTOM;
            rightPosition = POSITION_TOP;
        }
        else if (leftWeight < rightWeight)
        {
            leftPosition = POSITION_TOP;
            rightPosition = POSITION_BOTTOM;
        }

        leftPlatform.SetDestinatingPosition(leftPosition);
        rightPlatform.SetDestinatingPosition(rightPosition);

        leftPlatform.SetPlatformPosition(leftPosition);
        rightPlatform.SetPlatformPosition(rightPosition);
    }

    public void AddBlockingObject(Collider2D _collider)
    {
        if (!blockingObjects.Contains(_collider))
        {
            blockingObjects.Add(_collider);
        }
    }

    public bool ContainsblockingObject(Collider2D _collider)
    {
        return blockingObjects.Contains(_collider);
    }

    public void RemoveBlockingObject(Collider2D _collider)
    {
        blockingObjects.Remove(_collider);
    }

    public int GetCountOfBlockingObjects()
    {
        return blockingObjects.Count;
    }
}
