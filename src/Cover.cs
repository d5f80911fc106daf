/*
 * Runs the title screen. On Start it plays the Cover tween and turns the sound and music toggles
 * off when their stored volumes are zero. The toggle handlers write 1 or 0 back to
 * PersistentAudioSettings. The buttons open help, show or hide the settings panel, or start play.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cover : MonoBehaviour
{

    public Toggle music;
    public Toggle sound;
    bool isSettingOpen = false;
	// Use this for initialization
	void Start ()
    {

        UITween.ShowTween("Cover");
        if(PersistentAudioSettings.MixerVolume == 0)
        {
            sound.isOn = false;
        }
        if(PersistentAudioSettings.MusicVolume == 0)
        {
            music.isOn = false;
        }
        // The return value is unused; only the call to Main.Sington itself happens here.
        Main.Sington();
	}

    public void OnSound(bool ison)
    {
        if(ison == true)
        {
            PersistentAudioSettings.MixerVolume = 1;
        }
        else
        {
            PersistentAudioSettings.MixerVolume = 0;
        }
    }
    public void OnMusic(bool ison)
    {
        if (ison == true)
        {
            PersistentAudioSettings.MusicVolume = 1;
        }
        else
        {
            PersistentAudioSettings.MusicVolume = 0;
        }
    }
    public void OnSetting()
    {
        // The same button opens and closes the settings panel; OnCloseSetting hides it and clears
        // the flag, so the next press shows it again.
        if(!isSettingOpen)
        {
            isSettingOpen = true;
            UITween.ShowTween("Setting");
        }
        else
        {
            isSettingOpen = false;
            UITween.HideTween("Setting");
        }
      
    }
    public void OnCloseSetting()
    {
        isSettingOpen = false;
        UITween.HideTween("Setting");
    }


    public void OnHelp()
    {
        ChangeScene.StartChange("Help", 2);
    }

    public void OnPlayer()
    {
        // The first press ever goes to the Help scene and stores "FristTime" as 1. Every later
        // press loads Garage through the Loading scene.
        if(PlayerPrefs.GetInt("FristTime",0) == 0)
        {
            ChangeScene.StartChange("Help", 2);
            PlayerPrefs.SetInt("FristTime", 1);
        }
        else
        {
          
            Loading.LoadScene("Garage","Loading");
        }      
    }
}
