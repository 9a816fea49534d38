// Plain stand-in for the Unity engine's API: sound is not played, only recorded.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        /// <summary>
        /// Here length is whatever Create was given, one by default; in Unity it is derived from
        /// the clip's samples and frequency.
        /// </summary>
        public float length { get; private set; }
        // Placeholder sound: a named clip.
        public static AudioClip Create(string name, float length = 1f) => new AudioClip { name = name, length = length };
    }

    public sealed class AudioSource : Behaviour
    {
        // Host/tests: every clip started, in order.
        [NonSerialized] public readonly List<AudioClip> Played = new List<AudioClip>();
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool mute { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        public float time { get; set; }
        public void Play() { if (clip != null) Played.Add(clip); isPlaying = clip != null; time = 0; }
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) { if (clip != null) Played.Add(clip); }

        private void Update()
        {
            if (!isPlaying) return;
            time += Time.unscaledDeltaTime;
            if (time < clip.length) return;
            if (loop) time = clip.length > 0 ? time % clip.length : 0;
            else isPlaying = false;
        }
    }
}
