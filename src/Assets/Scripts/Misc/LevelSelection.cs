using UnityEngine;

/*
 * Not used in the game.
 */
public class LevelSelection : MonoBehaviour {
	/// <summary>
	/// Serialized as a private field so it appears in the inspector but not to other scripts.
	/// </summary>
	[SerializeField]
	private GameObject levelButtonPrefab;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
