// Stand-in for the SPFacebook plug-in (Facebook SDK wrapper) with FB_Result, FB_AppRequestResult,
// FB_UserInfo and FB_ProfileImageSize. No Facebook server here: Init raises its event once only,
// Login logs in at once, FeedShare prints the post; there are no friends to load or invite. A profile
// image is blank, and is there only once LoadProfileImage has loaded that size.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum FB_ProfileImageSize { square, large }

public class FB_Result
{
    public string Error;
}

public class FB_AppRequestResult
{
    public bool IsSucceeded;
    public string ReuqestId;
    public List<string> Recipients = new List<string>();
}

public class FB_UserInfo
{
    Dictionary<FB_ProfileImageSize, Texture2D> images = new Dictionary<FB_ProfileImageSize, Texture2D>();

    public void LoadProfileImage(FB_ProfileImageSize size)
    {
        images[size] = new Texture2D(1, 1) { name = "profile " + size };
    }

    public Texture2D GetProfileImage(FB_ProfileImageSize size)
    {
        images.TryGetValue(size, out Texture2D image);
        return image;
    }
}

public class SPFacebook : MonoBehaviour
{
    public static SPFacebook Instance;
    public static event Action OnInitCompleteAction;
    public static event Action<bool> OnFocusChangedAction;
    public static event Action<FB_Result> OnAuthCompleteAction;
    public static event Action<FB_Result> OnUserDataRequestCompleteAction;
    public static event Action<FB_Result> OnFriendsDataRequestCompleteAction;
    public static event Action<FB_AppRequestResult> OnAppRequestCompleteAction;

    public bool IsInited { get; private set; }
    public bool IsLoggedIn { get; private set; }
    public FB_UserInfo userInfo;
    public List<FB_UserInfo> friendsList = new List<FB_UserInfo>();

    // A new SDK session: the listeners of an earlier host run go.
    void Awake()
    {
        Instance = this;
        OnInitCompleteAction = null;
        OnFocusChangedAction = null;
        OnAuthCompleteAction = null;
        OnUserDataRequestCompleteAction = null;
        OnFriendsDataRequestCompleteAction = null;
        OnAppRequestCompleteAction = null;
    }

    public void Init()
    {
        if (IsInited)
            return;
        IsInited = true;
        OnInitCompleteAction?.Invoke();
    }

    public void Login()
    {
        IsLoggedIn = true;
        Debug.Log("Facebook: logged in");
        OnAuthCompleteAction?.Invoke(new FB_Result());
    }

    public void Logout()
    {
        IsLoggedIn = false;
    }

    public void LoadUserData()
    {
        userInfo = new FB_UserInfo();
        OnUserDataRequestCompleteAction?.Invoke(new FB_Result());
    }

    public void LoadFrientdsInfo(int limit)
    {
        OnFriendsDataRequestCompleteAction?.Invoke(new FB_Result());
    }

    public void SendInvite(string title, string message, string data, string[] to)
    {
        Engine.NextFrame(() => OnAppRequestCompleteAction?.Invoke(new FB_AppRequestResult()));
    }

    public void FeedShare(string toId, string link, string linkName, string linkCaption, string linkDescription,
        string picture, string actionName, string actionLink, string reference)
    {
        Debug.Log("Facebook post: " + linkName + " | " + linkCaption + " | " + linkDescription + " | " + link);
    }
}
