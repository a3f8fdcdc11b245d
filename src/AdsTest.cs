using UnityEngine;

public class AdsTest : MonoBehaviour
{
    //call this function form button click
    public void admobInterStitial()
    {
        // Checks the ads manager exists before showing the interstitial.
        if (AddsManager.Instance)
        {
			AddsManager.Instance.ShowAddmobInterstitial();
        }
        else
        {
            Debug.Log("GoogleMobileAdsManager.Instance not found");
        }
    }

    //call this function form button click
    public void unityVideoSkipable()
    {
        AddsManager.Instance.ShowUnityVideoSkipable();
    }


    //call this function form button click
    public void unityVideoRewarded()
    {
        // The rewarded test call passes an empty tag and 0.
        if (AddsManager.Instance)
        {
            AddsManager.Instance.ShowRewardedAd(string.Empty, 0);
        }
    }


    //call this function form button click
    public void chartboostInterstitial()
    {
        AddsManager.Instance.ShowChartboostInterstitial();
    }


    //call this function form button click
    public void inAppCall()
    {
        InAppManager.Instance.PurchaseCall("cp1");
    }

    //call this function form button click
    public void firbaseEventCall()
    {
        AddsManager.Instance.LogEvent("Test_Event");
    }


}
