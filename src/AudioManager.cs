using UnityEngine;

/// <summary>
/// Music and sound effects on two sources; volumes and mutes live on the sources.
/// </summary>
public class AudioManager : MonoSingletone<AudioManager>
{
    [SerializeField] private AudioSource musicSource;
    [SerializeField] private AudioSource soundSource;

    public float MusicVolume { get { return musicSource.volume; } set { musicSource.volume = value; } }
    public float SoundVolume { get { return soundSource.volume; } set { soundSource.volume = value; } }
    public bool MusicMuted { get { return musicSource.mute; } set { musicSource.mute = value; } }
    public bool SoundMuted { get { return soundSource.mute; } set { soundSource.mute = value; } }

    /// <summary>
    /// A new clip stops the old one; the same clip keeps playing.
    /// </summary>
    public void SetMusic(AudioClip clip)
    {
        if (musicSource.clip == clip) return;
        musicSource.Stop();
        musicSource.clip = clip;
    }

    public void PlayMusic(bool loop)
    {
        musicSource.loop = loop;
        if (!musicSource.isPlaying) musicSource.Play();
    }

    public void PlaySound(AudioClip clip)
    {
        if (!SoundMuted) soundSource.PlayOneShot(clip);
    }
}
