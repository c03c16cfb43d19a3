/*
 * Once TriggerBehaviour sets triggered, fades this sprite and every child sprite linearly from
 * opaque to clear over fadeTime seconds, then destroys the object.
 */
using UnityEngine;

public class LB_FadeOut : LimbBehaviour
{
	[SerializeField] float fadeTime = 1.5f;
	float fadeTimer = 0;
	SpriteRenderer mySpriteRenderer;
	SpriteRenderer[] childSpriteRenderer;
	float currentAlpha = 1;
	// Use this for initialization
	void Start ()
	{
		mySpriteRenderer = GetComponent <SpriteRenderer> ();
		if (childSpriteRenderer == null)
			childSpriteRenderer = GetComponentsInChildren <SpriteRenderer> ();
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (triggered == true) {
			fadeTimer += Time.deltaTime;
			if (mySpriteRenderer != null) {
				// Alpha is applied before it is recomputed, so each frame shows the previous
				// value; with fadeTime 1.5, alpha is 0.5 at 0.75 s, and Lerp clamps so it reaches
				// 0 at 1.5 s.
				mySpriteRenderer.color = new Color (mySpriteRenderer.color.r, mySpriteRenderer.color.g, mySpriteRenderer.color.b, currentAlpha);
			}
			for (int i = 0; i < childSpriteRenderer.Length; i++) {
				childSpriteRenderer [i].color = new Color (childSpriteRenderer [i].color.r, childSpriteRenderer [i].color.g, childSpriteRenderer [i].color.b, currentAlpha);
			}
			currentAlpha = Mathf.Lerp (1f, 0f, fadeTimer / fadeTime);
			if (currentAlpha <= 0)
				Destroy (gameObject);
		}
	}
}
