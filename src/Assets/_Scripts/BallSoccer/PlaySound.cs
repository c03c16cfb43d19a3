/*
 * Plays the serialized clip through Audio.PlaySound, either on Start when playOnStart is set or
 * whenever Play is called.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour
{
    [SerializeField]
    private AudioClip clip;
    [SerializeField]
    private int category;
    [SerializeField]
    private float volume;
    [SerializeField]
    private bool loop, playOnStart, allowMultiple;

    void Start()
    {
        if (playOnStart)
        {
            Play();
        }
    }

    public void Play(AudioClip audioClip = null)
    {
        // With no serialized clip the argument plays at full volume with the third flag true; when
        // a clip is set, the argument is ignored.
        if (clip == null)
        {
            Audio.PlaySound(audioClip, 1f, true);
        }
        else
        {
            Audio.PlaySound(clip, volume, allowMultiple, category, loop);
        }
    }
}
