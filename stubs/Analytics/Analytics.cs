// Stand-in for the analytics SDKs: each event is logged, nothing is sent.
using UnityEngine;

public static class LanletraAnalyticsManager
{
    public static void reportGeneralEvent(string eventName) => Debug.Log("Analytics: " + eventName);
    public static void ratePopUpShown() => Debug.Log("Analytics: ratePopUpShown");
    public static void ratePopRateUsClicked() => Debug.Log("Analytics: ratePopRateUsClicked");
    public static void ratePopLaterClicked() => Debug.Log("Analytics: ratePopLaterClicked");
}

public static class OziAnalyticsManager
{
    public static void reportGeneralEvent(string eventName) => Debug.Log("Analytics: " + eventName);
}
