// Stand-in for the AppLovin ads SDK's Unity plug-in. Its ads load at once; showing one sends the
// SDK's events to the listener object by name on the next frame, as the plug-in does:
// a rewarded video REWARDAPPROVEDINFO then HIDDENREWARDED, an interstitial HIDDENINTER.
using UnityEngine;

public class AppLovin
{
    static bool isInitialized;
    static string listenerName;

    public static void InitializeSdk()
    {
        isInitialized = true;
    }

    public static void SetUnityAdListener(string gameObjectName)
    {
        listenerName = gameObjectName;
    }

    public static void PreloadInterstitial(string placement)
    {
    }

    public static bool HasPreloadedInterstitial(string placement)
    {
        return isInitialized;
    }

    public static void ShowInterstitial()
    {
        Debug.Log("AppLovin: interstitial shown");
        Send("HIDDENINTER");
    }

    public static void LoadRewardedInterstitial(string placement)
    {
    }

    public static bool IsIncentInterstitialReady(string placement)
    {
        return isInitialized;
    }

    public static void ShowRewardedInterstitial()
    {
        Debug.Log("AppLovin: rewarded video shown");
        Send("REWARDAPPROVEDINFO");
        Send("HIDDENREWARDED");
    }

    static void Send(string ev)
    {
        Engine.NextFrame(() =>
        {
            GameObject listener = GameObject.Find(listenerName);
            if (listener)
                listener.SendMessage("onAppLovinEventReceived", ev);
        });
    }
}
