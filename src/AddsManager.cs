using UnityEngine;

/// <summary>
/// Ads, rewarded videos, analytics and in-app purchases in one place; lives on the object that the
/// splash scene keeps across scenes.
/// </summary>
public class AddsManager : MonoBehaviour
{
    public static AddsManager Instance;

    void Awake()
    {
        Instance = gameObject.GetComponent<AddsManager>();
        DontDestroyOnLoad(gameObject);
    }

    public void ShowAddmobInterstitial()
    {
        AdNetworks.Show("AdMob", "interstitial");
    }

    public void ShowUnityVideoSkipable()
    {
        AdNetworks.Show("Unity Ads", "skippable video");
    }

    public void ShowChartboostInterstitial()
    {
        AdNetworks.Show("Chartboost", "interstitial");
    }

    public void ShowAdds()
    {
        ShowAddmobInterstitial();
    }

    public void Exit()
    {
        AdNetworks.Show("AdMob", "pause interstitial");
    }

    /// <summary>
    /// The reward for the tag follows only a video watched to the end; an empty tag rewards nothing.
    /// </summary>
    public void ShowRewardedAd(string tag, int amount)
    {
        AdNetworks.ShowRewarded("Unity Ads", watched =>
        {
            if (!watched)
            {
                return;
            }
            if (tag == "hint")
            {
                FindObjectOfType<ShowHint>()._ShowHint();
            }
            else if (tag == "cash")
            {
                PrefsManager.setTotalCash(amount);
            }
            else if (tag == "gameover")
            {
                UIController.instence.OnVideoComplete();
            }
        });
    }

    public void InappPurchase(string sku)
    {
        InAppManager.Instance.PurchaseCall(sku);
    }

    public void LogEvent(string name)
    {
        Analytics.LogEvent(name);
    }
}
