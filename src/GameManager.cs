/*
 * Runs one round of the spinner scene: it spawns the player's spinner (and, in mode 3, a crowd of
 * AI copies at random spots), tracks the spin count against a target and the stored best, and
 * shows the result screen. Upgrades, rewards and scores are read from and written to GameData, and
 * every coin change is followed by UpdateCurrency so both coin texts agree. A result goes through
 * a ShowResult overload into ShowLevelComAd, which hides play content and schedules ad,
 * leaderboard and achievement calls. The player then collects coins or leaves, and LoadGame or
 * LoadMenu shows a loading screen for a few seconds before swapping scenes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
    /// <summary>
    /// Set at the end of Awake, so other scripts see it only after this scene's spinners exist.
    /// </summary>
    public static GameManager instance;
    public GameObject[] spinners;
    public Text coinsTxt_InGame, spinTxt_InGame, xType_InGame;
    [HideInInspector]
    public GameObject currentSpinner;

    private bool isUpgradeOpen;
    public GameObject fadeObjUpgrade;
    public GameObject upgradePanel;
    private float switchTime;
    public Text speedPriceText, greasePriceText;
    public Text swipe_LimitTxt;
    public int swipeLimit = 5;
    /// <summary>
    /// Base drag; each spinner index removes 0.01 from it, e.g. spinner 3 gets 0.35 - 0.03 = 0.32,
    /// so higher indexes coast longer.
    /// </summary>
    private float maxAngularDrag = 0.35f;
    /// <summary>
    /// Price per current upgrade level, e.g. speed level 2 costs 160 * 2 = 320 coins.
    /// </summary>
    public int speed_PriceVal = 160;
    public int grease_PriceVal = 140;

    public Image spinFillAmount;


    private bool isTargetReached;
    private bool isBeatScore;
    public GameObject scoreBeatObj;
    public GameObject effectObj;
    public GameObject targetReached;

    /// <summary>
    /// Spins needed to fill the target bar; set from the X multiplier by SetSpinsTarget.
    /// </summary>
    private int totalSpinToIncreaseX;

    /// <summary>
    /// One-shot guard so the result page is built only once per scene, even if several result calls
    /// arrive.
    /// </summary>
    private bool isPageThere;
    public GameObject levelComObj;

    /// <summary>
    /// Per-player spin counts; -1 means no result yet, and only slots 1 and 2 are read when
    /// deciding a winner.
    /// </summary>
    private int[] playersSpins = new int[] { -1, -1, -1 };
    private int lastPlayer;

    public Text player1SpinsText, player2SpinsText, winnerNameText;
    public Text sizeText, bestSizeText;
    public Text rewardTxt_N, spinTxt, bestTxt;
    [HideInInspector]
    public float currentSpin;
    /// <summary>
    /// Stops a second collect press from starting another coin animation.
    /// </summary>
    private bool isCollected;
    public GameObject coinsObjs;
    public GameObject coinsObjToMove;
    public Text coinsTxt;
    /// <summary>
    /// Counts coin sprites that finished their flight, each having added one coin.
    /// </summary>
    private int coinsGetCount;

    public GameObject pauseObj;
    public GameObject[] inGameContent;
    public SpriteRenderer[] spinner_allSprite;
    public GameObject loadingObj;
    public Text loadingText;
    /// <summary>
    /// Time of the last accepted click; isClickable compares it with clickdelay to debounce
    /// presses.
    /// </summary>
    private float clickTime;
    private float clickdelay = 0.5f;

    public GameObject _page_insufficentCoins, _page_successfullyGetCoins, _pageSuccessfullyUpgraded;

    private bool isIncreaseBySize;
    private int coinsEarned;

    /// <summary>
    /// To Load Spinners
    /// </summary>
    private void Awake() {
        // The scene music source starts off and is turned on only when the music setting allows
        // it.
        GetComponent<AudioSource>().enabled = false;
        if (GameData.IsMusicOn()) {
            GetComponent<AudioSource>().enabled = true;
        }
        // Mode 3 spawns a new copy of the selected spinner plus AI rivals; other modes just
        // activate the selected spinner already in the scene.
        if (GameData.GetMode() == 3) { // Is a Game With AI
            LoadMainPlayer();
            // Moves currentSpinner, which LoadMainPlayer has just set to the scene template, not
            // to the spawned copy.
            PositionToDifferentPlace();
            LoadAI();
        } else {
            spinners[GameData.GetSelectedSpinnerNo()].SetActive(true);
            spinners[GameData.GetSelectedSpinnerNo()].GetComponentInChildren<Rigidbody2D>().angularDrag = maxAngularDrag - GameData.GetSelectedSpinnerNo() * 0.01f;
            currentSpinner = spinners[GameData.GetSelectedSpinnerNo()];
        }
        // Assigned only after the spinners are built, so code run during spawning cannot reach
        // this manager through instance.
        instance = this;
        // SetSpinsTarget must run before any UpdateSpins call, since UpdateSpins divides by the
        // target it sets.
        SetSpinsTarget();
        UpdateCurrency();
        SetPrices_Upgrades();
    }

    public void LoadMainPlayer() {
        // Clones the selected scene template, so the template itself stays untouched and inactive.
        GameObject mySpinner = Instantiate(spinners[GameData.GetSelectedSpinnerNo()]);
        mySpinner.GetComponent<FidgetPlayer>().isAi = false;
        mySpinner.transform.parent = spinners[GameData.GetSelectedSpinnerNo()].transform.parent.transform;
        mySpinner.GetComponent<FidgetPlayer>().currentSize = 1;
        mySpinner.transform.localScale = spinners[GameData.GetSelectedSpinnerNo()].transform.localScale;
        // Every spawned spinner takes spinner 1's local position first; the anchored position
        // below then scatters it.
        mySpinner.transform.localPosition = spinners[1].transform.localPosition;
        // Integer Random.Range excludes the max, so x falls in -5300..4199 and y in -6300..4199.
        mySpinner.GetComponent<RectTransform>().anchoredPosition = new Vector2(Random.Range(-5300, 4200), Random.Range(-6300, 4200));
        mySpinner.SetActive(true);
        currentSpinner = spinners[GameData.GetSelectedSpinnerNo()];
    }
    /// <summary>
    /// To Load A AI for Same Game
    /// </summary>
    public void LoadOnePlayer() {
        // Integer Random.Range excludes the max, so the index is 1 to Length - 2: index 0 and the
        // last entry are never picked for AI.
        int spinnerNo = Random.Range(1, spinners.Length - 1);
        GameObject aiSpinner = Instantiate(spinners[spinnerNo]);
        aiSpinner.GetComponent<FidgetPlayer>().isAi = true;
        aiSpinner.transform.parent = spinners[spinnerNo].transform.parent.transform;
        aiSpinner.transform.localScale = spinners[spinnerNo].transform.localScale;
        aiSpinner.GetComponent<FidgetPlayer>().currentSize = 1;
        aiSpinner.transform.localPosition = spinners[1].transform.localPosition;
        aiSpinner.GetComponent<RectTransform>().anchoredPosition = new Vector2(Random.Range(-5300, 4200), Random.Range(-6300, 4200));
        // Names are drawn with repetition, so two AI spinners can share a name.
        aiSpinner.GetComponent<FidgetPlayer>().playerName.text = "" + GameData.names[Random.Range(0, GameData.names.Length)];
        // Size 0 to 49 is added to every scale axis and stored as currentSize, e.g. 20 grows a
        // unit-scale spinner to 21.
        int randomSize = Random.Range(0, 50);
        aiSpinner.transform.localScale = spinners[spinnerNo].transform.localScale + new Vector3(randomSize, randomSize, randomSize);
        aiSpinner.GetComponent<FidgetPlayer>().currentSize = randomSize;
        aiSpinner.SetActive(true);
    }

    /// <summary>
    /// To Load Multiple Spinners with all Positions.
    /// </summary>
    private void LoadAI() {
        Debug.Log("Loading AI");
        // Runs 11 times (0 through 10 inclusive), spawning 11 AI spinners.
        for (int i = 0; i <= 10; i++) {
            int spinnerNo = Random.Range(1, spinners.Length - 1);
            GameObject aiSpinner = Instantiate(spinners[spinnerNo]);
            aiSpinner.GetComponent<FidgetPlayer>().isAi = true;
            aiSpinner.transform.parent = spinners[spinnerNo].transform.parent.transform;
            aiSpinner.transform.localScale = spinners[spinnerNo].transform.localScale;
            // Unlike LoadOnePlayer, each AI keeps its own template's local position before being
            // scattered.
            aiSpinner.transform.localPosition = spinners[spinnerNo].transform.localPosition;
            aiSpinner.GetComponent<RectTransform>().anchoredPosition = new Vector2(Random.Range(-5300, 4200), Random.Range(-6300, 4200));
            aiSpinner.GetComponent<FidgetPlayer>().playerName.text = "" + GameData.names[Random.Range(0, GameData.names.Length)];
            int randomSize = Random.Range(0, 50);
            aiSpinner.transform.localScale = spinners[spinnerNo].transform.localScale + new Vector3(randomSize, randomSize, randomSize);
            aiSpinner.GetComponent<FidgetPlayer>().currentSize = randomSize;
            aiSpinner.SetActive(true);
        }
    }
    /// <summary>
    /// To Position Current Spinner Random.
    /// </summary>
    private void PositionToDifferentPlace() {
        currentSpinner.GetComponent<RectTransform>().anchoredPosition = new Vector2(Random.Range(-5300, 4200), Random.Range(-6300, 4200));
    }

    private void Start() {
        // Runs after every Awake in the scene, so GameData values set during Awake are already in
        // place.
        UpdateText();
        HideBanner();
    }

    /// <summary>
    /// To Show Upgrade Panel
    /// </summary>
    public void SwitchUpgradePanel() {
        // Ignores calls within half a second of switchTime, so a double tap cannot fire both
        // tweens.
        if (Time.time < switchTime + 0.5f) { return; }
        if (isUpgradeOpen) {
            // Closing slides the panel to local x -178; opening slides it back to 0, with the fade
            // overlay shown only while it is open.
            iTween.MoveTo(upgradePanel.gameObject, iTween.Hash("x", -178, "islocal", true,
                    "time", 0.35, "delay", 0, "easetype", iTween.EaseType.easeInBack));
            fadeObjUpgrade.SetActive(false);
            isUpgradeOpen = false;
        } else {
            iTween.MoveTo(upgradePanel.gameObject, iTween.Hash("x", 0, "islocal", true,
                    "time", 0.32, "delay", 0, "easetype", iTween.EaseType.easeInBack));
            fadeObjUpgrade.SetActive(true);
            isUpgradeOpen = true;
        }
    }

    private void SetPrices_Upgrades() {
        // Scenes without upgrade price texts leave here, which also skips applying the stored
        // upgrades to the spinner.
        if (!speedPriceText) { return; }
        int selected = GameData.GetSelectedSpinnerNo();
        // Shows level times base price, the same figure SpeedTheSpinner charges.
        speedPriceText.text = "" + speed_PriceVal * GameData.GetCurrentSpinnerSpeed(selected);
        greasePriceText.text = "" + grease_PriceVal * GameData.GetCurrentSpinnerGrease(selected);
        ApplySpinnerUpgradesVal();
    }
    /// <summary>
    /// To Speed The Spinner
    /// </summary>
    public void SpeedTheSpinner() {
        int selected = GameData.GetSelectedSpinnerNo();
        // The price uses the level before the purchase, so level 3 costs 160 * 3 = 480 and the
        // next one 640.
        int priceToPay = speed_PriceVal * GameData.GetCurrentSpinnerSpeed(selected);
        if (GameData.GetCoins() >= priceToPay) {
            Debug.Log("Speed To Next");
            // Level is raised before coins are taken; both go to GameData, then the price texts
            // are rebuilt with the new level.
            GameData.SetCurrentSpinnerSpeed(selected, GameData.GetCurrentSpinnerSpeed(selected) + 1);
            GameData.SetCoins(GameData.GetCoins() - priceToPay);
            ShowPopUp(_pageSuccessfullyUpgraded);
            UpdateCurrency();
            // Refreshes prices and reapplies upgrades to the selected spinner's physics.
            SetPrices_Upgrades();
        } else {
            Debug.Log("Need Coins");
            ShowPopUp(_page_insufficentCoins);
        }
    }
    /// <summary>
    /// To Grease The Spinner
    /// </summary>
    public void GreaseTheSpinner() {
        int selected = GameData.GetSelectedSpinnerNo();
        // Same pricing as speed, e.g. grease level 2 costs 140 * 2 = 280.
        int priceToPay = grease_PriceVal * GameData.GetCurrentSpinnerGrease(selected);
        if (GameData.GetCoins() >= priceToPay) {
            GameData.SetCurrentSpinnerGrease(selected, GameData.GetCurrentSpinnerGrease(selected) + 1);
            Debug.Log("Got Some");
            GameData.SetCoins(GameData.GetCoins() - priceToPay);
            UpdateCurrency();
            ShowPopUp(_pageSuccessfullyUpgraded);
            SetPrices_Upgrades();
        } else {
            Debug.Log("Need Coins");
            ShowPopUp(_page_insufficentCoins);
        }
    }
    /// <summary>
    /// Pushes the stored speed and grease levels into the SpinnerHandler on the selected spinner's
    /// Rigidbody2D object.
    /// </summary>
    public void ApplySpinnerUpgradesVal() {
        ApplySpeedVal();
        ApplyGreaseVal();
    }
    public void ApplySpeedVal() {
        int selected = GameData.GetSelectedSpinnerNo();
        // Targets the scene template at the selected index, not any clone spawned in mode 3.
        spinners[selected].GetComponentInChildren<Rigidbody2D>().GetComponent<SpinnerHandler>().AddUpgradeSpeed();
    }
    public void ApplyGreaseVal() {
        int selected = GameData.GetSelectedSpinnerNo();
        spinners[selected].GetComponentInChildren<Rigidbody2D>().GetComponent<SpinnerHandler>().AddUpgradeGrease();
    }

    /// <summary>
    /// To Update Text in Game
    /// </summary>
    public void UpdateSwipeLimit() {
        swipe_LimitTxt.text = "SWIPE :" + swipeLimit;
    }
    private void UpdateText() {
        coinsTxt_InGame.text = "" + GameData.GetCoins();
        coinsTxt.text = "" + GameData.GetCoins();
        // Spins are truncated for display, so 12.9 shows as 12.
        spinTxt_InGame.text = "" + (int)currentSpin;
        xType_InGame.text = GameData.GetXType() + "X";
    }

    /// <summary>
    /// To Update Spins In Game
    /// </summary>
    public void UpdateSpins() {
        // Only mode 1 tracks the spin target and best score live.
        if (GameData.GetMode() != 1) { return; }
        spinTxt_InGame.text = "" + (int)currentSpin;
        // Fill is spins over target, e.g. 30 spins with X = 2 (target 50) gives 0.6.
        spinFillAmount.fillAmount = currentSpin / totalSpinToIncreaseX;
        // Fires once per scene when spins reach the stored best; with a stored best of 0 this
        // happens on the first update.
        if (!isBeatScore) {
            if (currentSpin >= GameData.GetBestSpin()) {
                isBeatScore = true;
                LoadEffect();
                scoreBeatObj.SetActive(true);
            }
        }
        // Reaching fill 1 sets isTargetReached, which ShowResult later turns into a higher
        // multiplier.
        if (!isTargetReached) {
            if (spinFillAmount.fillAmount >= 1) {
                isTargetReached = true;
                targetReached.SetActive(true);
                LoadEffect();
            }
        }
    }
    private void LoadEffect() {
        effectObj.SetActive(true);
        // Audio inside the effect is only switched on here, never off, so it follows the sound
        // setting at the moment the effect first plays.
        AudioSource[] audioArray = effectObj.GetComponentsInChildren<AudioSource>();
        foreach (AudioSource source in audioArray) {
            if (GameData.IsSoundOn()) {
                source.enabled = true;
            }
        }
    }
    private void SetSpinsTarget() {
        // Target grows linearly with the multiplier, e.g. X = 4 needs 100 spins.
        totalSpinToIncreaseX = GameData.GetXType() * 25;
    }
    private void Update() {
    }

    /// <summary>
    /// To Know Result $ Show Winnings
    /// </summary>
    /// <param name="spins">Spins.</param>
    /// <param name="playerNo">Player no.</param>
    public void ShowResult(int spins, int playerNo) {
        // Records one player's spins; the winner page appears only once both slots 1 and 2 hold
        // values other than -1.
        playersSpins[playerNo] = spins;
        if (playersSpins[1] != -1 && playersSpins[2] != -1) {
            ShowWinnings();
        }
    }
    private void ShowWinnings() {
        if (isPageThere) {
            return;
        }
        HideInGameContent();
        isPageThere = true;
        player1SpinsText.text = "" + playersSpins[1];
        player2SpinsText.text = "" + playersSpins[2];
        winnerNameText.text = "" + GetWinnerName();
        levelComObj.SetActive(true);
        ShowLevelComAd();
    }
    private string GetWinnerName() {
        // Equal counts give a tie; otherwise the higher count wins.
        if (playersSpins[1] == playersSpins[2]) {
            return "TIE";
        } else if (playersSpins[1] > playersSpins[2]) {
            return "PLAYER 1";
        } else {
            return "PLAYER 2";
        }
    }

    /// <summary>
    /// To Check Size And Show Result
    /// </summary>
    /// <param name="currentSize">Current size.</param>
    public void ShowResult(int currentSize) {
        sizeText.text = "" + currentSize;
        // Ties also rewrite the best, which leaves it unchanged.
        if (currentSize >= GameData.GetBestSize()) {
            GameData.SetBestSize(currentSize);
        }
        bestSizeText.text = "" + GameData.GetBestSize();
        levelComObj.SetActive(true);
        ShowLevelComAd();
    }

    /// <summary>
    /// To Know Result And Show Result
    /// </summary>
    public void ShowResult() {
        if (isPageThere) {
            return;
        }
        isPageThere = true;
        // Spins are truncated once here and reused for reward, display and best score.
        int spinsSoFar = (int)currentSpin;
        rewardTxt_N.text = "" + spinsSoFar + "X" + GameData.GetXType();
        // Coins are spins times the multiplier, e.g. 40 spins at X = 3 earn 120, shown as "40X3".
        coinsEarned = spinsSoFar * GameData.GetXType();
        spinTxt.text = "" + spinsSoFar;
        // The multiplier rises after coinsEarned has been computed, so it affects the next round,
        // not this reward.
        if (isTargetReached) {
            GameData.SetXType(GameData.GetXType() + 1);
        }
        if (GameData.GetBestSpin() <= spinsSoFar) {
            GameData.SetBestSpin(spinsSoFar);
        }
        bestTxt.text = "BEST:" + GameData.GetBestSpin();
        levelComObj.SetActive(true);
        ShowLevelComAd();
    }
    /// <summary>
    /// To ShowLevelComAd
    /// </summary>
    private void ShowLevelComAd() {
        // Plays the completion sound only when sound is on and the result object carries an
        // AudioSource.
        if (GameData.IsSoundOn() && levelComObj.GetComponent<AudioSource>()) {
            levelComObj.GetComponent<AudioSource>().enabled = true;
        }
        HideInGameContent();
        // The ad is shown after a random 0.45 to 0.65 second wait, and the same range is passed on
        // to the ad call.
        StartCoroutine(ShowAd("levelCom", .45f, .65f));
        // Invoked by name, so renaming SubmitScoreToLead silently stops leaderboard submission.
        Invoke("SubmitScoreToLead", 0.25f);
        UnLockAch();
        ChangeCBannerPos("Com");
        ShowCBannerAd();
        ShowBanner();
    }

    /// <summary>
    /// To Collect Coins
    /// </summary>
    public void OnCollectAndTryAgain() {
        // Mode 3 starts a reload but does not return, so it also goes on to collect and animate
        // coins below.
        if (GameData.GetMode() == 3) {
            StartCoroutine(LoadGame());
        }
        // Mode 2 reloads without paying out coins.
        if (GameData.GetMode() == 2) {
            StartCoroutine(LoadGame());
            return;
        }
        if (isCollected) { return; }
        isCollected = true;
        // Coins are paid one at a time as each animated coin arrives, through GiveCoinsBy1.
        AnimateCoins();


    }
    public void AnimateCoins() {
        StartCoroutine(AnimateWithMoveCoins());
    }
    /// <summary>
    ///  To Animate Coins
    /// </summary>
    /// <returns>The with move coins.</returns>
    IEnumerator AnimateWithMoveCoins() {
        yield return new WaitForSeconds(0f);
        // Spawns one coin sprite per earned coin, so a large reward creates many objects at once.
        for (int i = 0; i < coinsEarned; i++) {
            GameObject coinsOBJ = Instantiate(coinsObjs);
            coinsOBJ.transform.parent = coinsObjs.transform.parent.transform;
            coinsOBJ.transform.localPosition = coinsObjs.transform.localPosition + new Vector3(Random.Range(10, -10), 0, 0);
            coinsOBJ.transform.localScale = coinsObjs.transform.localScale;
            StartCoroutine(MoveWithDelay(coinsOBJ));
        }
    }
    IEnumerator MoveWithDelay(GameObject obj) {
        // A random 0.15 to 0.35 second start stagger keeps the coins from moving as one clump.
        yield return new WaitForSeconds(Random.Range(.15f, .35f));
        obj.SetActive(true);
        // On arrival iTween calls GiveCoinsBy1 by name on this object, which is why that private
        // method must keep its name.
        iTween.MoveTo(obj.gameObject, iTween.Hash("x", coinsObjToMove.transform.localPosition.x, "y", coinsObjToMove.transform.localPosition.y, "islocal", true,
            "time", Random.Range(.35f, .85f), "delay", 0.2f, "easetype", iTween.EaseType.easeInExpo, "onComplete", "GiveCoinsBy1", "oncompletetarget", this.gameObject));

    }
    /// <summary>
    /// Called once per finished coin tween; each call adds exactly one coin to the saved total.
    /// </summary>
    private void GiveCoinsBy1() {
        Debug.Log("Incremanting");
        GameData.SetCoins(GameData.GetCoins() + 1);
        UpdateCurrency();
        coinsGetCount++;
        coinsTxt.text = "" + GameData.GetCoins();
        if (coinsTxt_InGame) {
            coinsTxt_InGame.text = "" + GameData.GetCoins();
        }
        // Reload starts once the arrived count reaches the truncated spin count, not coinsEarned,
        // and every later arrival starts LoadGame again.
        if (coinsGetCount >= (int)currentSpin) {
            StartCoroutine(LoadGame());
        }
    }
    /// <summary>
    /// To ReloadGame
    /// </summary>
    private void ReloadGame() {
        Debug.Log("Reloading Game");
        SceneManager.LoadScene("InGame");
    }

    /// <summary>
    /// To Go Home at Result Screen
    /// </summary>
    public void OnHomeAtCom() {
        if (GameData.GetMode() == 1) {
            // Mode 1 pays the whole reward at once when going home instead of through the coin
            // animation.
            GameData.SetCoins(GameData.GetCoins() + coinsEarned);
            StartCoroutine(LoadMenu());
        } else {
            StartCoroutine(LoadMenu());
        }
    }
    /// <summary>
    ///  To Show Or Hide Pause Page
    /// </summary>
    public void ShowPausePage() {
        // Time scale 0 freezes physics and every WaitForSeconds in this class until it is reset to
        // 1.
        Time.timeScale = 0;
        pauseObj.SetActive(true);
        HideInGameContent();
    }
    public void HidePausePage() {
        Debug.Log("Hideing");
        Time.timeScale = 1;
        pauseObj.SetActive(false);
        ShowInGameContent();
    }
    /// <summary>
    /// OnHome At Pause
    /// </summary>
    public void OnHomeAtPause() {
        // Time must be restored first, or LoadMenu's scaled wait would never finish and the scene
        // would not change.
        Time.timeScale = 1;
        StartCoroutine(LoadMenu());
    }
    /// <summary>
    /// Retry At Pause
    /// </summary>
    public void OnRetryAtPause() {
        Time.timeScale = 1;
        StartCoroutine(LoadGame());
    }
    /// <summary>
    /// To Hide InGame Content
    /// </summary>
    public void HideInGameContent() {
        // Disables listed UI objects and hides the listed spinner sprites so overlays draw
        // cleanly; ShowInGameContent undoes both.
        foreach (GameObject contentObj in inGameContent) {
            contentObj.SetActive(false);
        }
        foreach (SpriteRenderer spinSprite in spinner_allSprite) {
            spinSprite.enabled = false;
        }
    }
    /// <summary>
    /// To Show InGame Content
    /// </summary>
    public void ShowInGameContent() {
        foreach (GameObject contentObj in inGameContent) {
            contentObj.SetActive(true);
        }
        foreach (SpriteRenderer spinSprite in spinner_allSprite) {
            spinSprite.enabled = true;
        }
    }
    /// <summary>
    /// To Animate Loading Text
    /// </summary>
    /// <returns>The loading text.</returns>
    IEnumerator AnimateLoadingText() {
        yield return new WaitForSeconds(0f);
        loadingText.text = "LOADING";
        // Each pass appends 0, 1, 2, then 3 dots, so the text grows to "LOADING" followed by six
        // dots over about 0.2 seconds.
        string dots = "......";
        for (int i = 0; i < 4; i++) {
            loadingText.text = loadingText.text + dots.Substring(0, i);
            yield return new WaitForSeconds(0.05f);
        }
        // Starts a fresh copy of itself, so the animation loops until the scene changes.
        StartCoroutine(AnimateLoadingText());
    }
    /// <summary>
    /// Load Game
    /// </summary>
    /// <returns>The load game.</returns>
    IEnumerator LoadGame() {
        if (JAllCalls.instance) {
            JAllCalls.instance.HideAllHouseAds();
        }
        // The banner stays up during the five-second load and is hidden just before the scene
        // reloads.
        ShowBanner();
        HideInGameContent();// to free space
        levelComObj.SetActive(false);
        pauseObj.SetActive(false);
        loadingObj.SetActive(true);
        StartCoroutine(AnimateLoadingText());
        yield return new WaitForSeconds(5f);
        HideBanner();
        // Reloads whichever scene is active, unlike ReloadGame, which always loads "InGame".
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    /// <summary>
    /// Load Menu
    /// </summary>
    /// <returns>The load menu.</returns>
    IEnumerator LoadMenu() {
        if (JAllCalls.instance) {
            JAllCalls.instance.HideAllHouseAds();
        }
        HideInGameContent();
        levelComObj.SetActive(false);
        pauseObj.SetActive(false);
        loadingObj.SetActive(true);
        StartCoroutine(AnimateLoadingText());
        // Uses scaled time, so it needs Time.timeScale above 0 to finish.
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene("Menu");
    }
    private bool isClickable() {
        if (GameData.IsSoundOn()) {
            // The click sound plays on every call, even when the click is then rejected by the
            // delay.
            Instantiate(Resources.Load("Button"));
        }
        // Accepts a click only if at least clickdelay (0.5 s) has passed since the last accepted
        // one.
        if (Time.time >= clickTime + clickdelay) {
            clickTime = Time.time;
            return true;
        } 
        return false;
    }

    /// <summary>
    /// To Enable Object After 20 Seconds
    /// </summary>
    /// <param name="obj">Object.</param>
    public void EnableBy20Sec(GameObject obj) {
        // Hides the object at once; EnableAfter20Sec turns it back on after 20 scaled seconds.
        obj.SetActive(false);
        StartCoroutine(EnableAfter20Sec(obj));
    }
    IEnumerator EnableAfter20Sec(GameObject obj) {
        yield return new WaitForSeconds(20f);
        obj.SetActive(true);
    }
    public void OnWatchAtUpgrade() {
        // rewardType is set before the video starts so OnCallBackVideo can tell which reward to
        // grant.
        rewardType = "AtUpgradeCoins";
        if (JAllCalls.instance) {
            JAllCalls.instance.ShowRewardedVideo();
        }
    }

    /// <summary>
    /// To Show Ad's
    /// </summary>
    private void ShowCBannerAd() {
        if (JAllCalls.instance) {
            JAllCalls.instance.ShowBannerAd();
        }
    }
    public void ShowLeaderboard() {
        if (JAllCalls.instance) {
            JAllCalls.instance.ShowLeaderboard();
        }
    }
    public void ShowAchivments() {
        if (JAllCalls.instance) {
            JAllCalls.instance.ShowAchievement();
        }
    }

    /// <summary>
    /// To Show More Games, Rate Us, Facebook Pages
    /// </summary>
    public void Rate() {
        Application.OpenURL("market://details?id=com.examplestudio.fidgetspinnerwithfriend");
    }
    public void FacebookLike() {
        Application.OpenURL("https://www.facebook.com/Example-Studio-Page/");
    }
    public void Share() {
        if (JFacebook.instance) {
            JFacebook.instance.PostMsg();
        }
    }
    public void MoreGames() {
        if (JAllCalls.instance) {
            JAllCalls.instance.ShowMoreGames();
        }
    }

    /// <summary>
    /// To Change Banner Position
    /// </summary>
    /// <param name="type">Type.</param>
    private void ChangeCBannerPos(string type) {
        if (!JAllCalls.instance) { return; }
        switch (type) {
            case "Fail":
                break;
            case "Com":
                break;
        }
    }
    /// <summary>
    /// To Show And Hide Banners
    /// </summary>
    private void ShowBanner() {
        if (JAllCalls.instance) {
            JAllCalls.instance.ShowBanner();
        }
    }

    private void HideBanner() {
        if (JAllCalls.instance) {
            JAllCalls.instance.HideBanner();
        }
    }

    /// <summary>
    /// SubmitScoreToLead
    /// </summary>
    private void SubmitScoreToLead() {
        if (JAllCalls.instance) {
            JAllCalls.instance.SubmitScore(GameData.GetBestSpin());
        }
    }
    /// <summary>
    /// To UnLock Achievment
    /// </summary>
    private void UnLockAch() {
        if (JAllCalls.instance) {
            // Picks an achievement index from 0 to 4, since the integer max is excluded.
            JAllCalls.instance.UnlockAchievment(Random.Range(0, 5));
        }
    }
    private void ShowGPlus() {
    }
    private void HideGPlus() {
    }

    private IEnumerator ShowAd(string at, float minRange, float maxRange) {
        // Waits a random time within the range before asking for the ad at the given placement.
        yield return new WaitForSeconds(Random.Range(minRange, maxRange));
        if (JAllCalls.instance) {
            JAllCalls.instance.ShowAdAt(at, minRange, maxRange);
        }
    }

    public void WatchToIncreaseWhaleSize() {
        // "WhaleSize" has no case in OnCallBackVideo, so finishing this video only clears
        // rewardType.
        rewardType = "WhaleSize";
        if (JAllCalls.instance) {
            JAllCalls.instance.ShowRewardedVideo();
        }
    }

    public void WatchToGetCoinsAtResult() {
        rewardType = "CoinsAtResult";
        if (JAllCalls.instance) {
            JAllCalls.instance.ShowRewardedVideo();
        }
    }

    public void WatchToGetCoins() {
        rewardType = "Coins";
        if (JAllCalls.instance) {
            JAllCalls.instance.ShowRewardedVideo();
        }
    }

    public void UpdateCurrency() {
        // Each text is checked first because not every scene assigns both.
        if (coinsTxt) {
            coinsTxt.text = "" + GameData.GetCoins();
        }
        if (coinsTxt_InGame) {
            coinsTxt_InGame.text = "" + GameData.GetCoins();
        }
    }

    private string rewardType = "";
    public void OnCallBackVideo() {
        // Result videos give 100 coins; "Coins" and "AtUpgradeCoins" give 200 and show the success
        // popup.
        switch (rewardType) {
            case "CoinsAtResult":
                GameData.SetCoins(GameData.GetCoins() + 100);
                UpdateCurrency();
                break;
            case "Coins":
            case "AtUpgradeCoins":
                GameData.SetCoins(GameData.GetCoins() + 200);
                UpdateCurrency();
                ShowPopUp(_page_successfullyGetCoins);
                break;
        }
        // Cleared after every callback, so a repeated callback without a new request grants
        // nothing.
        rewardType = "";
    }

    public void ShowPopUp(GameObject obj) {
        if (GameData.IsSoundOn()) {
            Instantiate(Resources.Load("PopUp"));
        }
        HideInGameContent();
        // Pops the page in by tweening its scale to 1; HidePopUp shrinks it back to 0 and restores
        // play content.
        iTween.ScaleTo(obj, iTween.Hash("x", 1, "y", 1, "z", 1,
                "time", .2, "delay", 0, "easeType", iTween.EaseType.easeInSine));
    }
    public void HidePopUp(GameObject obj) {
        ShowInGameContent();
        iTween.ScaleTo(obj, iTween.Hash("x", 0, "y", 0, "z", 0,
                "time", 0.2, "delay", 0, "easeType", iTween.EaseType.easeInSine));
    }

    public void OnWatchToGetCoins() {
        rewardType = "Coins";
        if (JAllCalls.instance) {
            JAllCalls.instance.ShowRewardedVideo();
        }
    }
}
