/*
 * Hides the object's Renderer in Start if one exists; the object stays active.
 */
using UnityEngine;

public class DisableRendererOnStart : MonoBehaviour {
	void Start () {
	    if(GetComponent<Renderer>() != null)
	    GetComponent<Renderer>().enabled = false;
	}
}
