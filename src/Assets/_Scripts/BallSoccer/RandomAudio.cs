/*
 * Plays random clips forever: it waits startDelay, plays one, then waits a random pause plus that
 * clip's length before the next.
 */
using System.Collections;
using UnityEngine;

public class RandomAudio : MonoBehaviour
{
    [SerializeField]
    private AudioClip[] audioClips;

    [SerializeField]
    private float startDelay;

    [SerializeField]
    private float minPause, maxPause;

    [Range(0f, 1f)]
    [SerializeField]
    private float volume = 1f;

    private float currentWaitTime;

    private void Start()
    {
        currentWaitTime = startDelay;
        StartCoroutine(PlayRandomClip());
    }

    private IEnumerator PlayRandomClip()
    {
        yield return new WaitForSeconds(currentWaitTime);
        AudioClip currentClip = null;

        // Float Random.Range includes both bounds; a pause of 3 plus a 4-second clip means the
        // next clip starts 7 seconds later.
        currentWaitTime = Random.Range(minPause, maxPause);

        if (audioClips.Length > 0)
        {
            currentClip = SoccerUtilities.GetRandomClipFromArray(audioClips);
            currentWaitTime += currentClip.length;
        }

        // With an empty array, null is passed on and the loop continues.
        Audio.PlaySound(currentClip, volume);

        // Each cycle starts a fresh coroutine rather than looping inside this one.
        StartCoroutine(PlayRandomClip());
    }
}
