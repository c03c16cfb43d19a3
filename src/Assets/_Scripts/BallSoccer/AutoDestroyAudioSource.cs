/*
 * Destroys its own GameObject once the AudioSource's clip has had time to play, reporting the
 * finished clip to Audio first.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AutoDestroyAudioSource : MonoBehaviour
{
    private void Start()
    {
        // The delay is the clip length in seconds, so the clip must be assigned before Start runs.
        Invoke("DelayedDestroy", GetComponent<AudioSource>().clip.length);
    }

    public void DelayedDestroy()
    {
        UnregisterAudioClip();
        Destroy(gameObject);
    }

    private void UnregisterAudioClip()
    {
        Audio.OnAudioClipFinished(GetComponent<AudioSource>().clip);
    }
}
