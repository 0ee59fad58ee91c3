/*
 * Wraps the AppLovin SDK for one interstitial and one rewarded slot: it loads ads, shows them only
 * when ready and reloads after a load failure or a hidden event. The Show methods return whether
 * an ad was started, which the JAllCalls fallback chains use to decide whether to try the next
 * provider. Reward events are passed back through JAllCalls.OnCallBackRewardedVideo.
 */
using UnityEngine;

public class JApplovin : MonoBehaviour
{
	public static JApplovin instance;

	// Use this for initialization
	void Start ()
	{
		instance = this;
		AppLovin.InitializeSdk();
		AppLovin.SetUnityAdListener(this.gameObject.name);
		// Invoke finds the method by name, so renaming LoadInterestitialAd would silently stop
		// this delayed first preload.
		Invoke("LoadInterestitialAd",0.5f);
	}
	public void LoadInterestitialAd()
	{
		AppLovin.PreloadInterstitial(null);
	}
	public bool ShowInterestitialAd()
	{
		// Returns false without showing when no interstitial has been preloaded yet.
		if (AppLovin.HasPreloadedInterstitial(null))
		{
			AppLovin.ShowInterstitial();
			return true;
		}
		else
		{
			Debug.Log("Not Loaded Yet");
		}
		return false;
	}

	public void LoadRewardedVideo()
	{
		AppLovin.LoadRewardedInterstitial(null);
	}
	public bool ShowRewardedVideo()
	{
		if (AppLovin.IsIncentInterstitialReady(null))
		{
				AppLovin.ShowRewardedInterstitial();
				return true;
		}
		else
		{
			Debug.Log("Not Loaded Yet");
		}
		return false;
	}

	// Update is called once per frame
	void Update () {
		
	}
	void onAppLovinEventReceived(string ev)
	{

		if (ev.Contains("REWARDAPPROVEDINFO"))
		{
			Debug.Log("Coins Increased");

			if(JAllCalls.instance)
			{
				JAllCalls.instance.OnCallBackRewardedVideo();
			}

		}
		else if (ev.Contains("LOADEDREWARDED"))
		{
		}
		else if (ev.Contains("LOADREWARDEDFAILED")|| ev.Contains("HIDDENREWARDED"))
		{
			Debug.Log("Applovin Failed Loading Again");
			LoadRewardedVideo();
		}
		else if (ev.Contains("LOADINTERFAILED")|| ev.Contains("HIDDENINTER"))
		{
			Debug.Log("Applovin Failed Loading Again");
			LoadInterestitialAd();
		}
	}
}
