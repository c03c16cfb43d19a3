using UnityEngine;

/*
 * Enables the renderer of the current game object when the GameObject is created.
 */
public class EnableRendererOnStart : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Objects without a renderer are left untouched instead of throwing.
		if(GetComponent<Renderer>() != null){
			GetComponent<Renderer>().enabled = true;
		}
	}
}
