/// <summary>
/// Holds advertising, store, leaderboard, achievement, cloud and video-channel settings as public
/// static strings with no methods, so any code can read or reassign them at runtime; the iOS ad IDs
/// and the iOS rate URL have no initializer and stay null until something assigns them.
/// </summary>
public class JAds
{
    public static string googleIOSAppId;
    public static string googleIOSBannerId;
    public static string googleIOSInterestitialId;
    public static string googleIOSRewardedVideoId;

    
    /// <summary>
    /// The value ends in a slash, so a file name appended directly forms a full path.
    /// </summary>
    public static string imagePathUrl="https://assets.example/images/allurl-mg/";
    public static string xmlUrl ="http://publisher.example/mobilegames/datagames/indiantraindrivesimulatornew.xml";
    public static string moreGameUrlAndroid="https://play.google.com/store/apps/developer?id=Sample+Studio";
    public static string rateUrlIOS;
    public static string unityAndroidId = "UNITY_ANDROID_GAME_ID";
    public static string unityIOSId = "UNITY_IOS_GAME_ID";

    public static string googleAndroidAppId= "ADMOB_ANDROID_APP_ID";
    public static string googleAndroidBannerId = "ADMOB_ANDROID_BANNER_ID";
    public static string googleAndroidInterestitialId = "ADMOB_ANDROID_INTERSTITIAL_ID";
    public static string googleAndroidRewardedVideoId = "ADMOB_ANDROID_REWARDED_ID"; 
    
    public static string googleLeaderBoardAndroidID = "LEADERBOARD_ID";


    /// <summary>
    /// The array holds ten entries.
    /// </summary>
    public static string[] googleAchievementIDs = { "ACHIEVEMENT_ID_1", "ACHIEVEMENT_ID_2", "ACHIEVEMENT_ID_3", "ACHIEVEMENT_ID_4",
     "ACHIEVEMENT_ID_5", "ACHIEVEMENT_ID_5","","","","" };

    public static string cloudId = "CLOUD_PROJECT_ID";
    
    public static string youTubeSubUrl ="https://www.youtube.com/channel/CHANNEL_ID";



}
