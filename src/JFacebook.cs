/*
 * Wraps the SPFacebook plugin for sign-in, user and friend data, invites and feed sharing, and
 * reports results to JAllCalls. Awake makes sure an SPFacebook component exists and sets the
 * singleton. Start subscribes to the init and focus events and begins initialization. Most
 * requests check the login state first and fall back to SignIn. Each asynchronous result arrives
 * through an SPFacebook event handler subscribed around the request, and focus changes also pause
 * and resume game time.
 */
using UnityEngine;
using UnityEngine.UI;

public class JFacebook : MonoBehaviour
{
    private string title ="Hello";
    private string message="Play with me";
    private string status = "Ready";
    private string lastResponse = string.Empty;
    protected string Status
    {
        get
        {
            return status;
        }
        set
        {
            status = value;
        }
    }
    protected Texture2D LastResponseTexture { get; set; }
    protected string LastResponse
    {
        get
        {
            return lastResponse;
        }
        set
        {
            lastResponse = value;
        }
    }

	/// <summary>
	/// Sets instance early so JAllCalls can forward calls, and adds SPFacebook to this object if it
	/// is not already there.
	/// </summary>
	void Awake()
	{
		instance = this;
		if(!GetComponent<SPFacebook>())
		{
			gameObject.AddComponent<SPFacebook>();
		}
	}

	bool IsAuthenticated;
    public static JFacebook instance;
    bool IsUserInfoLoaded = false;
    bool IsFriendsInfoLoaded = false;
	[HideInInspector]
	public Image fbUserImage;
	[HideInInspector]
	public Sprite _UserProfileImage;
    void Start()
    {
        SPFacebook.OnInitCompleteAction += OnInit;
        SPFacebook.OnFocusChangedAction += OnFocusChanged;
        SPFacebook.Instance.Init();
    }

    /// <summary>
    /// Before initialization finishes, this only retries init through OnInit and does not log in,
    /// so a second call is needed after init completes.
    /// </summary>
    public void SignIn()
    {
        if (SPFacebook.Instance.IsInited)
        {
            SPFacebook.OnAuthCompleteAction += OnAuth;
            SPFacebook.Instance.Login();
        }
        else
        {
            OnInit();
        }

    }

    public void SignOut()
    {
        SPFacebook.Instance.Logout();
    }



    public bool IsConnectedWithFacebook()
    {
        return SPFacebook.Instance.IsLoggedIn;
    }

    public void LoadUserData()
    {
        if (SPFacebook.Instance.IsLoggedIn)
        {
            SPFacebook.OnUserDataRequestCompleteAction += OnUserDataLoaded;
            SPFacebook.Instance.LoadUserData();
        }
        else
        {
            SignIn();
        }
    }

    public void LoadFriendsInfo(int limit)
    {
        if (SPFacebook.Instance.IsLoggedIn)
        {
            SPFacebook.OnFriendsDataRequestCompleteAction += OnFriendsDataLoaded;
            SPFacebook.Instance.LoadFrientdsInfo(limit);
        }
        else
        {
            SignIn();
        }
    }


    public void GetFriendsList()
    {
        foreach (var friend in SPFacebook.Instance.friendsList)
        {
        }
    }

    
    // Update is called once per frame
    void Update()
    {
   
    }


	/// <summary>
	/// Re-runs Init when not logged in, which is also how SignIn retries before init; when logged
	/// in it does nothing.
	/// </summary>
	public void OnInit()
	{
	    if (SPFacebook.Instance.IsLoggedIn)
		{
		}
    else
    {
       SPFacebook.Instance.Init();

    }
	}

	/// <summary>
	/// Reports success to JAllCalls only when the plugin says the user is logged in. A failed login
	/// leaves IsAuthenticated unchanged.
	/// </summary>
	void OnAuth(FB_Result result)
	{
	    if (SPFacebook.Instance.IsLoggedIn)
		{
			IsAuthenticated = true;
			if(JAllCalls.instance)
			{
				JAllCalls.instance.CallBackSignInFacebook();
			}
		}
	else
	{
	}
	}

