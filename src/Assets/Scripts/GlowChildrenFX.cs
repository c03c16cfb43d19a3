/*
 * Pulses the alpha of all child sprites together from one sine wave, and disables GlowFX
 * components beneath it in Start so they do not also set alpha.
 */
using UnityEngine;

public class GlowChildrenFX : MonoBehaviour
{
	[Range(0f, 1f)][SerializeField] private float baseBrightness = 1f;
	[Range(0f, 10f)][SerializeField] private float pulseAmplitude = 1f;
	[Range(0f, 10f)][SerializeField] private float pulsedSpeed = 1f;
	
	private float currentAlpha = 1f;
	private Color currentColor;
	private SpriteRenderer[] spriteRenderers;
	
	private float timer = 0f;

	void Start ()
	{
		spriteRenderers = GetComponentsInChildren <SpriteRenderer> ();

		GlowFX[] childFX = GetComponentsInChildren <GlowFX> ();
		foreach (GlowFX glowFX in childFX) {
			glowFX.enabled = false;
		}

	}
	
	void Update ()
	{
		timer += SoccerUtilities.DT () * pulsedSpeed;
		// RGB comes from the first renderer found, so at least one SpriteRenderer is needed; a
		// renderer on this transform itself is skipped.
		currentColor = spriteRenderers [0].color;
		// For example, base 1 and amplitude 1: sin −0.5 gives 0.5, and any positive sin clamps to
		// 1.
		currentAlpha = Mathf.Clamp (baseBrightness + Mathf.Sin (timer) * pulseAmplitude, 0f, 1f);
		currentColor.a = currentAlpha;
		foreach (SpriteRenderer renderer in spriteRenderers) {
			if (renderer.transform != this.transform) {
				renderer.color = currentColor;
			}
		}
	}
}
