/*
 * Forwards both collision enter and collision exit to the platform, so HandleCollision runs when
 * contact starts and again when it ends.
 */
using UnityEngine;

public class DestroyablePlatformColliderHolder : MonoBehaviour {
    [SerializeField]
    private DestroyablePlatform myPlatform;

    void OnCollisionEnter2D(Collision2D collider) {
        myPlatform.HandleCollision(collider);
    }

    void OnCollisionExit2D(Collision2D collider) {
        myPlatform.HandleCollision(collider);
    }
}
