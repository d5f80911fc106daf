using System;
using UnityEngine;

/// <summary>
/// The level's rule: its number and the seconds left.
/// </summary>
public class CarParkGameRule : MonoBehaviour
{
    public int level = 1;
    public float time = 120;

    void Update()
    {
        time = Math.Max(0, time - Time.deltaTime);
    }

    public void OnClickWatchVideo(RewardWatchAdButton button)
    {
        ZallalinSDK.Instance().WatchRewardUnityVideoAd(button);
    }

    // Unlocks the next level and goes there through the loading scene.
    public void SkipToNextLevel()
    {
        Main.Sington().GetNowLevelData(level + 1).isunlcok = true;
        Loading.LoadScene("Level" + (level + 1), "Loading");
    }
}
