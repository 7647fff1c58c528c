using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The persistent audio sources: the menus mute and set the volume of each group, and SoundOn
/// plays one effect.
/// </summary>
public class SoundsManager : MonoBehaviour
{
    public static SoundsManager instance;

    public List<AudioSource> musicClips;
    public List<AudioSource> soundsClips;

    // Each value indexes its effect source in soundsClips.
    public enum SoundIngame
    {
        Click
    }

    private void Awake()
    {
        instance = this;
    }

    public void SoundOn(SoundIngame sound)
    {
        soundsClips[(int)sound].PlayOneShot(soundsClips[(int)sound].clip);
    }
}
