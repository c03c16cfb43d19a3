/*
 * Keeps this piece locked to a target transform's position and rotation each frame until it is
 * triggered; after that it counts time with SoccerUtilities.iDT, spawns one particle system just
 * before destroyTime, and then destroys itself.
 */
using UnityEngine;

public class EnemyAttachment : MonoBehaviour {
    [SerializeField]
    protected Transform target;

    [SerializeField]
    protected GameObject destroyedParticleSystem;

    [SerializeField]
    protected float destroyTime = 4.0f;

    protected float timer               = 0.0f;
    protected bool triggered            = false;
    protected bool particlesCreated     = false;

    protected GameObject createdPartSystem;


    public int GetRemoveAtHints() {
        return 1;
    }

    public virtual void Remove(Vector2 burstVelocity) {

	}

    void Update () {
	    if (this.triggered) {
            this.timer += SoccerUtilities.iDT;
 
            // The particles start 0.1 seconds early. With destroyTime 4, they appear once timer
            // passes 3.9, and later frames only move the existing system.
            if (this.timer > this.destroyTime - 0.1f) {
                this.CreateParticleSystem();
            }

            if (this.timer > this.destroyTime) {
                // Destroy is only reached once timer exceeds destroyTime, so the particle system
                // has been created by this point.
                Destroy(gameObject);
            }
        } else {
    	 	// Copies are only assigned when the values differ.
    	 	if (this.transform.position != this.target.position) {
                this.transform.position = this.target.position;
            }
            if (this.transform.rotation != this.target.rotation) {
                this.transform.rotation = this.target.rotation;
            }
        }
	}
    private void CreateParticleSystem()
    {
        if (!this.particlesCreated)
        {
            this.particlesCreated = true;

            this.createdPartSystem = Instantiate(this.destroyedParticleSystem, this.transform.position, Quaternion.identity) as GameObject;
        }
        // This runs on every call after the first, so the particle system keeps following this
        // object's position until it is destroyed.
        if (this.createdPartSystem != null) {
            this.createdPartSystem.transform.position = this.transform.position;
        }
    }
}
