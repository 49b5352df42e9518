/*
 * Plays, stops or one-shots the AudioSource paired with an AudioID. GetSource scans the serialized
 * pairs and returns the first match, or null.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sounds, each on its own AudioSource, by AudioID.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    [System.Serializable]
    public class Sound
    {
        public AudioID audioID;
        public AudioSource source;
    }

    [SerializeField] Sound[] sounds;

    /// <summary>
    /// Pitch and volume change on every call, but only an idle source is started, so repeated calls
    /// retune a running sound without restarting it.
    /// </summary>
    public void Play(AudioID audioID, float pitch = 1f, float volume = 1f)
    {
        AudioSource source = GetSource(audioID);
        source.pitch = pitch;
        source.volume = volume;

        if (!source.isPlaying)
        {
            source.Play();
        }
    }

    public void Stop(AudioID audioID) => GetSource(audioID).Stop();

    public void PlayOneShot(AudioID audioID)
    {
        AudioSource source = GetSource(audioID);
        source.PlayOneShot(source.clip);
    }

    AudioSource GetSource(AudioID audioID)
    {
        foreach (Sound sound in sounds)
        {
            if (sound.audioID == audioID)
            {
                return sound.source;
            }
        }
        return null;
    }
}
