/*
 * Fades every SpriteRenderer under this object, inactive ones included, from "from" to "to" as the
 * tweener factor advances; reading value returns the first renderer's alpha, or 0 when there is
 * none.
 */
using UnityEngine;

/// <summary>
/// Tweens the alpha of the SpriteRenderers of this object and its children.
/// </summary>
public class TweenAlphaSprite : UITweener
{
	[Range (0f, 1f)] public float from = 0f;
	[Range (0f, 1f)] public float to = 1f;

	private SpriteRenderer[] spriteRenderers;

	public float value {
		get {
			CacheRenderers ();
			return spriteRenderers.Length > 0 ? spriteRenderers [0].color.a : 0f;
		}
		set {
			CacheRenderers ();
			for (int i = 0; i < spriteRenderers.Length; i++) {
				Color c = spriteRenderers [i].color;
				c.a = value;
				spriteRenderers [i].color = c;
			}
		}
	}

	private void CacheRenderers ()
	{
		if (spriteRenderers == null) {
			// Filled once on first use, so renderers added later are not faded.
			spriteRenderers = GetComponentsInChildren<SpriteRenderer> (true);
		}
	}

	protected override void OnUpdate (float factor, bool isFinished)
	{
		value = Mathf.Lerp (from, to, factor);
	}
}