	/// <summary>
	/// Sets Time.timeScale to 0 while the app lacks focus and to 1 when focus returns, whatever
	/// time scale the game had set before.
	/// </summary>
	void OnFocusChanged(bool focus)
	{
		if (focus == false)
		{
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = 1;
		}
	}

	/// <summary>
	/// Unsubscribes first so each LoadUserData request is handled once. On success it requests the
	/// large profile picture and converts whatever GetProfileImage then returns into
	/// _UserProfileImage.
	/// </summary>
	void OnUserDataLoaded(FB_Result result)
	{
		SPFacebook.OnUserDataRequestCompleteAction -= OnUserDataLoaded;
		if (result.Error == null)
		{
			IsUserInfoLoaded = true;
			// Preload large profile image
			SPFacebook.Instance.userInfo.LoadProfileImage(FB_ProfileImageSize.large);

			ConvertTextureToSprite(SPFacebook.Instance.userInfo.GetProfileImage(FB_ProfileImageSize.large), out _UserProfileImage);
           
		}
		else
		{
			Debug.Log("Opps, user data load failed, something was wrong");
		}
	}

	/// <summary>
	/// Also unsubscribes first, then starts a square profile-picture load for every friend before
	/// marking the friends info as loaded.
	/// </summary>
	void OnFriendsDataLoaded(FB_Result res)
	{
		SPFacebook.OnFriendsDataRequestCompleteAction -= OnFriendsDataLoaded;
		if (res.Error == null)
		{
			foreach(var friend in SPFacebook.Instance.friendsList)
			{
				friend.LoadProfileImage(FB_ProfileImageSize.square);
			}
			IsFriendsInfoLoaded = true;
		}
		else
		{
			Debug.Log("Opps, friends data load failed, something was wrong");
		}
	}

	/// <summary>
	/// The result handler removes itself when a result arrives.
	/// </summary>
	public void InviteToPlayTheGame()
	{
	
		SPFacebook.Instance.SendInvite(title, message, string.Empty, null);
		SPFacebook.OnAppRequestCompleteAction += OnAppRequestCompleteAction;
	}

	void OnAppRequestCompleteAction(FB_AppRequestResult result)
	{
		if (result.IsSucceeded)
		{
			Debug.Log("App request succeeded");
			Debug.Log("ReuqetsId: " + result.ReuqestId);

			// Calls JAllCalls.CallBackOnInviteSucc once per recipient, so inviting three friends
			// gives three calls.
			foreach (var recipient in result.Recipients)
			{
			   if(JAllCalls.instance)
				{
					JAllCalls.instance.CallBackOnInviteSucc();
				}
			}
	    }
	    else
	    {
	    }
        SPFacebook.OnAppRequestCompleteAction -= OnAppRequestCompleteAction;
	}

	void ConvertTextureToSprite(Texture2D fromTexture,out Sprite toSprite)
	{
		Rect rec = new Rect(0, 0, fromTexture.width, fromTexture.height);
		Vector2 pivot = new Vector2(0.5f, 0.5f);
		toSprite = Sprite.Create(fromTexture, rec,pivot);	
	}
    /// <summary>
    /// Shares when logged in; otherwise it starts sign-in without posting, so the user must share
    /// again afterwards.
    /// </summary>
    public void PostMsg()
    {
        if (IsConnectedWithFacebook())
        {
            PostWithAuthCheck();
        }
        else
        {
            SignIn();
        }
    }
    /// <summary>
    /// Posts a feed link to this app's Play Store page, built from Application.identifier, with the
    /// product and company names in the text.
    /// </summary>
    public void PostWithAuthCheck()
    {
		     SPFacebook.Instance.FeedShare("", "https://play.google.com/store/apps/details?id=" + Application.identifier,                  
			Application.productName,                     
			"I thought up a witty tagline about this Game ",                     
			"Best #androidgames by " + Application.companyName,                     
			"",                     
			"",                     
			"",                     
			"");               
    }

	public void OnShareNative()
	{
	}
}
