/*
 * Relays this child collider's 2D collision and trigger enter and exit callbacks to the
 * InfluenceablePlatform on its parent, which handles hits on the child.
 */
using UnityEngine;

namespace TORDALOR
{
    public class InflPlatform_Collider : MonoBehaviour
    {
        InfluenceablePlatform platformScript;

        void Start()
        {
            // Requires a parent holding an InfluenceablePlatform; the reference is fetched once
            // here.
            platformScript = transform.parent.GetComponent<InfluenceablePlatform>();
        }
        void OnCollisionEnter2D(Collision2D collider)
        {
            platformScript.CollisionEnter2D(collider);
        }
        void OnTriggerEnter2D(Collider2D collider)
        {
            platformScript.TriggerEnter2D(collider);
        }
        void OnTriggerExit2D(Collider2D collider)
        {
            platformScript.TriggerExit2D(collider);
        }
        void OnCollisionExit2D(Collision2D collider)
        {
            platformScript.CollisionExit2D(collider);
        }
    }
}
