/*
 * Drives the main menu scene through a page state machine keyed by the currentPage string. It
 * moves between Menu, Settings, Store, PlayerSelection and the exit popup by hiding the outgoing
 * page's widgets and showing the next page's after an Invoke delay. Widgets are shown or hidden
 * either through an Animator integer or by iTween scaling to 1 or 0. On the selection page the
 * player steps through spinners, buys locked ones with coins stored through GameData, and picks a
 * mode that decides which game scene loads. Rewarded videos and an external like page grant coins
 * through the rewardType state.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;

public class Menu : MonoBehaviour
{
    /// <summary>
    /// Set in Start, not Awake, so objects reaching it through Menu.instance get null until this
    /// Start has run.
    /// </summary>
    public static Menu instance;
    /// <summary>
    /// Coin price indexed by spinner number, e.g. spinner 3 costs 4000; the selection page only
    /// reads indices 1 to 10.
    /// </summary>
    [HideInInspector]
    public static int[] spinnerPrice = new int[] { 0, 2500, 3000, 4000, 4500, 5000 , 6000 , 8000 , 9000 , 10000 , 12000 , 13000 , 15000 , 18000 , 20000 , 25000 };

    public GameObject invalid;
    public GameObject valid;
    public Text currencyText;
    public GameObject spinner_Menu;
    public GameObject fidgetText_Menu;
    public GameObject spinnerText_Menu;
    public GameObject withFriend_Menu;
    public GameObject settingsBtn_Menu;
    public GameObject playBtn_menu;
    public GameObject moreGames_menu;
    public GameObject backBtn;

    public GameObject settings_Panel;
    public GameObject panelT_Store;

    public GameObject pre_PS;
    public GameObject next_PS;
    public GameObject spinner_PS;
    public GameObject claim_PS;
    public GameObject more_PS;
    public GameObject playWithF_PS;
    public GameObject play_P;
    public GameObject coins_PS;
    public GameObject spinnerdot_PS;

    public Sprite[] sprite_spinner;
    public Sprite[] sprite_dots;

    public Image player_Image;
    public Image playerDot_Image;
    public GameObject lockObj;
    public Text priceText_Spinner;

    public GameObject loadingObj;
    public Text loadingText;
    /// <summary>
    /// OnBack switches on this name, and it changes only when the delayed Tween method of the new
    /// page runs, so during a transition Escape still acts on the previous page.
    /// </summary>
    string currentPage;
    /// <summary>
    /// Page to return to from the Store; written only by TweenStore.
    /// </summary>
    string lastPage;

    public GameObject exitPage;
    public GameObject page_successfulUnlockSpinner;
    public GameObject page_noCoinsAvailable;
    public GameObject page_successfullyGetCoins;

    public GameObject fadeObj;

    /// <summary>
    /// Spinner shown on the selection page, kept between 1 and 10 by OnNextSpinner and
    /// OnPreSpinner.
    /// </summary>
    int currentSpinnerIndex = 1;

    /// <summary>
    /// Time.time of the last accepted press; together with clickdelay it gives isClickable its 0.5
    /// s debounce.
    /// </summary>
    float clickTime = 0f;
    float clickdelay = 0.5f;

    public Image signInImage;
    public Sprite signInG;
    public Sprite signOutG;

    /// <summary>
    /// Static, so it survives scene reloads and counts every Start of this menu; ShowAdvanceAd
    /// reads and increments it.
    /// </summary>
    public static int countSBig = 0;

    /// <summary>
    /// Background music is the AudioSource on this GameObject, enabled exactly when GameData
    /// reports music on.
    /// </summary>
    void CheckBgMusic()
    {
        if (GameData.IsMusicOn())
        {
            GetComponent<AudioSource>().enabled = true;
        }
        else
        {
            GetComponent<AudioSource>().enabled = false;
        }
    }

    /// <summary>
    /// Syncs music playback and both toggle icons with the stored settings before the first frame.
    /// </summary>
    void Awake()
    {
        CheckBgMusic();
        CheckSoundImage();
        CheckMusicImage();
    }

    /// <summary>
    /// Registers the singleton, plays the menu entrance, shows the coin count and decides which ad
    /// to request.
    /// </summary>
    void Start()
    {
        valid.SetActive(true);
        instance = this;
        TweenMenu();
        UpdateCurrency();
        ShowAdvanceAd();

    }

    /// <summary>
    /// Which reward the next video callback or focus return should grant; empty means none is
    /// pending.
    /// </summary>
    string rewardType = string.Empty;

    public void OnClaimDailyReward()
    {
    }

    /// <summary>
    /// Called again after purchases and every video callback so the label follows the stored
    /// balance.
    /// </summary>
    void UpdateCurrency()
    {
        currencyText.text = string.Empty + GameData.GetCoins();
    }

    // Update is called once per frame
    void Update()
    {
        // Escape is also the Android back key, so hardware back walks the same page stack as the
        // on-screen back button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnBack();
        }
    }

    /// <summary>
    /// Shows the menu widgets in a staggered order with delays from 0 to 0.5 s; Animator widgets
    /// receive Index 1 and the others scale up to 1 over 0.3 s.
    /// </summary>
    void TweenMenu()
    {
        currentPage = "Menu";
        StartCoroutine(AnimateWithDelay(spinner_Menu, 0, 1));
        StartCoroutine(AnimateWithDelay(fidgetText_Menu, 0.35f, 1));
        StartCoroutine(AnimateWithDelay(spinnerText_Menu, 0.35f, 1));
        StartCoroutine(AnimateWithDelay(settingsBtn_Menu, 0.5f, 1));
        iTween.ScaleTo(withFriend_Menu, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.3, "delay", 0.4, "easeType", iTween.EaseType.easeInSine));
        iTween.ScaleTo(playBtn_menu, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.3, "delay", 0.5, "easeType", iTween.EaseType.easeInSine));
        iTween.ScaleTo(moreGames_menu, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.3, "delay", 0.5, "easeType", iTween.EaseType.easeInSine));
    }
    /// <summary>
    /// Reverse of TweenMenu, sending Index 0 and scale 0; the last widget starts at 0.5 s, so
    /// callers wait before showing the next page.
    /// </summary>
    void DeTweenMenu()
    {
        StartCoroutine(AnimateWithDelay(spinner_Menu, 0.5f, 0));
        StartCoroutine(AnimateWithDelay(fidgetText_Menu, 0.25f, 0));
        StartCoroutine(AnimateWithDelay(spinnerText_Menu, 0f, 0));
        StartCoroutine(AnimateWithDelay(settingsBtn_Menu, 0.25f, 0));
        iTween.ScaleTo(withFriend_Menu, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.3, "delay", 0.2, "easeType", iTween.EaseType.easeInSine));
        iTween.ScaleTo(playBtn_menu, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.3, "delay", 0, "easeType", iTween.EaseType.easeInSine));
        iTween.ScaleTo(moreGames_menu, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.3, "delay", 0.3, "easeType", iTween.EaseType.easeInSine));
    }

    /// <summary>
    /// Waits 0.5 s after hiding the menu before the settings panel appears.
    /// </summary>
    public void OnSettingsClick()
    {
        if (!isClickable())
            return;
        DeTweenMenu();
        Invoke("TweenSettings", 0.5f);
    }

    /// <summary>
    /// Uses a 2 s gap before the selection page appears, longer than the other transitions.
    /// </summary>
    public void OnPlayAtMenu()
    {
        Debug.Log("Play At Menu");
        if (!isClickable())
            return;

        DeTweenMenu();
        Invoke("TweenPlayerSelection", 2f);
    }

    void TweenSettings()
    {
        currentPage = "Settings";
        iTween.ScaleTo(settings_Panel, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.3, "delay", 0.2, "easeType", iTween.EaseType.easeInSine));
        StartCoroutine(AnimateWithDelay(backBtn, 1.0f, 1));
    }

    void DeTweenSettings()
    {

        iTween.ScaleTo(settings_Panel, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.3, "delay", 0.2, "easeType", iTween.EaseType.easeInSine));
        StartCoroutine(AnimateWithDelay(backBtn, 1.0f, 0));
    }

    /// <summary>
    /// Stores the page it came from in lastPage before switching, so OnBack can return there; an ad
    /// request fires after a random 1.45 to 1.65 s.
    /// </summary>
    void TweenStore()
    {
        StartCoroutine(ShowAd("store", 1.45f, 1.65f));
        lastPage = currentPage;
        currentPage = "Store";
        StartCoroutine(AnimateWithDelay(backBtn, 0, 1));
        StartCoroutine(AnimateWithDelay(coins_PS, 1.0f, 1));
        iTween.ScaleTo(panelT_Store, iTween.Hash("y", 1, "x", 1, "z", 1, "time", 0.3, "delay", 0.2, "easeType", iTween.EaseType.easeInSine));
    }

    void DeTweenStore()
    {
        StartCoroutine(AnimateWithDelay(backBtn, 0, 0));
        StartCoroutine(AnimateWithDelay(coins_PS, 0.5f, 0));
        iTween.ScaleTo(panelT_Store, iTween.Hash("y", 0, "x", 0, "z", 0, "time", 0.3, "delay", 0.2, "easeType", iTween.EaseType.easeInSine));
    }
    /// <summary>
    /// When the current spinner is unlocked, the lock is squashed to zero width and the play
    /// buttons appear; otherwise the reverse happens and the price label is filled in. CheckSpinner
    /// then applies the sprites for the same index.
    /// </summary>
    void TweenPlayerSelection()
    {
        StartCoroutine(ShowAd("upgrade", 1.45f, 1.65f));
        currentPage = "PlayerSelection";
        StartCoroutine(AnimateWithDelay(spinner_PS, 0f, 1));
        StartCoroutine(AnimateWithDelay(spinnerdot_PS, 0f, 1));
        StartCoroutine(AnimateWithDelay(pre_PS, 0.5f, 1));
        StartCoroutine(AnimateWithDelay(next_PS, 0.5f, 1));
        StartCoroutine(AnimateWithDelay(coins_PS, 1.0f, 1));
        StartCoroutine(AnimateWithDelay(backBtn, 1.0f, 1));
        iTween.ScaleTo(claim_PS, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.3, "delay", 0.5, "easeType", iTween.EaseType.easeInSine));
        iTween.ScaleTo(more_PS, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.3, "delay", 0.5, "easeType", iTween.EaseType.easeInSine));
        if(GameData.IsSpinnerUnlock(currentSpinnerIndex))
        {
            iTween.ScaleTo(lockObj, iTween.Hash("x", 0, "y", 1, "z", 1, "time", 0.3, "delay", 0.25, "easeType", iTween.EaseType.easeInSine));
            iTween.ScaleTo(playWithF_PS, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.3, "delay", 0.25, "easeType", iTween.EaseType.easeInSine));
            iTween.ScaleTo(play_P, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.3, "delay", 0.25, "easeType", iTween.EaseType.easeInSine));
        }
        else
        {
            iTween.ScaleTo(lockObj, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.3, "delay", 0.25, "easeType", iTween.EaseType.easeInSine));
            iTween.ScaleTo(playWithF_PS, iTween.Hash("x", 0, "y", 1, "z", 1, "time", 0.3, "delay", 0.25, "easeType", iTween.EaseType.easeInSine));
            iTween.ScaleTo(play_P, iTween.Hash("x", 0, "y", 1, "z", 1, "time", 0.3, "delay", 0.25, "easeType", iTween.EaseType.easeInSine));
            priceText_Spinner.text = spinnerPrice[currentSpinnerIndex] + string.Empty;
        }
        CheckSpinner();
    }

    /// <summary>
    /// Hides every selection widget; the lock is squashed on x only, matching how
    /// TweenPlayerSelection hides it.
    /// </summary>
    void DeTweenPlayerSelection()
    {
        StartCoroutine(AnimateWithDelay(backBtn, 0.5f, 0));
        StartCoroutine(AnimateWithDelay(spinner_PS, 0.7f, 0));
        StartCoroutine(AnimateWithDelay(spinnerdot_PS, 0.7f, 0));
        StartCoroutine(AnimateWithDelay(pre_PS, 0.2f, 0));
        StartCoroutine(AnimateWithDelay(next_PS, 0.2f, 0));
        StartCoroutine(AnimateWithDelay(coins_PS, 0f, 0));
        iTween.ScaleTo(claim_PS, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.3, "delay", 0.25, "easeType", iTween.EaseType.easeInSine));
        iTween.ScaleTo(more_PS, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.3, "delay", 0.25, "easeType", iTween.EaseType.easeInSine));
        iTween.ScaleTo(playWithF_PS, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.3, "delay", 0f, "easeType", iTween.EaseType.easeInSine));
        iTween.ScaleTo(play_P, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.3, "delay", 0f, "easeType", iTween.EaseType.easeInSine));
        iTween.ScaleTo(lockObj, iTween.Hash("x", 0, "y", 1, "z", 1, "time", 0.3, "delay", 0.25, "easeType", iTween.EaseType.easeInSine));
    }

    /// <summary>
    /// Steps forward one spinner with no wrap past 10; CheckSpinner then refreshes lock, buttons,
    /// price and sprites.
    /// </summary>
    public void OnNextSpinner()
    {
        if (currentSpinnerIndex < 10)
        {
            currentSpinnerIndex++;
            CheckSpinner();
        }
    }

    /// <summary>
    /// Steps back one spinner, stopping at 1.
    /// </summary>
    public void OnPreSpinner()
    {
        if (currentSpinnerIndex > 1)
        {
            currentSpinnerIndex--;
            CheckSpinner();
        }
    }

    /// <summary>
    /// Unlocked spinners fully shrink the lock and show both play buttons; locked ones show the
    /// lock, hide the buttons and set the price, e.g. index 2 shows 3000. The sprite arrays are
    /// indexed directly, so each needs entries for 1 to 10.
    /// </summary>
    void CheckSpinner()
    {
        if (GameData.IsSpinnerUnlock(currentSpinnerIndex))
        {
            iTween.ScaleTo(lockObj, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.3, "delay", 0.25, "easeType", iTween.EaseType.easeInSine));
            iTween.ScaleTo(playWithF_PS, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.3, "delay", 0.25, "easeType", iTween.EaseType.easeInSine));
            iTween.ScaleTo(play_P, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.3, "delay", 0.25, "easeType", iTween.EaseType.easeInSine));
        }
        else
        {
            iTween.ScaleTo(lockObj, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.3, "delay", 0.25, "easeType", iTween.EaseType.easeInSine));
            iTween.ScaleTo(playWithF_PS, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.3, "delay", 0.25, "easeType", iTween.EaseType.easeInSine));
            iTween.ScaleTo(play_P, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.3, "delay", 0.25, "easeType", iTween.EaseType.easeInSine));
            priceText_Spinner.text = spinnerPrice[currentSpinnerIndex] + string.Empty;
        }

        player_Image.sprite = sprite_spinner[currentSpinnerIndex];
        playerDot_Image.sprite = sprite_dots[currentSpinnerIndex];
    }

    /// <summary>
    /// Has no click debounce, only a guard against reopening the store while it is already the
    /// current page.
    /// </summary>
    public void OnShopAtPS()
    {
        if (currentPage == "Store")
            return;

        DeTweenPlayerSelection();
        Invoke("TweenStore", 0.75f);
    }

    /// <summary>
    /// Each play button stores its mode before calling OnGo, so the mode stays written even if
    /// OnGo's click check then rejects the press.
    /// </summary>
    public void OnPlaySingle()
    {
        GameData.SetMode(1);
        OnGo(currentSpinnerIndex);
    }

    public void OnPlayWithFriend()
    {
        GameData.SetMode(2);
        OnGo(currentSpinnerIndex);
    }

    public void OnPlayWithAI()
    {
        GameData.SetMode(3);
        OnGo(currentSpinnerIndex);
    }

    /// <summary>
    /// Saves the chosen spinner, hides the selection page and loads the scene for the stored mode:
    /// 1 gives InGame, 2 gives InGame2, 3 gives InGame3. Any other mode hides the page and loads
    /// nothing.
    /// </summary>
    public void OnGo(int spinnerNo)
    {
        if (!isClickable())
            return;

        GameData.SetSelectedSpinnerNo(spinnerNo);
        DeTweenPlayerSelection();
        if (GameData.GetMode() == 1)
        {
            StartCoroutine(LoadGame("InGame"));
        }
        else if (GameData.GetMode() == 2)
        {
            StartCoroutine(LoadGame("InGame2"));
        }
        else if (GameData.GetMode() == 3)
        {
            StartCoroutine(LoadGame("InGame3"));
        }
    }

    /// <summary>
    /// Buys currentSpinnerIndex whichever button called it. If coins cover the price (5200 coins
    /// for spinner 4 at 4500 leaves 700), it deducts the price, stores the unlock, refreshes the
    /// selection page and every SpinnerButtons, then shows a success popup and the new balance.
    /// Otherwise it shows the no-coins popup.
    /// </summary>
    public void BuySpin()
    {
        int index = currentSpinnerIndex;
        if (!isClickable())
            return;
        if (GameData.GetCoins() >= spinnerPrice[index])
        {
            GameData.SetCoins(GameData.GetCoins() - spinnerPrice[index]);
            // Collects the scene's buttons so each re-reads its lock state after the unlock below.
            SpinnerButtons[] sbAll = GameObject.FindObjectsOfType<SpinnerButtons>();
            GameData.SetIsSpinnerUnlockTo(index, "true");
            CheckSpinner();
            foreach (SpinnerButtons sb in sbAll)
            {
                sb.CheckLocks();
            }
            ShowPopUp(page_successfulUnlockSpinner);
            UpdateCurrency();
        }
        else
        {
            ShowPopUp(page_noCoinsAvailable);
            Debug.Log("No Coins Available");
        }
    }


    IEnumerator AnimateLoadingText()
    {
        yield return new WaitForSeconds(0);
        loadingText.text = "LOADING";
        string dots = "......";
        for (int i = 0; i < 4; i++)
        {
            loadingText.text = loadingText.text + dots.Substring(0, i);
            yield return new WaitForSeconds(0.05f);
        }
        StartCoroutine(AnimateLoadingText());
    }

    /// <summary>
    /// Keeps the banner and loading overlay up for a fixed 3 s, then hides the banner and loads the
    /// scene synchronously.
    /// </summary>
    IEnumerator LoadGame(string sceneName)
    {
        ShowBanner();
        backBtn.SetActive(false);
        loadingObj.SetActive(true);
        yield return new WaitForSeconds(3);
        HideBanner();
        SceneManager.LoadScene(sceneName);
    }

    public void YesExit()
    {
        Application.Quit();
    }
    /// <summary>
    /// Walks back one page by currentPage: Menu opens the exit popup, Exit closes it, Store returns
    /// to lastPage, and Settings and PlayerSelection return to the menu. Each hide is followed by a
    /// delayed show of the target page.
    /// </summary>
    public void OnBack()
    {
        if (!isClickable())
            return;

        switch (currentPage)
        {
            case "Exit":
                {
                    currentPage = "Menu";
                    HidePopUp(exitPage);
                    if (JAllCalls.instance)
                        JAllCalls.instance.HideAllHouseAds();
                    break;
                }
            case "Menu":
                {
                    currentPage = "Exit";
                    ShowPopUp(exitPage);
                    if (JAllCalls.instance)
                        JAllCalls.instance.ShowExitMoreGame1();
                    break;
                }

            case "Store":
                {
                    DeTweenStore();
                    // A lastPage other than Menu or PlayerSelection leaves only the store hidden.
                    switch (lastPage)
                    {
                        case "Menu":
                            {
                                Invoke("TweenMenu", 0.75f);
                                break;
                            }
                        case "PlayerSelection":
                            {
                                Invoke("TweenPlayerSelection", 0.75f);
                                break;
                            }
                    }
                    break;
                }
            case "Settings":
                {
                    DeTweenSettings();
                    Invoke("TweenMenu", 0.7f);
                    break;
                }
            case "PlayerSelection":
                {
                    DeTweenPlayerSelection();
                    Invoke("TweenMenu", 0.75f);
                    break;
                }
        }
    }

    /// <summary>
    /// Waits delay seconds and then sets the widget's Animator Index, so staggered shows and hides
    /// run as parallel coroutines.
    /// </summary>
    IEnumerator AnimateWithDelay(GameObject obj, float delay, int val)
    {
        yield return new WaitForSeconds(delay);
        AnimateTo(obj, val);
    }

    /// <summary>
    /// Needs an Animator with an integer parameter named Index on obj; 1 is used for shown and 0
    /// for hidden.
    /// </summary>
    void AnimateTo(GameObject obj, int val)
    {
        obj.GetComponent<Animator>().SetInteger("Index", val);
    }

    /// <summary>
    /// Instantiates the PopUp resource when sound is on, dims the background with fadeObj and
    /// scales obj to full size over 0.2 s.
    /// </summary>
    public void ShowPopUp(GameObject obj)
    {
        if (GameData.IsSoundOn())
            Instantiate(Resources.Load("PopUp"));
        fadeObj.SetActive(true);
        iTween.ScaleTo(obj, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.2, "delay", 0, "easeType", iTween.EaseType.easeInSine));
        if (JAllCalls.instance)
            JAllCalls.instance.ShowExitMoreGame1();
    }

    public void HidePopUp(GameObject obj)
    {
        fadeObj.SetActive(false);
        iTween.ScaleTo(obj, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.2, "delay", 0, "easeType", iTween.EaseType.easeInSine));
        if (JAllCalls.instance)
            JAllCalls.instance.HideAllHouseAds();
    }

    /// <summary>
    /// Instantiates the Button resource on every press when sound is on, even rejected ones. It
    /// then accepts only if 0.5 s have passed since the last accepted press: presses at 3.2, 3.5
    /// and 3.7 s give true, false, true. Time.time counts from app start, so presses in the first
    /// 0.5 s of a session are rejected.
    /// </summary>
    bool isClickable()
    {
        if (GameData.IsSoundOn())
            Instantiate(Resources.Load("Button"));
        if (Time.time >= clickTime + clickdelay)
        {
            clickTime = Time.time;
            return true;
        }
        return false;
    }

    public void SignIn()
    {
        if (JAllCalls.instance)
            JAllCalls.instance.SignInGoogle();
    }

    public void CallBackSignInFacebook()
    {

    }

    public void SignInGoogle()
    {
        if (JAllCalls.instance)
            JAllCalls.instance.SignInGoogle();
    }

    /// <summary>
    /// Swaps the sign-in icon to the sign-out sprite while connected, and back otherwise.
    /// </summary>
    public void CallBackSignInGoogle()
    {
        if (JAllCalls.instance)
        {
            if (JAllCalls.instance.IsConnectedWithGoogle())
                signInImage.sprite = signOutG;
            else
                signInImage.sprite = signInG;
        }
    }

    public void Rate()
    {
        Application.OpenURL("market://details?id=com.example.spinnerapp");
    }

    public void Share()
    {
        if (JFacebook.instance)
            JFacebook.instance.PostMsg();
    }

    void ShowCBigAd()
    {
        if (JAllCalls.instance)
            JAllCalls.instance.ShowBigAd();
    }

    public void OnLeaderBoard()
    {
        if (JAllCalls.instance)
            JAllCalls.instance.ShowLeaderboard();
    }

    public void OnShare()
    {
        if (JFacebook.instance)
            JFacebook.instance.PostMsg();
    }

    public void OnAchievements()
    {
        if (JAllCalls.instance)
            JAllCalls.instance.ShowAchievement();
    }

    public void MoreGames()
    {
        if (JAllCalls.instance)
            JAllCalls.instance.ShowMoreGames();
    }

    void ShowGPlus()
    {
        if (JAdController.instance)
        {
        }
    }

    void HideGPlus()
    {
    }

    void ShowBanner()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.ShowBanner();
        }
    }

    void HideBanner()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.HideBanner();
        }
    }

    /// <summary>
    /// With countSBig at 0 or at 4 and above, the big ad is requested; at 1 to 3, a menu ad is
    /// requested after a random delay of up to 0.45 s. So the first menu start and every start from
    /// the fifth on get the big ad.
    /// </summary>
    void ShowAdvanceAd()
    {
        if (countSBig == 0 || countSBig >= 4)
        {
            ShowCBigAd();
        }
        else
        {
            StartCoroutine(ShowAd("menu", 0f, 0.45f));
        }
        countSBig++;
    }

    /// <summary>
    /// Waits a random time between minRange and maxRange, then asks the scene's JAdController, if
    /// one exists, for the ad tagged at.
    /// </summary>
    IEnumerator ShowAd(string at, float minRange, float maxRange)
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(minRange, maxRange));
        if (FindObjectOfType<JAdController>())
            FindObjectOfType<JAdController>().ShowAd(at);
    }

    public void WatchVideoToGetCoins()
    {
        rewardType = "Coins";
        if (JAllCalls.instance)
            JAllCalls.instance.ShowRewardedVideo();
    }

    /// <summary>
    /// Resets watchCount so the callback chain counts from zero for this offer.
    /// </summary>
    public void WatchVideo3Times()
    {
        rewardType = "Coins3Times";
        watchCount = 0;
        if (JAllCalls.instance)
            JAllCalls.instance.ShowRewardedVideo();
    }

    public void WatchVideo5Time()
    {
        rewardType = "Coins5Times";
        watchCount = 0;
        if (JAllCalls.instance)
            JAllCalls.instance.ShowRewardedVideo();
    }

    public void WatchVideoValid()
    {
        rewardType = "ValidWatch";
        if (JAllCalls.instance)
            JAllCalls.instance.ShowRewardedVideo();
    }

    /// <summary>
    /// Time.time when the like page was opened; OnApplicationFocus compares against it.
    /// </summary>
    float nativeOutTime = 0;
    public void OnfacebookLike()
    {
        rewardType = "FBLike";
        Application.OpenURL("https://www.facebook.com/examplepage/");
        nativeOutTime = Time.time;
    }

    /// <summary>
    /// Grants 1500 coins only if focus returns at least 8 s after the page opened: opened at 20 s,
    /// back at 27 s gives nothing, back at 28 s gives coins. Either way the pending like reward is
    /// cleared.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        if (rewardType == "FBLike" && focus)
        {
            if(Time.time >= nativeOutTime + 8)
            {
                rewardType = string.Empty;
                GameData.SetCoins(GameData.GetCoins() + 1500);
                ShowPopUp(page_successfullyGetCoins);
            }
            else
            {
                rewardType = string.Empty;
            }
        }
    }

    /// <summary>
    /// Counts the callbacks already answered by showing another video in the multi-video offers.
    /// </summary>
    int watchCount = 0;
    /// <summary>
    /// Runs when a rewarded video finishes; pays out according to rewardType and always refreshes
    /// the coin label.
    /// </summary>
    public void OnCallBackVideo()
    {
        switch (rewardType)
        {
            case "Coins":
                {
                    GameData.SetCoins(GameData.GetCoins() + 1500);
                    ShowPopUp(page_successfullyGetCoins);
                    break;
                }
            // Callbacks arriving with watchCount 0, 1 and 2 each replay a video; the fourth
            // callback pays 1500, so four finished videos are needed.
            case "Coins3Times":
                {
                    if (watchCount >= 3)
                    {
                        rewardType = string.Empty;
                        GameData.SetCoins(GameData.GetCoins() + 1500);
                        ShowPopUp(page_successfullyGetCoins);
                    }
                    else
                    {
                        if(JAllCalls.instance)
                            JAllCalls.instance.ShowRewardedVideo();
                        watchCount++;
                    }
                    break;
                }
            // Same chain with a threshold of 5: the sixth finished video pays 4000.
            case "Coins5Times":
                {
                    if (watchCount >= 5)
                    {
                        GameData.SetCoins(GameData.GetCoins() + 4000);
                        ShowPopUp(page_successfullyGetCoins);
                        rewardType = string.Empty;
                    }
                    else
                    {
                        if (JAllCalls.instance)
                            JAllCalls.instance.ShowRewardedVideo();
                        watchCount++;
                    }
                    break;
                }
            case "ValidWatch":
                {
                    GameData.SetCoins(GameData.GetCoins() + 500);
                    ShowPopUp(page_successfullyGetCoins);
                    break;
                }
        }
        UpdateCurrency();
    }

    public Image SoundImage;
    public Image MusicImage;

    public Sprite soundOn;
    public Sprite soundOff;
    public Sprite musicOn;
    public Sprite musicOff;

    public void CheckSoundImage()
    {
        if(GameData.IsSoundOn())
        {
            SoundImage.sprite = soundOn;
        }
        else
        {
            SoundImage.sprite = soundOff;
        }
    }

    public void CheckMusicImage()
    {
        if (GameData.IsMusicOn())
        {
            MusicImage.sprite = musicOn;
        }
        else
        {
            MusicImage.sprite = musicOff;
        }
    }

    /// <summary>
    /// Only flips the stored setting and icon; sound effects check IsSoundOn each time they are
    /// spawned.
    /// </summary>
    public void SwitchSound()
    {
        if(GameData.IsSoundOn())
        {
            GameData.SetSoundTo("Off");
        }
        else
        {
            GameData.SetSoundTo("On");
        }
        CheckSoundImage();
    }


    /// <summary>
    /// Unlike sound, music also needs CheckBgMusic to enable or disable the playing AudioSource.
    /// </summary>
    public void SwitchMusic()
    {
        if (GameData.IsMusicOn())
        {
            GameData.SetMusicTo("Off");
        }
        else
        {
            GameData.SetMusicTo("On");
        }
        CheckMusicImage();
        CheckBgMusic();
    }

    public void OnCallBackSignWithGoogle()
    {

    }

    public void OnCallBackSignWithFacebook()
    {

    }

    public void OnWatchToGetCoins()
    {
        rewardType = "Coins";
        if (JAllCalls.instance)
            JAllCalls.instance.ShowRewardedVideo();
    }

    public void OnCallBackPurchasedItem(int itemNo)
    {
    }

    public void OnShop()
    {
    }
}
