using UnityEngine;

/*
 * Fills the level area with the current game object.
 */
public class FillLevel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Centers a unit-sized mesh on the level, e.g. width 40 gives x 20 and scale 40.
		transform.position = new Vector3(LevelController.instance.LevelWidth * 0.5f, LevelController.instance.LevelHeight * 0.5f, 0);
		transform.localScale = new Vector3(LevelController.instance.LevelWidth, LevelController.instance.LevelHeight, 1);
	}
}
