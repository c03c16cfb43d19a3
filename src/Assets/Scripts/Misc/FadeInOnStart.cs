using UnityEngine;

/*
 * Fades in a sollid color, when NEXUS becoming initialized.
 */
public class FadeInOnStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Starts the fade once, on the first frame this object is enabled.
		Fade.FadeIn(0.5f);
	}
}
