/*
 * Drives the whole game through Game commands and checks the ad, sign-in, sharing, rating,
 * house-ad and purchase paths by the text they log and the pages they show. The services answer at
 * once, so their results appear in Game.Log. ServerAnswer lets a test replace the server config
 * that is read at start, and Interstitials counts ads by their log line.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdsTests
{
    static int Interstitials(Game game)
    {
        // Splitting on the line leaves one more piece than there are matches: two shown ads give
        // three pieces, so the result is 2.
        return game.Log.Split("AppLovin: interstitial shown").Length - 1;
    }

    static string ServerAnswer(string text)
    {
        // A fixed temp file, whose file URI Game passes to Host.Start as the config address.
        string file = Path.Combine(Path.GetTempPath(), "fidget-server-answer.xml");
        File.WriteAllText(file, text);
        return new Uri(file).AbsoluteUri;
    }

    [Fact]
    public void GoogleSignInLeaderboardAchievementsShareRateAndMoreGames()
    {
        using Game game = new Game();
        Assert.Equal("signInG", game.Find("signInImage").GetComponent<Image>().sprite.name);
        // Signing in calls back and turns the button's sprite into the sign-out one.
        game.Do("Menu.SignIn");
        Assert.Equal("signOutG", game.Find("signInImage").GetComponent<Image>().sprite.name);
        game.Play("OnPlaySingle");
        // Five swipes and a 40 s wait end the round, so the Menu's leaderboard shows this round's
        // best and an unlocked achievement.
        game.Do("swipe 300", "swipe 300", "swipe 300", "swipe 300", "swipe 300", "wait 40", "GameManager.OnHomeAtCom", "wait 4");
        game.Do("Menu.OnLeaderBoard", "Menu.OnAchievements");
        Assert.Contains("Leaderboard LEADERBOARD_ID: best " + GameData.GetBestSpin(), game.Log);
        Assert.Contains("Achievements unlocked: ACHIEVEMENT_ID_", game.Log);
        // The first share only logs in to Facebook; the post comes from the second share.
        game.Do("Menu.OnShare");
        Assert.Contains("Facebook: logged in", game.Log);
        Assert.DoesNotContain("Facebook post", game.Log);
        game.Do("Menu.OnShare", "Menu.Rate", "Menu.MoreGames");
        Assert.Contains("Facebook post: Fidget Spinner", game.Log);
        game.Do("Ads.LoadUserData");
        Assert.Equal("profile large", JFacebook.instance._UserProfileImage.name);
        Assert.Contains("Open URL: market://details?id=com.example.spinnerapp", game.Log);
        Assert.True(game.Shown("moregamePage"));
    }

    [Fact]
    public void HouseAdsGetTheirIconsOpenTheirLinksAndShowOnExitAndAsTheBigAd()
    {
        using Game game = new Game();
        Assert.Equal("placeholder.jpg", game.Find("BigAdIcon").GetComponent<Image>().sprite.name);
        game.Do("Menu.MoreGames", "press MoreGameIcon3");
        Assert.Contains("Open URL: market://details?id=com.example.carracing", game.Log);
        game.Do("key Escape", "wait 1", "press ExitGameIcon");
        Assert.True(game.Shown("exitPage"));
        Assert.Contains("Open URL: market://details?id=com.example.busparking", game.Log);
        game.Do("key Escape", "wait 1");
        // The big ad stays hidden through four returns from a game to the Menu and shows after the
        // last one; Game resets Menu.countSBig, so the count starts fresh.
        for (int open = 2; open <= 5; open++)
        {
            Assert.False(game.Shown("bigAdPage"));
            game.Play("OnPlaySingle");
            game.Do("GameManager.OnHomeAtPause", "wait 4");
        }
        Assert.True(game.Shown("bigAdPage"));
    }

    [Fact]
    public void EachPagesAdFollowsTheConfigNoMoreOftenThanItsTimeGap()
    {
        using Game game = new Game();
        // Opening the play page right away shows no interstitial; after 20 s more, the same page
        // shows one.
        game.Do("Menu.OnPlayAtMenu", "wait 5");
        Assert.Equal(0, Interstitials(game));
        game.Do("key Escape", "wait 20", "Menu.OnPlayAtMenu", "wait 5");
        Assert.Contains("Showing Applovin", game.Log);
        Assert.Equal(1, Interstitials(game));
        // The store page shows no ad this soon after, but it does after another 20 s.
        game.Do("Menu.OnShopAtPS", "wait 3");
        Assert.True(game.Shown("panelT_Store"));
        Assert.Equal(1, Interstitials(game));
        game.Do("Menu.OnBack", "wait 20", "Menu.OnShopAtPS", "wait 3");
        Assert.Equal(2, Interstitials(game));
    }

    [Fact]
    public void TheDefaultConfigServesWhenTheAnswerIsNotOne()
    {
        using Game game = new Game(ServerAnswer("<html>Not Found</html>"));
        Assert.Equal("placeholder.jpg", game.Find("BigAdIcon").GetComponent<Image>().sprite.name);
        game.Do("Menu.MoreGames");
        Assert.True(game.Shown("moregamePage"));
    }

    [Fact]
    public void NoAdsAndNoHouseAdsWhenTheConfigTurnsThemOff()
    {
        // Turns canShowAds and showMoreGames off in a copy of the bundled config.
        string config = File.ReadAllText(Path.Combine(Host.DataFolder, "ServerXML.xml"))
            .Replace("<canShowAds>1</canShowAds>", "<canShowAds>0</canShowAds>").Replace("<showMoreGames>1</showMoreGames>", "<showMoreGames>0</showMoreGames>");
        using Game game = new Game(ServerAnswer(config));
        game.Do("wait 20", "Menu.OnPlayAtMenu", "wait 5");
        Assert.Equal(0, Interstitials(game));
        game.Do("Menu.MoreGames");
        Assert.False(game.Shown("moregamePage"));
        // With the page turned off, MoreGames opens the more-games address instead.
        Assert.Contains("Open URL: " + JAds.moreGameUrlAndroid, game.Log);
    }

    [Fact]
    public void PurchasesStayUnpaidAndTheNoAdsFlagStopsAds()
    {
        using Game game = new Game();
        game.Do("Ads.OnPurchaseItem 1", "Ads.RestorePurchases");
        Assert.Contains("Billing: item 1 not paid", game.Log);
        Assert.False(JAllCalls.instance.IsNoAdsPurchased());
        Assert.Equal(500, GameData.GetCoins());
        // Setting the no-ads flag directly stops interstitials, even after the 20 s gap.
        JAllCalls.instance.OnPurchaseNoAds();
        game.Do("wait 20", "Menu.OnPlayAtMenu", "wait 5");
        Assert.Equal(0, Interstitials(game));
    }
}
