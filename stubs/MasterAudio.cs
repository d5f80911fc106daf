// Stand-in for Master Audio: there is no audio device, so a sound played is written to standard
// output with its volume times the mixer volume; the volumes are kept in PlayerPrefs.
using System;
using UnityEngine;

public class MasterAudio
{
    public static void PlaySound(string sound, float volume)
    {
        Console.WriteLine("sound " + sound + " " + volume * PersistentAudioSettings.MixerVolume);
    }
}

public class PersistentAudioSettings
{
    public static float MixerVolume
    {
        get => PlayerPrefs.GetFloat("MixerVolume", 1);
        set => PlayerPrefs.SetFloat("MixerVolume", value);
    }

    public static float MusicVolume
    {
        get => PlayerPrefs.GetFloat("MusicVolume", 1);
        set => PlayerPrefs.SetFloat("MusicVolume", value);
    }
}
