/*
 * Detaches a limb: Remove frees either this object or a preset replacement placed at this pose,
 * gives it a dynamic Rigidbody2D, blasts it away from the hit, spins it, then triggers this
 * object's LimbBehaviour. The triggered flag, also set on the freed object's Limb, makes later
 * Remove calls do nothing.
 */
using UnityEngine;

public class Limb : MonoBehaviour 
{
	[HideInInspector] public Enemy attachedEnemy;
	[SerializeField] private LimbBehaviour myBehaviour;
	private float impactThreshold = 0;
	private GameObject limbInstance;
	[SerializeField] private Limb limbToRemove;
	private Limb limb;
	private LimbBehaviour limbBehaviour;
	[SerializeField] private GameObject replacement;
	private bool triggered = false;

	void Start()
	{
		limbBehaviour = GetComponent <LimbBehaviour>();
	}
	
	// is called by an enemys OnTriggerEnter. 
	public void Remove (Vector2 burstVelocity, Vector2 burstPosition)
	{
		if (triggered) {
			return;
		}

		triggered = true;
		if (replacement == null) {
			limbInstance = gameObject;//becomes limb to remove;
			limbInstance.transform.parent = null;
			limbInstance.SetActive (true);
		} else {
			limbInstance = replacement;
			limbInstance.transform.parent = null;
			limbInstance.transform.position = transform.position;
			limbInstance.transform.rotation = transform.rotation;
			limbInstance.SetActive (true);
		}
		limb = limbInstance.GetComponent <Limb>();
		if (limb != null) {
			limb.triggered = true;
		}

		// Probably redundant
		if (limbInstance.GetComponent <Rigidbody2D>() == null) {
			limbInstance.AddComponent <Rigidbody2D> ();
		}

		limbInstance.GetComponent <Rigidbody2D>().mass = 10;
		limbInstance.GetComponent <Rigidbody2D>().isKinematic = false;
		// Force scales with hit speed, e.g. burstVelocity (3,4) gives 5·200 = 1000, applied from
		// half a unit below the burst point.
		SoccerUtilities.AddExplosionForce (limbInstance, burstVelocity.magnitude * 200, new Vector3(burstPosition.x, burstPosition.y - 0.5f), 5f);
		limbInstance.GetComponent <Rigidbody2D> ().interpolation = RigidbodyInterpolation2D.Interpolate;
		// Random spin between −45 and 45 degrees per second.
		limbInstance.GetComponent <Rigidbody2D> ().angularVelocity = Random.Range (-45f, 45f);

		// The behaviour is taken from this object in Start, not from the replacement, so Start
		// must run before Remove.
		if (limbBehaviour != null) {
			limbBehaviour.TriggerBehaviour ();
		}
	}
}
