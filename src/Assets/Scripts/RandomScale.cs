/*
 * Applies one random scale between minScale and maxScale to all three axes on Start.
 */
using UnityEngine;

public class RandomScale : MonoBehaviour
{
	[SerializeField] private float minScale;
	[SerializeField] private float maxScale;

	void Start ()
	{
		float scale = Random.Range (minScale, maxScale);
		transform.localScale = new Vector3 (scale, scale, scale);
	}
}
