/*
 * Cancels Time.timeScale for the sibling Animator and removes itself if none exists.
 */
using UnityEngine;

public class AnimationTimescale : MonoBehaviour
{
	private Animator animator;

	private void Start()
    {
		animator = this.GetComponent<Animator> ();

		if (animator == null)
        {
			Destroy (this);
		}
	}

	private void LateUpdate ()
    {
		// Skipped at timeScale 0, keeping the last speed. Example: timeScale 0.5 gives speed 2.
		if (Time.timeScale != 0)
        {
			animator.speed = 1.0f / Time.timeScale;
		}
	}
}
