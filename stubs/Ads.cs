// Stands in for the ad networks (AdMob, Unity Ads, Chartboost) and Firebase analytics, which cannot
// be had here: showing an ad prints the network and the ad, a rewarded video is always watched to
// the end, and an analytics event prints its name.
using System;
using UnityEngine;

public static class AdNetworks
{
    public static void Show(string network, string ad) => Debug.Log(network + " shows " + ad);

    public static void ShowRewarded(string network, Action<bool> finished)
    {
        Show(network, "rewarded video");
        finished(true);
    }
}

public static class Analytics
{
    public static void LogEvent(string name) => Debug.Log("Analytics event: " + name);
}
