// Stand-in for the ConsoliAds ad and in-app purchase SDK: shows nothing and logs each request. No
// rewarded video is ever loaded here; only a test's own call makes one available. A purchase always
// answers unpaid.
using UnityEngine;

public class ConsoliAds
{
    bool rewardedVideoReady;

    public static ConsoliAds Instance { get; private set; } = new ConsoliAds();

    internal static void Reset() => Instance = new ConsoliAds();

    static void Asked(string request) => Debug.Log("ConsoliAds: " + request);

    public void ShowBannerAd(bool show) => Asked("ShowBannerAd " + show);
    public void ShowScreenSelectionAd() => Asked("ShowScreenSelectionAd");
    public void ShowMidAd1() => Asked("ShowMidAd1");
    public void ShowMidAd2() => Asked("ShowMidAd2");
    public void ShowGameplayAd() => Asked("ShowGameplayAd");
    public void LoadRewardedVideo() => Asked("LoadRewardedVideo");
    public bool isRewardedAdAvailable() => rewardedVideoReady;

    public void ShowRewardedVideoAd()
    {
        Asked("ShowRewardedVideoAd");
        rewardedVideoReady = false;
    }

    /// <summary>The store is not reachable: the purchase is refused, nothing changes.</summary>
    public void BuyNoAds() => Asked("BuyNoAds: unpaid");

    /// <summary>Host side: a test's own call that a rewarded video has loaded.</summary>
    public void MakeRewardedVideoAvailable() => rewardedVideoReady = true;
}
