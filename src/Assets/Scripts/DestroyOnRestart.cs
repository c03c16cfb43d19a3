/*
 * Destroys its object in Awake when GameController.instance.restartedLevel is true; that instance
 * must already exist.
 */
using UnityEngine;

public class DestroyOnRestart : MonoBehaviour
{
	
	void Awake ()
	{
		if (GameController.instance.restartedLevel) {
			Destroy (this.gameObject);
		}
	}
}
