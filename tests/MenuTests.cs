/*
 * Drives the menu through a Game harness with scripted steps, then checks what the player would
 * see and what is saved. The steps are calls, waits, key presses and focus changes, and the checks
 * cover shown objects, texts, sprites, saved GameData values, the scene name and the log. Each
 * test builds its own Game in a using block, so it is disposed when the test ends. Waits let timed
 * transitions finish before the assertions run, and coin totals start from the 500 coins a fresh
 * game shows.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Counts the log's rewarded-video lines: splitting on the marker gives one more piece than
    /// there are matches, so a log holding it twice splits into 3 pieces and returns 2.
    /// </summary>
    static int RewardedVideos(Game game)
    {
        return game.Log.Split("AppLovin: rewarded video shown").Length - 1;
    }

    [Fact]
    public void MenuOpensWithItemsCoinsMusicAndTheAdvanceAd()
    {
        using Game game = new Game();
        Assert.True(game.Shown("spinner_Menu"));
        Assert.True(game.Shown("playBtn_menu"));
        Assert.False(game.Shown("settings_Panel"));
        Assert.Equal("500", game.Text("currencyText"));
        Assert.True(game.Find("Menu").GetComponent<AudioSource>().enabled);
        game.Do("wait 20");
        game.Play("OnPlaySingle");
        // Returning home from a paused game must put the Menu scene back and log an interstitial.
        game.Do("GameManager.OnHomeAtPause", "wait 4");
        Assert.Equal("Menu", Engine.sceneName);
        Assert.Contains("AppLovin: interstitial shown", game.Log);
    }

    [Fact]
    public void SettingsSwitchSoundAndMusicWhichStaySwitched()
    {
        using Game game = new Game();
        game.Do("Menu.OnSettingsClick", "wait 2");
        Assert.True(game.Shown("settings_Panel"));
        game.Do("Menu.SwitchSound", "Menu.SwitchMusic");
        Assert.Equal("soundOff", game.Find("SoundImage").GetComponent<Image>().sprite.name);
        Assert.False(game.Find("Menu").GetComponent<AudioSource>().enabled);
        // The icon and the disabled menu music must survive the restart, which shows the switches
        // are saved rather than held in memory.
        game.Restart();
        Assert.Equal("musicOff", game.Find("MusicImage").GetComponent<Image>().sprite.name);
        Assert.False(game.Find("Menu").GetComponent<AudioSource>().enabled);
        // Switching music a second time turns the menu AudioSource back on.
        game.Do("Menu.OnSettingsClick", "wait 2", "Menu.SwitchMusic", "Menu.OnBack", "wait 2");
        Assert.True(game.Find("Menu").GetComponent<AudioSource>().enabled);
        Assert.False(game.Shown("settings_Panel"));
        Assert.True(game.Shown("playBtn_menu"));
    }

    [Fact]
    public void ChoosingASpinnerShowsLockPriceAndPicture()
    {
        using Game game = new Game();
        game.Do("Menu.OnPlayAtMenu", "wait 3", "Menu.OnPreSpinner", "wait 1");
        Assert.Equal("spinner1", game.Find("player_Image").GetComponent<Image>().sprite.name);
        Assert.True(game.Shown("play_P"));
        Assert.False(game.Shown("lockObj"));
        // Two steps forward from spinner1 land on spinner3, which is still locked, so its price
        // shows and play_P is hidden.
        game.Do("Menu.OnNextSpinner", "Menu.OnNextSpinner", "wait 1");
        Assert.Equal("spinner3", game.Find("player_Image").GetComponent<Image>().sprite.name);
        Assert.Equal("dots3", game.Find("playerDot_Image").GetComponent<Image>().sprite.name);
        Assert.True(game.Shown("lockObj"));
        Assert.Equal("4000", game.Text("priceText_Spinner"));
        Assert.False(game.Shown("play_P"));
    }

    [Fact]
    public void BuyingASpinnerTakesItsPriceOrShowsTheNoCoinsPage()
    {
        using Game game = new Game();
        // One step forward selects spinner 2, and the 500 starting coins can't pay for it.
        game.Do("Menu.OnPlayAtMenu", "wait 3", "Menu.OnNextSpinner", "Menu.BuySpin", "wait 1");
        Assert.True(game.Shown("page_noCoinsAvailable"));
        Assert.False(GameData.IsSpinnerUnlock(2));
        GameData.SetCoins(5000);
        game.Do("Menu.HidePopUp page_noCoinsAvailable", "wait 1", "Menu.BuySpin", "wait 1");
        // 5000 coins minus the price leaves 2000, so this spinner costs 3000.
        Assert.Equal(2000, GameData.GetCoins());
        Assert.True(GameData.IsSpinnerUnlock(2));
        Assert.True(game.Shown("page_successfulUnlockSpinner"));
        Assert.False(game.Shown("lockObj"));
        Assert.True(game.Shown("play_P"));
        // The store button for the same spinner switches to its play state too.
        Assert.True(game.Find("SpinnerButton2").GetComponent<SpinnerButtons>().playBtn.activeSelf);
    }

    [Fact]
    public void GamesStartAloneWithAFriendAgainstTheComputerAndFromTheStore()
    {
        using Game game = new Game();
        // Each mode should show loadingObj after 1 second and reach its own scene after 3 more;
        // pausing and going home resets the menu for the next pass.
        foreach ((string how, string scene) in new[] { ("OnPlaySingle", "InGame"), ("OnPlayWithFriend", "InGame2"), ("OnPlayWithAI", "InGame3") })
        {
            game.Do("Menu.OnPlayAtMenu", "wait 3", "Menu." + how, "wait 1");
            Assert.True(game.Shown("loadingObj"));
            game.Do("wait 3");
            Assert.Equal(scene, Engine.sceneName);
            game.Do("GameManager.OnHomeAtPause", "wait 4");
        }
        // Starting from the store button of spinner 1 loads InGame3 and records spinner 1 as the
        // selected one.
        game.Do("Menu.OnPlayAtMenu", "wait 3", "Menu.OnShopAtPS", "wait 2", "SpinnerButton1.OnGo", "wait 4");
        Assert.Equal("InGame3", Engine.sceneName);
        Assert.Equal(1, GameData.GetSelectedSpinnerNo());
    }

    [Fact]
    public void BackAndEscapeWalkThePagesToTheExitPageAndQuit()
    {
        using Game game = new Game();
        // Escape on the spinner page goes back to the main menu, and a second Escape opens both
        // exit pages.
        game.Do("Menu.OnPlayAtMenu", "wait 3", "key Escape", "wait 2");
        Assert.True(game.Shown("playBtn_menu"));
        Assert.False(game.Shown("play_P"));
        game.Do("key Escape", "wait 1");
        Assert.True(game.Shown("exitPage"));
        Assert.True(game.Shown("exit1Page"));
        game.Do("Menu.OnBack", "wait 1");
        Assert.False(game.Shown("exitPage"));
        Assert.False(game.Shown("exit1Page"));
        // Escape reopens the exit pages, and YesExit sets Engine.quit.
        game.Do("key Escape", "wait 1", "Menu.YesExit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void TheStorePageShowsEachSpinnerAndGoesBack()
    {
        using Game game = new Game();
        game.Do("Menu.OnPlayAtMenu", "wait 3", "Menu.OnShopAtPS", "wait 2");
        Assert.True(game.Shown("panelT_Store"));
        Assert.False(game.Shown("play_P"));
        // Spinner 1 is owned and shows play, while spinner 5 is locked at 5000.
        Assert.True(game.Find("SpinnerButton1").GetComponent<SpinnerButtons>().playBtn.activeSelf);
        Assert.True(game.Find("SpinnerButton5").GetComponent<SpinnerButtons>().lockBtn.activeSelf);
        Assert.Equal("5000", game.Find("SpinnerButton5").GetComponent<SpinnerButtons>().priceTextLock.text);
        game.Do("Menu.OnBack", "wait 2");
        Assert.False(game.Shown("panelT_Store"));
        Assert.True(game.Shown("play_P"));
    }

    [Fact]
    public void RewardedVideosPayByRewardType()
    {
        using Game game = new Game();
        // 500 + 1500 = 2000, and both the saved coins and the currency text show the new total.
        game.Do("Menu.WatchVideoToGetCoins", "wait 1");
        Assert.Equal(2000, GameData.GetCoins());
        Assert.Equal("2000", game.Text("currencyText"));
        Assert.True(game.Shown("page_successfullyGetCoins"));
        // Adds another 1500 (2000 to 3500), and by this point five rewarded videos have been
        // logged.
        game.Do("Menu.WatchVideo3Times", "wait 1");
        Assert.Equal(3500, GameData.GetCoins());
        Assert.Equal(5, RewardedVideos(game));
        // Pays 500 (3500 to 4000).
        game.Do("Menu.WatchVideoValid", "wait 1");
        Assert.Equal(4000, GameData.GetCoins());
        // Pays 4000 (4000 to 8000) and adds seven more rewarded-video lines (5 to 12).
        game.Do("Menu.WatchVideo5Time", "wait 1");
        Assert.Equal(8000, GameData.GetCoins());
        Assert.Equal(12, RewardedVideos(game));
        // Pays 1500 (8000 to 9500).
        game.Do("Menu.OnWatchToGetCoins", "wait 1");
        Assert.Equal(9500, GameData.GetCoins());
    }

    [Fact]
    public void FacebookLikePaysOnlyWhenBackAfterEightSeconds()
    {
        using Game game = new Game();
        // Losing focus and coming back after 5 seconds leaves the coins at 500.
        game.Do("Menu.OnfacebookLike", "focus false", "wait 5", "focus true");
        Assert.Equal(500, GameData.GetCoins());
        // Coming back after 9 seconds pays 1500 (500 to 2000), and the page URL appears in the
        // log.
        game.Do("Menu.OnfacebookLike", "focus false", "wait 9", "focus true");
        Assert.Equal(2000, GameData.GetCoins());
        Assert.Contains("Open URL: https://www.facebook.com/examplepage/", game.Log);
    }
}
