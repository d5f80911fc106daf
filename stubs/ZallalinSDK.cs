// Stand-in for the Zallalin ad and billing SDK: a rewarded video counts as watched at once; billing
// answers unpaid and changes nothing, unless a test's own call sets paid.
using System;
using UnityEngine;

public class ZallalinComponent : MonoBehaviour
{
    public virtual void OnUnityVideoAdCompleted()
    {
    }

    public virtual void BuySucceeded()
    {
    }
}

public class ZallalinSDK
{
    static ZallalinSDK instance = new ZallalinSDK();

    // Set only by a test's own call; no start, setting or example command makes it pay.
    public bool paid;
    public bool interstitialOff;

    public static ZallalinSDK Instance() => instance;

    public void WatchRewardUnityVideoAd(ZallalinComponent target)
    {
        Console.WriteLine("ad watched");
        target.OnUnityVideoAdCompleted();
    }

    public void BillItem(ZallalinComponent target, string key)
    {
        if (!paid)
        {
            Console.WriteLine("bill " + key + ": unpaid");
            return;
        }
        target.BuySucceeded();
    }

    public void CloseAdMobeInterstitialAllTheTime() => interstitialOff = true;
}
