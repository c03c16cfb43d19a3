using UnityEngine;

/*
 * Emits particles when the current game object encounteres an collider with a certain force.
 */
public class EmitParticleOnCollision2D : MonoBehaviour {

	void OnCollisionEnter2D(Collision2D col) {
		if(GetComponent<ParticleSystem>() == null){
			return;
		}

		// Only impacts faster than one unit per second emit a burst of particles.
		if(col.relativeVelocity.magnitude > 1.0f){
			Debug.Log("COLLISION");
			GetComponent<ParticleSystem>().Emit(20);
		}
	}
}
