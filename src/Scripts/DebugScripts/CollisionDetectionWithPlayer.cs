/*
 * Tracks whether an object tagged Player is inside this trigger.
 */
using UnityEngine;

public class CollisionDetectionWithPlayer : MonoBehaviour
{
    public bool isCollided;

    [HideInInspector]
    public GameObject col = null;

    private void OnTriggerEnter2D(Collider2D _col)
    {
        if (_col.gameObject.CompareTag("Player"))
        {
            isCollided = true;
            // col keeps the last entering player and is not cleared on exit.
            col = _col.gameObject;
        }
    }

    private void OnTriggerExit2D(Collider2D _col)
    {
        if (_col.gameObject.CompareTag("Player"))
        {
            isCollided = false;
        }
    }
}
