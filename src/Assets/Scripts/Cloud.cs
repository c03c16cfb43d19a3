/*
 * When a body with a Rigidbody2D enters this trigger, spawns the particle prefab there and emits
 * five particles; gravityModifier is minus half the body's normalized y velocity, so falling
 * straight down gives 0.5.
 */
using UnityEngine;

public class Cloud : MonoBehaviour 
{
	[SerializeField] private GameObject particlePrefab;

	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.GetComponent<Rigidbody2D>() != null){
			GameObject particleObj = Instantiate (particlePrefab, col.transform.position, Quaternion.identity) as GameObject;
			particleObj.GetComponent<ParticleSystem> ().gravityModifier = -col.GetComponent<Rigidbody2D>().velocity.normalized.y * 0.5f;
			particleObj.GetComponent<ParticleSystem> ().Emit (5);
		}
	}
}
