// Stand-in for the ad and analytics services (outside code, not here): each call is only logged.
// No ad is ever shown, so a rewarded video grants nothing.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public void RequestForAd() => Debug.Log("[Ads] request an ad");
    public void ShowAdOnLevelEnd() => Debug.Log("[Ads] level end ad");
    public void ShowLevelEndOrCategoryAdOnFail() => Debug.Log("[Ads] level end or category ad on fail");
    public void ShowRewardedVideo() => Debug.Log("[Ads] rewarded video: no ad available, nothing granted");
}

public class GAManager : MonoBehaviour
{
    public void LogDesignEvent(string eventName) => Debug.Log("[Analytics] design event " + eventName);

    public void LogResourceEvent(bool flag, string currency, int amount, string itemType, string itemId) =>
        Debug.Log("[Analytics] resource event " + flag + " " + currency + " " + amount + " " + itemType + " " + itemId);
}
