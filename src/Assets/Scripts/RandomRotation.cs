/*
 * Sets the rotation once in Awake from a quaternion whose x and y components, and z when
 * randomRotationZ is set, are random integers from 0 to 379.
 */
using UnityEngine;

public class RandomRotation : MonoBehaviour
{
	[SerializeField] private bool randomRotationZ = false;

	private Quaternion randomRotation;

	void Awake ()
	{
		if (randomRotationZ) {
			randomRotation = new Quaternion (Random.Range (0, 380), Random.Range (0, 380), Random.Range (0, 380), 0);
		} else {
			randomRotation = new Quaternion (Random.Range (0, 380), Random.Range (0, 380), 0, 0);
		}
		transform.rotation = randomRotation;
	}
}
