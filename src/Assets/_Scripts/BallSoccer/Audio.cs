using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the sounds of the game. Each sound gets its own AudioSource, which removes itself
/// (AutoDestroyAudioSource) when the clip is over.
/// Sounds play on channels: channel 0 holds the sound effects, channel 1 the music (see AudioChannels).
/// A channel is muted as the sound and music settings of the GameController say, until Mute changes it.
/// </summary>
public static class Audio
{
    private class PlayingSound
    {
        public AudioSource source;
        public int channel;
    }

    private static List<PlayingSound> playingSounds = new List<PlayingSound>();

    /// <summary>
    /// Channels muted or unmuted by Mute. The other channels follow the settings.
    /// </summary>
    private static Dictionary<int, bool> mutedChannels = new Dictionary<int, bool>();

    private static bool allMuted;

    /// <summary>
    /// Plays a clip. Nothing happens if the clip is null, or if allowMultiple is false and the clip is already playing.
    /// </summary>
    public static void PlaySound(AudioClip clip, float volume = 1f, bool allowMultiple = false, int channel = 0, bool loop = false)
    {
        if (clip == null)
        {
            return;
        }

        if (!allowMultiple && IsPlaying(clip))
        {
            return;
        }

        GameObject soundObject = new GameObject("Sound_" + clip.name);
        AudioSource source = soundObject.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.loop = loop;
        source.mute = IsMuted(channel);
        source.Play();

        if (!loop)
        {
            soundObject.AddComponent<AutoDestroyAudioSource>();
        }

        PlayingSound playingSound = new PlayingSound();
        playingSound.source = source;
        playingSound.channel = channel;
        playingSounds.Add(playingSound);
    }

    public static void Mute(bool state, int channel = 0)
    {
        mutedChannels[channel] = state;
        UpdatePlayingSounds();
    }

    /// <summary>
    /// Mutes or unmutes all channels at once, e.g. while an ad is shown.
    /// </summary>
    public static void MuteAll(bool state)
    {
        allMuted = state;
        GameController.instance.allMuted = state;
        UpdatePlayingSounds();
    }

    /// <summary>
    /// Ends MuteAll and sets every channel back to the sound and music settings.
    /// </summary>
    public static void CheckAndUnmuteAudio()
    {
        mutedChannels.Clear();
        MuteAll(false);
    }

    public static bool IsMuted(int channel = 0)
    {
        if (allMuted)
        {
            return true;
        }

        bool muted;
        if (mutedChannels.TryGetValue(channel, out muted))
        {
            return muted;
        }

        if (channel == (int)AudioChannels.CHANNEL_MUSIC)
        {
            return !GameController.instance.musicEnabled;
        }

        return !GameController.instance.soundEnabled;
    }

    /// <summary>
    /// Forgets all playing sounds, e.g. after a scene change destroyed their objects.
    /// </summary>
    public static void ClearAll()
    {
        playingSounds.Clear();
    }

    /// <summary>
    /// Called by AutoDestroyAudioSource when a clip is over.
    /// </summary>
    public static void OnAudioClipFinished(AudioClip clip)
    {
        playingSounds.RemoveAll(playingSound => playingSound.source == null);

        for (int i = 0; i < playingSounds.Count; i++)
        {
            if (playingSounds[i].source.clip == clip)
            {
                playingSounds.RemoveAt(i);
                return;
            }
        }
    }

    private static bool IsPlaying(AudioClip clip)
    {
        for (int i = 0; i < playingSounds.Count; i++)
        {
            if (playingSounds[i].source != null && playingSounds[i].source.clip == clip)
            {
                return true;
            }
        }

        return false;
    }

    private static void UpdatePlayingSounds()
    {
        for (int i = 0; i < playingSounds.Count; i++)
        {
            if (playingSounds[i].source != null)
            {
                playingSounds[i].source.mute = IsMuted(playingSounds[i].channel);
            }
        }
    }
}
