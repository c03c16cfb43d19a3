/*
 * Persistent singleton that fades a child Overlay sprite through a TweenAlphaSprite: FadeOut plays
 * the tween forward and blocks buttons, and FadeIn plays it in reverse and, on finishing, hides
 * the overlay and unblocks buttons. The static calls do nothing without an instance and need Start
 * to have run, since the overlay and tween are looked up there.
 */
using UnityEngine;

public class Fade : MonoBehaviour
{
	public TweenAlphaSprite overlayTween { get; private set; }
	public static Fade instance { get; private set; }

	private GameObject overlay;

	void Awake ()
	{
		// The first Fade survives scene loads; a later copy, such as one from reloading its scene,
		// destroys itself so the static calls keep using the first.
		if (instance == null) {
			instance = this;

			// Make it persist across scene loads
			DontDestroyOnLoad (this.gameObject);
		} else {
			Destroy (this.gameObject);
		}
	}

	void Start ()
	{
		overlay = this.transform.FindChild ("Overlay").gameObject;
		overlayTween = overlay.GetComponent<TweenAlphaSprite> ();
		overlay.SetActive (false);
	}

	void Destroy ()
	{
		instance = null;
	}

	public static void SetValue (float value)
	{
		if (instance == null) {
			return;
		}

		instance.overlayTween.value = value;
	}

	public static void FadeOut (float duration = 0.45f)
	{
		if (instance == null) {
			return;
		}

		instance.overlayTween.duration = duration;
		instance.overlay.SetActive (true);
		instance.overlayTween.AddOnFinished (instance.OnFadeOutTweenFinished);
		instance.overlayTween.PlayForward ();
		// Buttons stay blocked until a FadeIn finishes, since FadeOut's own callback leaves this
		// flag alone.
		ButtonBase.buttonsAllowed = false;
	}

	public static void FadeIn (float speed = 0.5f)
	{
		if (instance == null) {
			return;
		}

		instance.overlayTween.duration = speed;
		instance.overlay.SetActive (true);
		instance.overlayTween.AddOnFinished (instance.OnFadeInTweenFinished);
		instance.overlayTween.PlayReverse ();
	}

	public void OnFadeOutTweenFinished ()
	{
		overlayTween.RemoveOnFinished (new EventDelegate (instance.OnFadeOutTweenFinished));
	}

	public void OnFadeInTweenFinished ()
	{
		overlayTween.RemoveOnFinished (new EventDelegate (instance.OnFadeInTweenFinished));
		overlay.SetActive (false);
		ButtonBase.buttonsAllowed = true;
	}
}
