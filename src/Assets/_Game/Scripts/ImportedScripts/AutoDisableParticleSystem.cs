/*
 * Deactivates its GameObject when the ParticleSystem start lifetime has elapsed since each enable,
 * so re-enabling restarts the countdown.
 */
using UnityEngine;

public class AutoDisableParticleSystem : MonoBehaviour
{
    bool active;
    private float disbaleTimer;

    private void OnEnable()
    {
        active = true;
        disbaleTimer = GetComponent<ParticleSystem>().startLifetime;
    }

	private void Update ()
    {
		if (active)
        {
			disbaleTimer -= Time.deltaTime;
			if (disbaleTimer <= 0)
            {
				active = false;
				gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Disabling early stops the countdown until the next OnEnable.
	/// </summary>
	private void OnDisable ()
    {
		active = false;
	}
}
