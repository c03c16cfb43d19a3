/*
 * Gives the object a random z rotation of 0–359 degrees and destroys it one second later.
 */
using UnityEngine;
using System.Collections;

public class StarFX : MonoBehaviour
{
	
	
	void Start ()
	{
		transform.Rotate (new Vector3(0, 0, Random.Range (0, 360)));
		StartCoroutine (DelayedDestroy ());
	}
	
	IEnumerator DelayedDestroy (){
		
		yield return new WaitForSeconds (1f);
		
		Destroy (gameObject);
	}
}
