/*
 * Destroys its GameObject once the ParticleSystem start lifetime has passed after Awake.
 */
using UnityEngine;

public class AutoDestroyParticleSystem : MonoBehaviour
{
	private void Awake ()
    {
        Destroy(gameObject, GetComponent<ParticleSystem>().startLifetime);
	}
}
