// Stand-ins for the ad network wrappers JGoogleAds (AdMob), JUnityAds and JIronSourceAds: no ad
// server here, so the banner is only kept shown or hidden and there is no interstitial or video
// to give.
using UnityEngine;

public class JGoogleAds : MonoBehaviour
{
    public static JGoogleAds instance;
    public bool isBannerShown;

    void Awake()
    {
        instance = this;
    }

    public void ShowBanner()
    {
        isBannerShown = true;
    }

    public void HideBanner()
    {
        isBannerShown = false;
    }

    public void RequestInterestial()
    {
    }

    public bool ShowInterestial()
    {
        return false;
    }

    public void RequestRewardedVideo()
    {
    }

    public bool ShowRewardedVideo()
    {
        return false;
    }
}

public class JUnityAds : MonoBehaviour
{
    public static JUnityAds instance;

    void Awake()
    {
        instance = this;
    }

    public bool ShowInterestitial()
    {
        return false;
    }

    public bool ShowRewardedVideo()
    {
        return false;
    }

    public void ShowNonRewardedVideo()
    {
    }
}

public class JIronSourceAds : MonoBehaviour
{
    public static JIronSourceAds instance;

    void Awake()
    {
        instance = this;
    }

    public void LoadInterestial()
    {
    }

    public void ShowInterestial()
    {
    }
}
