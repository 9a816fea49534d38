/*
 * Serializable sound slot that plays its clip, skipping an unassigned one.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayableClip
{
    public AudioClip clip;

    public void Play()
    {
        if (clip != null) AudioManager.Instance.PlaySound(clip);
    }
}
