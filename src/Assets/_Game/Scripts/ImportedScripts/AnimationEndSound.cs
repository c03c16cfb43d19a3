/*
 * Plays audioClip at volume 1 through Audio.PlaySound whenever PlayAnimationEnd is invoked.
 */
using UnityEngine;

public class AnimationEndSound : MonoBehaviour
{
    [SerializeField]
    private AudioClip audioClip;

    public void PlayAnimationEnd()
    {
        Audio.PlaySound(audioClip, 1, true);
    }
}
