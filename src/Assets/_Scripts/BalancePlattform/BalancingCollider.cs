/*
 * Turns a trigger collider under a balance platform into blocking state for that platform and for
 * its sibling, which moves the opposite way. Entering objects that are not filtered out set "up"
 * or "down" blocked flags by comparing heights. If the platform is mid-move, the entry also cuts
 * the move short through SetBlockingPosition. Each blocker is recorded in the list held by the
 * grandparent BalancePlatforms. On exit the record and flags are cleared, and once that list is
 * empty both platforms resume toward their remembered destinatingPosition.
 */
using UnityEngine;

public class BalancingCollider : MonoBehaviour
{
    private BalancingScript myParent;
    private BalancePlatforms myParentsParent;

    private Transform colliderTransform;
    private Transform myParentTransform;

    /// <summary>
    /// Requires the hierarchy trigger → BalancingScript parent → BalancePlatforms grandparent; any
    /// other layout leaves these references null.
    /// </summary>
    private void Start()
    {
        myParent = transform.parent.GetComponent<BalancingScript>();
        myParentsParent = transform.parent.parent.GetComponent<BalancePlatforms>();
        myParentTransform = myParent.transform;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        colliderTransform = col.transform;

        // Because && binds tighter than ||, the height test applies only to Stone, so a Stone is
        // ignored only while it is above the platform; every other listed name or tag is always
        // ignored.
        if (col.name == "Player"
            || col.gameObject.CompareTag("Ball")
            || col.gameObject.CompareTag("Enemy")
            || col.name == "Coin"
            || col.gameObject.CompareTag("Spike")
            || col.gameObject.CompareTag("BalancePlatform")
            || col.gameObject.CompareTag("Stone") && myParentTransform.position.y < colliderTransform.position.y)
        {
            return;
        }

        // Lets through every collider not named inflPlatformCollider, and that one only while its
        // parent's InfluenceablePlatform is not rotating.
        if (col.gameObject.name == "inflPlatformCollider"
            && colliderTransform.parent.GetComponent<TORDALOR.InfluenceablePlatform>().isRotating == false
            || col.gameObject.name != "inflPlatformCollider")
        {
            Debug.Log("Collision with GameO.Name: " + col.gameObject.name);
            Debug.Log("Collision with GameO.Tag: " + col.gameObject.tag);

            // A blocker above stops this platform rising and the sibling sinking, since the pair
            // moves in opposite directions; a blocker at exactly the same height sets no flag.
            if (myParentTransform.position.y < colliderTransform.position.y && !col.gameObject.CompareTag("Stone"))
            {
                myParent.upIsBlocked = true;
                myParent.siblingPlatform.downIsBlocked = true;
            }
            else if (myParentTransform.position.y > colliderTransform.position.y)
            {
                myParent.downIsBlocked = true;
                myParent.siblingPlatform.upIsBlocked = true;
            }

            // Only a platform still travelling (target differs from current position) gets its
            // move shortened to stop at the blocker.
            if (myParent.GetTargetPosition() != myParentTransform.position)
            {
                myParent.SetBlockingPosition(col);
            }

            myParentsParent.AddBlockingObject(col);
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        colliderTransform = col.transform;

        // The exit filter checks the PlayerHolder tag where the enter filter checks the name
        // Player; Stone is not excluded here, so stones take this first branch.
        if (!col.gameObject.CompareTag("PlayerHolder")
            && !col.gameObject.CompareTag("Ball")
            && !col.gameObject.CompareTag("Enemy")
            && col.name != "Coin"
            && !col.gameObject.CompareTag("Spike")
            && !col.gameObject.CompareTag("BalancePlatform"))
        {
            if (myParentsParent.ContainsblockingObject(col))
            {
                myParentsParent.RemoveBlockingObject(col);

                if (myParentTransform.position.y < colliderTransform.position.y)
                {
                    myParent.upIsBlocked = false;
                    myParent.siblingPlatform.downIsBlocked = false;
                }
                else if (myParentTransform.position.y > colliderTransform.position.y)
                {
                    myParent.downIsBlocked = false;
                    myParent.siblingPlatform.upIsBlocked = false;
                }

                // Movement resumes only after every recorded blocker has left and this platform
                // has not yet reached the level it was heading to.
                if (myParentsParent.GetCountOfBlockingObjects() <= 0
                    && myParent.destinatingPosition != myParentTransform.position)
                {
                    Debug.Log("Collider Released this: " + col.name);
                    myParent.SetTargetPositionToDesPos();
                }
            }


        }
        else if (col.gameObject.CompareTag("Stone"))
        {
            Debug.Log("Unregistering");
            myParent.UnregisterGameObjectOnBalancePlatform(col.gameObject);
        }
    }
}
