/*
 * Downloads an XML ad configuration at startup, deserializes it into ServerXML, and uses it to
 * gate and throttle ad requests. Start fetches JAds.xmlUrl. When the text contains the ServerXML
 * marker it is parsed; otherwise the bundled defaultXml is used. Either way,
 * SetHouseAdsAndAdsControled then downloads house-ad images into the JMoreGamesManager icons.
 * ShowAd maps a page name to a provider suffix and dispatches by SendMessage to the Show* methods
 * here, which share two timers so interstitials and videos keep minimum gaps. Every public method
 * reads serverXml, so a call made before the download finishes sees whatever serverXml held
 * before.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System;
using System.Xml;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.Events;
using UnityEngine;

public class JAdController : MonoBehaviour
{
	/// <summary>
	/// Set in Start, not Awake, so another component's Awake can still find it null.
	/// </summary>
	public static JAdController instance;
	public ServerXML serverXml;
	/// <summary>
	/// Base prefix for house-ad image URLs, copied from JAds in Start.
	/// </summary>
	string imagePathUrl;
	public TextAsset defaultXml;

	/// <summary>
	/// Time.time of the last interstitial request. It starts at 0, so the first interstitial waits
	/// until the game has run for at least the configured interval.
	/// </summary>
	float interestitialAdTime;
	/// <summary>
	/// The video counterpart of interestitialAdTime, shared by every rewarded and non-rewarded
	/// video method.
	/// </summary>
	float videoAdTime;
	// Use this for initialization
	string savingFileDirectory;
	/// <summary>
	/// Runs as a coroutine so it can wait for the download before parsing. If the request reports
	/// an error, nothing is loaded and no house ads are set up. If the text lacks the ServerXML
	/// marker, the bundled defaultXml is used instead.
	/// </summary>
	IEnumerator Start ()
	{
		instance = this;
		savingFileDirectory = Application.persistentDataPath + "/";
		imagePathUrl = JAds.imagePathUrl;

		// Keeps this controller and its timers alive across scene loads.
		DontDestroyOnLoad(gameObject);

		WWW www = new WWW(JAds.xmlUrl);
		yield return www;
		if(null==www.error)
		{
			try
			{
				if(www.text.Contains("ServerXML"))
				{
					XmlDocument doc = new XmlDocument();
					// Parsing into an XmlDocument first, with external resolution off, makes
					// malformed text throw here and land in the catch before deserialization runs.
					doc.XmlResolver = null;
					doc.LoadXml(www.text);
					StringReader reader = new StringReader(www.text);
					// XmlSerializer expects a root element named ServerXML and fills its public
					// fields from child elements with matching names.
					XmlSerializer serial = new XmlSerializer(typeof(ServerXML));
					serverXml = serial.Deserialize(reader) as ServerXML;
					SetHouseAdsAndAdsControled();
				}
				else
				{
					StringReader reader = new StringReader(defaultXml.ToString());
					XmlSerializer serial = new XmlSerializer(typeof(ServerXML));
					serverXml = serial.Deserialize(reader) as ServerXML;
					SetHouseAdsAndAdsControled();
				}
			}
			catch(Exception) { Debug.Log("Something Went worng"); }
		}

	}
	/// <summary>
	/// Runs the image downloads only when showMoreGames is 1. Each icon URL is imagePathUrl + appId
	/// + imageUrlExtraString + ".jpg"; for example, the prefix "base/", id "42" and extra "_b" give
	/// "base/42_b.jpg". JMoreGamesManager.instance must exist, and moreGamesIcon needs at least as
	/// many slots as moreGamesData has entries.
	/// </summary>
	void SetHouseAdsAndAdsControled()
	{
		if(serverXml.adsController.showMoreGames==1)
		{
			StartCoroutine (LoadTexture(JMoreGamesManager.instance.featureGameIcon,imagePathUrl+
				serverXml.featureGameData.appId+serverXml.featureGameData.imageUrlExtraString+".jpg",serverXml.featureGameData.url));

			StartCoroutine(LoadTexture(JMoreGamesManager.instance.exit1GameIcon, imagePathUrl +
				serverXml.exitGameData.appId + serverXml.exitGameData.imageUrlExtraString + ".jpg", serverXml.exitGameData.url));

			StartCoroutine (LoadTexture(JMoreGamesManager.instance.bigAdIcon,imagePathUrl+
				serverXml.bigAdGameData.appId+serverXml.bigAdGameData.imageUrlExtraString+".jpg",serverXml.bigAdGameData.url));

			// exit2GameIcon reuses the first entries of moreGamesData; entries beyond its length
			// get only a moreGamesIcon.
			for(int i=0;i<serverXml.moreGamesData.Length;i++)
			{
				StartCoroutine (LoadTexture(JMoreGamesManager.instance.moreGamesIcon[i],imagePathUrl+
					serverXml.moreGamesData[i].appId+serverXml.moreGamesData[i].imageUrlExtraString+".jpg",serverXml.moreGamesData[i].url));

				if(i<JMoreGamesManager.instance.exit2GameIcon.Length)
				{
					StartCoroutine (LoadTexture(JMoreGamesManager.instance.exit2GameIcon[i],imagePathUrl+
						serverXml.moreGamesData[i].appId+serverXml.moreGamesData[i].imageUrlExtraString+".jpg",serverXml.moreGamesData[i].url));
				}
			}
			// Integer Random.Range excludes the upper bound, so with 5 entries pickRan is 0 to 4.
			// moreGamesData needs at least one entry here.
			int pickRan=UnityEngine.Random.Range(0,serverXml.moreGamesData.Length);
			StartCoroutine (LoadTexture(JMoreGamesManager.instance.smallAdIcon,imagePathUrl+
				serverXml.moreGamesData[pickRan].appId+serverXml.moreGamesData[pickRan].imageUrlExtraString+".jpg",serverXml.moreGamesData[pickRan].url));

		}
	}

	/// <summary>
	/// Downloads one image. Only on success does it set the icon's sprite, store the store link and
	/// wire a Button click to icon.OnClick, adding a Button when the Image has none. A failed
	/// download leaves the icon as it was.
	/// </summary>
	IEnumerator LoadTexture(MoreGameIcon icon, string imglink, string storeLink)
	{
		WWW www2 = new WWW(imglink);
		yield return www2;

		if (www2.error == null)
		{
			Sprite toImage=null;
			ConvertTextureToSprite(www2.texture, out toImage);
			icon.adImage.sprite = toImage  ;
			icon.url = storeLink;
			if(!icon.adImage.GetComponent<Button>())
			{
				icon.adImage.gameObject.AddComponent<Button>();
			}
			Button btn=icon.adImage.GetComponent<Button>();
			btn.onClick.AddListener(()=>
				{
					icon.OnClick();
				});
		}
	}

	/// <summary>
	/// Wraps the whole texture in a sprite with a centred pivot; a 256x128 texture gives the rect
	/// (0,0,256,128).
	/// </summary>
	void ConvertTextureToSprite(Texture2D fromTexture,out Sprite toSprite)
	{
		Rect rec = new Rect(0, 0, fromTexture.width, fromTexture.height);
		Vector2 pivot = new Vector2(0.5f, 0.5f);
		toSprite = Sprite.Create(fromTexture, rec,pivot);	
	}

	/// <summary>
	/// Returns false when the config has canShowAds at 0 or the player bought no-ads. The purchase
	/// check runs only when canShowAds is not 0, and it needs JAllCalls.instance to exist.
	/// </summary>
	public bool ShouldShowAds()
	{
		if(serverXml.adsController.canShowAds==0 ||JAllCalls.instance.IsNoAdsPurchased())
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Reads the same canShowAds flag but ignores the no-ads purchase, and only the value 1 counts.
	/// A value such as 2 gives false here yet passes ShouldShowAds.
	/// </summary>
	public bool CanShowHouseAds()
	{
		if(serverXml.adsController.canShowAds==1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Looks up the suffix configured for the page and sends "Show" + suffix to this game object. A
	/// suffix of "Admob" calls ShowAdmob, and "UnityReward" calls ShowUnityReward.
	/// DontRequireReceiver makes an unknown suffix do nothing, and a page name outside the switch
	/// also does nothing.
	/// </summary>
	public void ShowAd(string at)
	{
		if(!ShouldShowAds())
		{
			return;
		}
		switch (at)
		{
		    case "menu":
			{
				SendMessage("Show"+serverXml.whichAdsOnPage.menu,SendMessageOptions.DontRequireReceiver);
			}
			    break;
			case "settings":
				{
					SendMessage("Show"+serverXml.whichAdsOnPage.settings,SendMessageOptions.DontRequireReceiver);
				}
				break;
			case "store":
				{
				SendMessage("Show"+serverXml.whichAdsOnPage.store,SendMessageOptions.DontRequireReceiver);
				}
				break;
			case "levelSel":
				{
					SendMessage("Show"+serverXml.whichAdsOnPage.levelSel,SendMessageOptions.DontRequireReceiver);
				}
				break;
			case "levelCom":
				{
					SendMessage("Show"+serverXml.whichAdsOnPage.levelCom,SendMessageOptions.DontRequireReceiver);
				}
				break;
			case "levelFail":
				{
					SendMessage("Show"+serverXml.whichAdsOnPage.levelFail,SendMessageOptions.DontRequireReceiver);
				}
				break;
			case "pause":
				{
					SendMessage("Show"+serverXml.whichAdsOnPage.pause,SendMessageOptions.DontRequireReceiver);
				}
				break;
			case "gameWin":
				{
					SendMessage("Show"+serverXml.whichAdsOnPage.gameWin,SendMessageOptions.DontRequireReceiver);
				}
				break;
			case "upgrade":
				{
					SendMessage("Show"+serverXml.whichAdsOnPage.upgrade,SendMessageOptions.DontRequireReceiver);
				}
				break;
			case "other":
				{
					SendMessage("Show"+serverXml.whichAdsOnPage.other,SendMessageOptions.DontRequireReceiver);
				}
				break;
		}

	}

	/// <summary>
	/// Shows an ad only if interestitialAdsTime seconds have passed since the last interstitial
	/// from any provider. With a 30 s gap and a last show at 100 s, a call at 120 s is skipped and
	/// one at 130 s goes through. The timer resets even when the provider has nothing to show.
	/// </summary>
	public void ShowAdmob()
	{
		if(Time.time>=interestitialAdTime+serverXml.adsTimesToShow.interestitialAdsTime)
		{
			Debug.Log("Showing Admob");
			interestitialAdTime=Time.time;
			JAllCalls.instance.ShowGoogleInterestial();
		}
	}

	public void ShowAdmobRewardVideo()
	{
		if(Time.time>=videoAdTime+serverXml.adsTimesToShow.videoAdsTime)
		{
			Debug.Log("Showing Reward Video Admob");
			videoAdTime=Time.time;
			JAllCalls.instance.ShowGoogleRewardVideo();
		}
	}

	/// <summary>
	/// Shares interestitialAdTime with ShowAdmob and ShowUnity, so a request through any of them
	/// blocks the others for the same interval.
	/// </summary>
	public void ShowApplovin()
	{
		if(Time.time>=interestitialAdTime+serverXml.adsTimesToShow.interestitialAdsTime)
		{
			Debug.Log("Showing Applovin");
			interestitialAdTime=Time.time;
			JAllCalls.instance.ShowApplovinInterestitial();
		}
	}

	public void ShowApplovinReward()
	{
		if(Time.time>=videoAdTime+serverXml.adsTimesToShow.videoAdsTime)
		{
			Debug.Log("Showing Applovin Reward");
			videoAdTime=Time.time;
			JAllCalls.instance.ShowApplovinRewardedVideo();
		}
	}

	public void ShowUnity()
	{
		if(Time.time>=interestitialAdTime+serverXml.adsTimesToShow.interestitialAdsTime)
		{
			Debug.Log("Showing Unity");
			interestitialAdTime=Time.time;
			JAllCalls.instance.ShowUnityInterestitial();
		}
	}

	public void ShowUnityReward()
	{
		if(Time.time>=videoAdTime+serverXml.adsTimesToShow.videoAdsTime)
		{
			Debug.Log("Showing Unity Reward");
			videoAdTime=Time.time;
			JAllCalls.instance.ShowUnityRewardVideo();
		}
	}

	/// <summary>
	/// Uses the video timer, so a non-rewarded video also delays the next rewarded one.
	/// </summary>
	public void ShowUnityNonRewarded()
	{
		if (Time.time >= videoAdTime + serverXml.adsTimesToShow.videoAdsTime)
		{
			Debug.Log("Showing Unity Non Reward");
			videoAdTime = Time.time;
			JAllCalls.instance.ShowUnityNonRewardVideo();
		}
	}

	/// <summary>
	/// Reads ServerXMLOffline.xml from persistent storage. FileMode.Open throws if the file is
	/// absent.
	/// </summary>
	void LoadServerOfflineXml()
	{
		XmlSerializer serializer = new XmlSerializer(typeof(ServerXML));
		FileStream stream = new FileStream(Application.persistentDataPath + "/" + "ServerXMLOffline.xml", FileMode.Open);
		serverXml = serializer.Deserialize(stream) as ServerXML;
		stream.Close();
	}
	void LoadServerXml()
	{
		XmlSerializer serializer = new XmlSerializer(typeof(ServerXML));
		FileStream stream = new FileStream(savingFileDirectory + "ServerXML.xml", FileMode.Open);
		serverXml = serializer.Deserialize(stream) as ServerXML;
		stream.Close();

	}
	/// <summary>
	/// Writes the current serverXml to ServerXML.xml, replacing any existing file; LoadServerXml
	/// reads the same path back.
	/// </summary>
	void CreateServerXml()
	{
		XmlSerializer serializer = new XmlSerializer(typeof(ServerXML)); 
		FileStream stream = new FileStream(savingFileDirectory + "ServerXML.xml", FileMode.Create);
		serializer.Serialize(stream, serverXml);
		stream.Close();
	}

	/// <summary>
	/// Overwrites the saved file with raw text and then reparses it, so serverXml reflects exactly
	/// what was written.
	/// </summary>
	void WriteToServerXml(string  data)
	{
		Debug.LogError(savingFileDirectory);
		File.WriteAllText( savingFileDirectory + "ServerXML.xml",data);
		LoadServerXml();
	}
}
/// <summary>
/// Root of the configuration. Each field name must match an XML element name for deserialization to
/// fill it.
/// </summary>
[System.Serializable]
public class ServerXML
{
	public MoreGamesData[] moreGamesData;
	public MoreGamesData featureGameData;
	public MoreGamesData exitGameData;
	public MoreGamesData bigAdGameData;
	public MoreGamesData smallAdGameData;
	public AdsConroller adsController;
	public WhichAdsOnPage whichAdsOnPage;
	public AdsTimesToShow adsTimesToShow;


}
[System.Serializable]
public class MoreGamesData
{
  public string gameName;
  public string appId;
  public string imageUrlExtraString;
  public string url;
}
/// <summary>
/// Integer flags: canShowAds gates ShouldShowAds and CanShowHouseAds, and a showMoreGames of 1
/// enables house-ad image loading.
/// </summary>
[System.Serializable]
public class AdsConroller
{
	public int canShowAds;
	public int canShowInvalid;
	public int showExit;
	public int showMoreGames ;
}
/// <summary>
/// Each field holds the suffix that ShowAd appends to "Show" for that page, which selects one of
/// JAdController's Show* methods.
/// </summary>
[System.Serializable]
public class WhichAdsOnPage
{
  public string menu;
  public string levelSel;
  public string settings;
  public string store;
  public string upgrade;
  public string levelCom;
  public string levelFail;
  public string gameWin;
  public string pause;
  public string other;
}
/// <summary>
/// Minimum gaps in seconds between videos and between interstitials, compared against Time.time.
/// </summary>
[System.Serializable]
public class AdsTimesToShow
{
	public int videoAdsTime;
	public int interestitialAdsTime;
}
