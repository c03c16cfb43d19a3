/*
 * Plays a random cheer when any enemy dies and a random boo when the player dies, subscribing to
 * both static events in Start. Both sounds share one two-second cooldown, so a death of either
 * kind within that window plays nothing.
 */
using UnityEngine;

public class AudioEventManager : MonoBehaviour
{
    private const float GENERIC_AUDIO_COOLDOWN_TIME = 2f;

    [SerializeField]
    private AudioClip[] cheers;
    [SerializeField]
    private AudioClip[] boos;

    [Range(0f, 1f)]
    [SerializeField]
    private float volume = 1f;

    private float genericAudioCooldown = 0f;
    private bool genericDeathAllowed = true;

    private void Start()
    {
        RegisterDelegates();
    }

    private void Update()
    {
        // Counts down with SoccerUtilities.DT; at or below zero it clamps to 0 and re-enables
        // death sounds.
        if (genericAudioCooldown > 0)
        {
            genericAudioCooldown -= SoccerUtilities.DT();
        }
        else
        {
            genericAudioCooldown = 0;
            genericDeathAllowed = true;
        }
    }

    private void StartGenericCoolDown()
    {
        // Called only after a sound actually plays, so deaths ignored during the cooldown do not
        // extend it.
        genericAudioCooldown = GENERIC_AUDIO_COOLDOWN_TIME;
        genericDeathAllowed = false;
    }

    #region Delegates Methods
    private void RegisterDelegates()
    {
        Enemy.OnStaticDeath += PlayCheerSoundOnEnemyDeath;
        PlayerController.OnDeath += PlayBooSoundOnPlayerDeath;
    }

    private void PlayCheerSoundOnEnemyDeath(GameObject gameObject)
    {
        if (genericDeathAllowed)
        {
            Audio.PlaySound(SoccerUtilities.GetRandomClipFromArray(cheers), volume);
            StartGenericCoolDown();
        }
    }

    private void PlayBooSoundOnPlayerDeath(GameObject gameObject)
    {
        if (genericDeathAllowed)
        {
            Audio.PlaySound(SoccerUtilities.GetRandomClipFromArray(boos), volume);
            StartGenericCoolDown();
        }
    }
    #endregion
}
