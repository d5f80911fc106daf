using System;
using UnityEngine;

/// <summary>
/// The daily bonus panel: today's bonus can be taken once, then the panel stays closed until tomorrow.
/// </summary>
public class DailyBonusCtrl : MonoBehaviour
{
    public int bonus = 100;

    public static bool IsGot()
    {
        return PlayerPrefs.GetString("DailyBonus", string.Empty) == DateTime.Today.ToString("yyyyMMdd");
    }

    // The take button.
    public void OnGet()
    {
        Main.Sington().GetUserData().money += bonus;
        PlayerPrefs.SetString("DailyBonus", DateTime.Today.ToString("yyyyMMdd"));
        gameObject.SetActive(false);
    }
}
