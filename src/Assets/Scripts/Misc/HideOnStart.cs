using UnityEngine;

/*
 * Simple Script to hide an Object when the game starts... 
 */
public class HideOnStart : MonoBehaviour {

	void Start () {
		// Objects without a renderer are skipped. The renderer is only disabled, not removed.
		if(GetComponent<Renderer>() != null){
			GetComponent<Renderer>().enabled = false;
		}

	}
}
