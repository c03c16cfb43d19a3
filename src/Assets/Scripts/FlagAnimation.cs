/*
 * Animates a flag around its starting local pose each frame: a vertical sine bob, a z swing of up
 * to swingAmplitude degrees, and an x scale following the cosine of the same swing phase, so the
 * sprite narrows and mirrors when the cosine turns negative.
 */
using UnityEngine;

public class FlagAnimation : MonoBehaviour
{
	[Range(0f, 100f)][SerializeField] private float swingAmplitude = 0.0f;
	[Range(0f, 20f)][SerializeField] private float swingSpeed = 0.0f;
	
	[Range(0f, 0.1f)][SerializeField] private float amplitude = 0.0f;
	[Range(0f, 20f)][SerializeField] private float speed = 0.0f;
	[SerializeField] private bool randomize = true;
	
	private float startScale = 0f;
	private Vector2 startPosition;
	private float timer = 0f;

	void Start()
	{
		startScale = transform.localScale.x;
		startPosition = transform.localPosition;
		if (randomize) {
			// Random.value adds a 0–1 second phase offset so flags with the same settings do not
			// move in step.
			timer += Random.value;
		}
	}

	void Update()
	{
		timer += Time.deltaTime;
		transform.localPosition = startPosition + new Vector2 (0f, Mathf.Sin (timer * speed) * amplitude);
		transform.rotation = Quaternion.Euler (0f, 0f, swingAmplitude * Mathf.Sin (timer * swingSpeed));
		transform.localScale = new Vector3 (Mathf.Cos (timer * swingSpeed) * startScale,
		                                    startScale,
		                                    startScale);
	}
}
