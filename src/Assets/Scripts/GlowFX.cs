/*
 * Pulses one sprite's alpha as baseBrightness plus a sine of scaled time, clamped to 0–1, and can
 * multiply it by the parent sprite's alpha. It can publish its alpha to PersistentData each frame,
 * and a later instance can resume from that stored value so the pulse carries across a level
 * transition. Start needs this object to have a parent.
 */
using UnityEngine;

public class GlowFX : MonoBehaviour
{

	[Range(0f, 1f)][SerializeField] private float baseBrightness = 1f;
	[Range(0f, 10f)][SerializeField] private float pulseAmplitude = 1f;
	[Range(0f, 10f)][SerializeField] private float pulsedSpeed = 1f;
	[SerializeField] private bool fadeWithParent = false;
	[SerializeField] private bool storeAlphaForTransition = false;
	[SerializeField] private bool getStoredAlphaForTransition = false;

	private float currentAlpha = 1f;
	private Color currentColor;
	private SpriteRenderer spriteRenderer;
	private float timer = 0f;
	private SpriteRenderer parentRenderer;

	void Awake ()
	{
		if (getStoredAlphaForTransition && PersistentData.levelTransitionBackgroundAlpha >= 0f) {
			// Inverts the sine so the pulse resumes at the stored alpha: base 0.5, amplitude 0.5
			// and stored 0.75 give asin(0.5) = π/6, and 0.5 + 0.5·sin(π/6) = 0.75; negative stored
			// values skip this.
			timer = Mathf.Asin (Mathf.Clamp ((PersistentData.levelTransitionBackgroundAlpha - baseBrightness) / pulseAmplitude, -1f, 1f));
		}
	}

	void Start ()
	{
		spriteRenderer = GetComponent <SpriteRenderer> ();
		parentRenderer = transform.parent.GetComponent <SpriteRenderer> ();
	}
	
	void Update ()
	{
		timer += SoccerUtilities.DT () * pulsedSpeed;
		currentColor = spriteRenderer.color;
		currentAlpha = Mathf.Clamp (baseBrightness + Mathf.Sin (timer) * pulseAmplitude, 0f, 1f);
		currentColor.a = currentAlpha;
		if (storeAlphaForTransition) {
			PersistentData.levelTransitionBackgroundAlpha = currentAlpha;
		}

		if (fadeWithParent && parentRenderer != null) {
			currentColor.a = currentAlpha * parentRenderer.color.a;
		}
		spriteRenderer.color = currentColor;
	}
}
