using UnityEngine;

/// <summary>
/// Holds only serialized data, with two variation slots by default.
/// </summary>
[ExecuteInEditMode]
public class Tile : MonoBehaviour {
	[SerializeField] Sprite[] variations = new Sprite[2];
    [SerializeField] int useVariation;
}
