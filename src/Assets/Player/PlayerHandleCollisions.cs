/*
 * Forwards collisions on the player's physics root to the child PlayerController: hitting a Stone
 * kills the player, using the stone's velocity and position as the burst, and touching any of the
 * three platform tags marks the player as standing on a platform.
 */
using UnityEngine;

public class PlayerHandleCollisions : MonoBehaviour {

    private PlayerController myPC;

	// Use this for initialization
	void Start ()
    {
        myPC = GetComponentInChildren<PlayerController>();
	}
	
	void OnCollisionEnter2D(Collision2D col)
    {
        if (myPC != null)
        {
            if (col.gameObject.CompareTag("Stone"))
            {
                myPC.Die(col.gameObject.GetComponent<Rigidbody2D>().velocity, col.gameObject.transform.position);
            }
            if (col.transform.CompareTag("DestroyablePlatform") ||
                col.transform.CompareTag("MovingPlatform") ||
                col.transform.CompareTag("Platform"))
            {
                myPC.SetPlayerIsOnPlatform();
            }
        }
    }
}
