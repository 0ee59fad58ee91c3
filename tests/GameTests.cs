/*
 * Plays the three game modes through Game commands and checks the swipe-and-spin rounds, rewards,
 * upgrades, pause, two-player turns and the arena, where spinners grow by eating dots and smaller
 * spinners. Helpers read the live objects: the first spinner's rigidbody, the FidgetPlayers split
 * by isAi, and the arena as the latest `show` printed it. Waits advance game time, so a test can
 * drive a whole round, often with a 40 s wait for the spinner to stop, and then read texts, coins
 * and saved bests.
 */
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests
{
    static void SwipeFiveTimes(Game game, int length)
    {
        for (int i = 0; i < 5; i++)
            game.Do("swipe " + length);
    }

    static float SpinSpeed(Game game)
    {
        // Absolute value, since a swipe's direction sets the sign of angularVelocity.
        return Mathf.Abs(game.Find("Spinner1").GetComponentInChildren<Rigidbody2D>().angularVelocity);
    }

    static FidgetPlayer[] Spinners(bool ai)
    {
        return Object.FindObjectsOfType<FidgetPlayer>().Where(p => p.isAi == ai).ToArray();
    }

    // The arena as `show` lists it: each spinner and dot in the field with its position and scale;
    // the player's spinner is the one whose name line reads "YOU".
    static (string name, Vector3 at, int scale, bool you)[] Arena(Game game)
    {
        game.Do("show");
        // Only the output after the latest "Scene: " header is read, so an earlier show in the log
        // cannot be matched.
        string[] lines = game.Log.Substring(game.Log.LastIndexOf("Scene: ")).Split('\n');
        // Each match gives the name, x, y and scale; a spinner is the player's when the line two
        // below its header reads playerName "YOU".
        return lines.Select((line, i) => (match: Regex.Match(line, @"^  (\S+) at (\S+),(\S+) scale (\d+)"), i))
            .Where(m => m.match.Success)
            .Select(m => (m.match.Groups[1].Value,
                new Vector3(float.Parse(m.match.Groups[2].Value, CultureInfo.InvariantCulture), float.Parse(m.match.Groups[3].Value, CultureInfo.InvariantCulture)),
                int.Parse(m.match.Groups[4].Value), lines[m.i + 2].Contains("playerName: \"YOU\"")))
            .ToArray();
    }

    // Steers the player towards a point for half a second, as `axis` would from the keyboard.
    static void SteerTo(Game game, Vector3 from, Vector3 to)
    {
        Vector3 way = to - from;
        // Scales the direction to unit length: from (0,0) to (3,4) it gives axes of 0.6 and 0.8.
        way = way * (1 / way.magnitude);
        game.Do("axis Horizontal " + way.x.ToString(CultureInfo.InvariantCulture), "axis Vertical " + way.y.ToString(CultureInfo.InvariantCulture), "wait 0.5");
    }

    [Fact]
    public void SwipesSpinTheSpinnerAndTheResultShowsWhenItStops()
    {
        using Game game = new Game();
        game.Play("OnPlaySingle");
        Assert.Equal("SWIPE :5", game.Text("swipe_LimitTxt"));
        game.Do("swipe 600", "wait 1");
        Assert.Equal("SWIPE :4", game.Text("swipe_LimitTxt"));
        Assert.True(int.Parse(game.Text("spinTxt_InGame")) > 0);
        Assert.True(game.Find("spinFillAmount").GetComponent<UnityEngine.UI.Image>().fillAmount > 0);
        // After the first swipe only four remain, so the fifth of these five swipes is ignored and
        // the limit stays at 0.
        SwipeFiveTimes(game, 600);
        Assert.Equal("SWIPE :0", game.Text("swipe_LimitTxt"));
        Assert.False(game.Shown("levelComObj"));
        // A 40 s wait lets the spinner drop under 1 degree a second, which ends the round.
        game.Do("wait 40");
        Assert.True(game.Find("scoreBeatObj").activeSelf);
        Assert.True(game.Find("targetReached").activeSelf);
        Assert.True(game.Shown("levelComObj"));
        int spins = int.Parse(game.Text("spinTxt"));
        Assert.True(spins >= 25);
        Assert.Equal(spins + "X1", game.Text("rewardTxt_N"));
        Assert.Equal("BEST:" + spins, game.Text("bestTxt"));
        // Reaching the target raises the saved multiplier to 2 for later rounds, though this
        // round's reward still reads X1.
        Assert.Equal(2, GameData.GetXType());
    }

    [Fact]
    public void XRisesOnlyOnTargetAndTheBestSpinIsKept()
    {
        using Game game = new Game();
        game.Play("OnPlaySingle");
        SwipeFiveTimes(game, 600);
        // The retry starts a new round, which shows the raised 2X.
        game.Do("wait 40", "GameManager.ShowPausePage", "GameManager.OnRetryAtPause", "wait 6");
        int best = GameData.GetBestSpin();
        Assert.Equal("2X", game.Text("xType_InGame"));
        // Short swipes keep the spins below the best, and the best must stay unchanged.
        SwipeFiveTimes(game, 50);
        game.Do("wait 40");
        Assert.True(int.Parse(game.Text("spinTxt")) < best);
        Assert.Equal("BEST:" + best, game.Text("bestTxt"));
        Assert.Equal(2, GameData.GetXType());
    }

    [Fact]
    public void CollectingPaysACoinForEachCoinAndTriesAgainOrGoesHomeWithCoins()
    {
        using Game game = new Game();
        game.Play("OnPlaySingle");
        SwipeFiveTimes(game, 600);
        game.Do("wait 40");
        int spins = int.Parse(game.Text("spinTxt"));
        game.Do("GameManager.OnCollectAndTryAgain", "wait 8");
        Assert.Equal(500 + spins, GameData.GetCoins()); // the reward shown, spins X1, though X rose on target
        Assert.Equal("InGame", Engine.sceneName);
        Assert.Equal("SWIPE :5", game.Text("swipe_LimitTxt"));
        SwipeFiveTimes(game, 100);
        game.Do("wait 40");
        int coins = GameData.GetCoins(), spins2 = int.Parse(game.Text("spinTxt"));
        game.Do("GameManager.OnHomeAtCom", "wait 4");
        // Going home pays the second round at the raised multiplier, which is spins2 times 2.
        Assert.Equal(coins + spins2 * 2, GameData.GetCoins());
        Assert.Equal("Menu", Engine.sceneName);
    }

    [Fact]
    public void UpgradesTakeTheirPriceAndChangeTheSpinner()
    {
        using Game game = new Game();
        game.Play("OnPlaySingle");
        game.Do("GameManager.SwitchUpgradePanel", "wait 1");
        Assert.Equal(0, game.Find("upgradePanel").transform.localPosition.x);
        game.Do("swipe 300", "wait 0.1");
        float speedBefore = SpinSpeed(game);
        float dragBefore = game.Find("Spinner1").GetComponentInChildren<Rigidbody2D>().angularDrag;
        game.Do("GameManager.SpeedTheSpinner", "GameManager.GreaseTheSpinner", "wait 1");
        // Speed costs 160 and grease costs 140, and each price doubles once it is bought.
        Assert.Equal(500 - 160 - 140, GameData.GetCoins());
        Assert.Equal("320", game.Text("speedPriceText"));
        Assert.Equal("280", game.Text("greasePriceText"));
        Assert.True(game.Shown("_pageSuccessfullyUpgraded"));
        Assert.True(game.Find("Spinner1").GetComponentInChildren<Rigidbody2D>().angularDrag < dragBefore);
        game.Do("GameManager.SpeedTheSpinner", "wait 1");
        // Another speed upgrade now costs 320, which is more than the 200 left.
        Assert.True(game.Shown("_page_insufficentCoins"));
        Assert.Equal(200, GameData.GetCoins());
        // The upgrade page's video pays 200, and the two coin-video calls that follow raise 400 to
        // 800.
        game.Do("GameManager.OnWatchAtUpgrade", "wait 1");
        Assert.Equal(400, GameData.GetCoins());
        Assert.True(game.Shown("_page_successfullyGetCoins"));
        game.Do("GameManager.WatchToGetCoins", "GameManager.OnWatchToGetCoins", "wait 1");
        Assert.Equal(800, GameData.GetCoins());
        // The speed upgrade outlasts a retry, so the same swipe now spins faster.
        game.Do("GameManager.ShowPausePage", "GameManager.OnRetryAtPause", "wait 6", "swipe 300", "wait 0.1");
        Assert.True(SpinSpeed(game) > speedBefore);
    }

    [Fact]
    public void PauseStopsTimeThenResumeRetryAndHomeWork()
    {
        using Game game = new Game();
        game.Play("OnPlaySingle");
        game.Do("swipe 300", "wait 0.5", "GameManager.ShowPausePage");
        // Pausing sets timeScale to 0, so a 3 s wait leaves the spin count unchanged.
        Assert.Equal(0, Time.timeScale);
        Assert.True(game.Shown("pauseObj"));
        Assert.False(game.Shown("InGameContent"));
        string spins = game.Text("spinTxt_InGame");
        game.Do("wait 3");
        Assert.Equal(spins, game.Text("spinTxt_InGame"));
        game.Do("GameManager.HidePausePage", "wait 1");
        Assert.True(game.Shown("InGameContent"));
        Assert.NotEqual(spins, game.Text("spinTxt_InGame"));
        game.Do("GameManager.ShowPausePage", "GameManager.OnRetryAtPause", "wait 6");
        Assert.Equal("InGame", Engine.sceneName);
        // Retry reloads InGame with the count at 0, and going home then restores timeScale to 1.
        Assert.Equal("0", game.Text("spinTxt_InGame"));
        game.Do("GameManager.ShowPausePage", "GameManager.OnHomeAtPause", "wait 4");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Menu", Engine.sceneName);
    }

    [Fact]
    public void TheResultPageOffersVideoShareRateLikeMoreGamesAndLeaderboard()
    {
        using Game game = new Game();
        game.Do("Menu.SignIn");
        game.Play("OnPlaySingle");
        SwipeFiveTimes(game, 300);
        // The result page's video adds 100 to the 500 starting coins.
        game.Do("wait 40", "GameManager.WatchToGetCoinsAtResult", "wait 1");
        Assert.Equal(600, GameData.GetCoins());
        Assert.Equal("600", game.Text("coinsTxt"));
        // As on the Menu, the first Share logs in to Facebook and the second one posts.
        game.Do("GameManager.Share", "GameManager.Share", "GameManager.Rate", "GameManager.FacebookLike", "GameManager.ShowLeaderboard");
        Assert.Contains("Facebook post: Fidget Spinner", game.Log);
        Assert.Contains("Open URL: market://details?id=com.examplestudio.fidgetspinnerwithfriend", game.Log);
        Assert.Contains("Open URL: https://www.facebook.com/Example-Studio-Page/", game.Log);
        Assert.Contains("Leaderboard LEADERBOARD_ID: best " + GameData.GetBestSpin(), game.Log);
        Assert.Contains("AppLovin: interstitial shown", game.Log);
        game.Do("GameManager.MoreGames");
        Assert.True(game.Shown("moregamePage"));
    }

    [Fact]
    public void TwoPlayersSpinInTurnAndTheWinnerShows()
    {
        using Game game = new Game();
        game.Play("OnPlayWithFriend");
        SwipeFiveTimes(game, 300);
        // When player 1's spinner stops, player 2 gets a fresh five swipes in place of the result
        // page.
        game.Do("wait 40");
        Assert.False(game.Shown("levelComObj"));
        Assert.Equal("SWIPE :5", game.Text("swipe_LimitTxt"));
        SwipeFiveTimes(game, 50);
        game.Do("wait 40");
        Assert.True(game.Shown("levelComObj"));
        // Long swipes for player 1 against short ones for player 2 make player 1 the winner.
        Assert.True(int.Parse(game.Text("player1SpinsText")) > int.Parse(game.Text("player2SpinsText")));
        Assert.Equal("PLAYER 1", game.Text("winnerNameText"));
    }

    [Fact]
    public void TheWinnerIsTheOneWithMoreSpinsOrATie()
    {
        using Game game = new Game();
        game.Play("OnPlayWithFriend");
        // ShowResult is called directly: player 1's count alone shows nothing, and equal counts
        // give TIE.
        GameManager.instance.ShowResult(7, 1);
        Assert.False(game.Shown("levelComObj"));
        GameManager.instance.ShowResult(7, 2);
        Assert.Equal("TIE", game.Text("winnerNameText"));
        game.Do("GameManager.OnCollectAndTryAgain", "wait 6");
        GameManager.instance.ShowResult(3, 1);
        // 3 against 9 names player 2 as the winner.
        GameManager.instance.ShowResult(9, 2);
        Assert.Equal("PLAYER 2", game.Text("winnerNameText"));
    }

    [Fact]
    public void InTheArenaSpinnersMoveAndEatDotsThatComeBackAndSmallerSpinners()
    {
        using Game game = new Game();
        game.Play("OnPlayWithAI");
        FidgetPlayer player = Spinners(false).Single();
        FidgetPlayer ai = Spinners(true).First();
        Vector3 start = player.transform.position, aiStart = ai.transform.position;
        // A full Horizontal axis for 2 s moves the player more than one unit right, while the
        // computer spinner moves on its own.
        game.Do("axis Horizontal 1", "wait 2");
        Assert.True(player.transform.position.x > start.x + 1);
        Assert.NotEqual(aiStart.x, ai.transform.position.x);
        GameObject dot = GameObject.FindObjectsOfType<CircleCollider2D>().First(c => c.tag == "dots").gameObject;
        // A dot put one unit to the player's right is eaten within 2 s: size 1 becomes 2, and the
        // dot stays hidden until it returns within 20 s.
        dot.transform.position = player.transform.position + new Vector3(1, 0);
        game.Do("wait 2");
        Assert.Equal(2, player.currentSize);
        Assert.Equal("2", player.sizeTxt.text);
        Assert.False(dot.activeSelf);
        game.Do("wait 20");
        Assert.True(dot.activeSelf);
        int aiCount = Spinners(true).Length;
        ai.currentSize = 1;
        // A size-1 computer spinner placed on the player is eaten and destroyed, so it tests
        // false; the player grows to 3 and the count of computer spinners is back where it was.
        ai.transform.position = player.transform.position;
        game.Do("wait 0.1");
        Assert.False(ai);
        Assert.Equal(3, player.currentSize);
        Assert.Equal(aiCount, Spinners(true).Length);
    }

    [Fact]
    public void TheArenaScreenShowsWhereEachSpinnerAndDotIsSoThePlayerCanSteerToThem()
    {
        using Game game = new Game();
        game.Play("OnPlayWithAI");
        var arena = Arena(game);
        // Twelve spinners are listed, with one Dot line for each dots collider in the scene.
        Assert.Equal(12, arena.Count(a => a.name.StartsWith("Spinner")));
        Assert.Equal(GameObject.FindObjectsOfType<CircleCollider2D>().Count(c => c.tag == "dots"), arena.Count(a => a.name == "Dot"));
        var you = arena.Single(a => a.you);
        Vector3 dot = arena.Where(a => a.name == "Dot").OrderBy(a => (a.at - you.at).magnitude).First().at;
        // Up to 60 half-second steers toward the nearest dot, reading the player's place again
        // each time, until the size text leaves 1.
        for (int i = 0; i < 60 && Spinners(false).Single().sizeTxt.text == "1"; i++, you = Arena(game).Single(a => a.you))
            SteerTo(game, you.at, dot);
        Assert.Equal("2", Spinners(false).Single().sizeTxt.text);
        // The eaten dot no longer shows at its old place.
        Assert.DoesNotContain(Arena(game), a => a.name == "Dot" && a.at.x == dot.x && a.at.y == dot.y);
        for (int i = 0; i < 200 && !game.Shown("levelComObj"); i++)
        {
            arena = Arena(game);
            you = arena.Single(a => a.you);
            // Steers into the nearest spinner more than one scale step bigger, so that one eats
            // the player and the result shows; the size from this first round is also the best.
            SteerTo(game, you.at, arena.Where(a => a.scale > you.scale + 1).OrderBy(a => (a.at - you.at).magnitude).First().at);
        }
        Assert.True(game.Shown("levelComObj"));
        Assert.Equal(game.Text("sizeText"), game.Text("bestSizeText"));
    }

    [Fact]
    public void TheBestSizeIsKeptAndComputerSpinnersTurnAwayFromBiggerOnes()
    {
        using Game game = new Game();
        GameData.SetBestSize(4);
        game.Play("OnPlayWithAI");
        FidgetPlayer player = Spinners(false).Single();
        FidgetPlayer ai = Spinners(true).First();
        // forward is private, so reflection reads the computer spinner's heading.
        FieldInfo forward = typeof(FidgetPlayer).GetField("forward", BindingFlags.NonPublic | BindingFlags.Instance);
        float heading = (float)forward.GetValue(ai);
        ai.currentSize = 1;
        player.currentSize = 2;
        float reach = ai.GetComponent<CircleCollider2D>().radius * ai.transform.lossyScale.x * 2;
        // The player, now bigger, is put half a unit beyond the computer spinner's diameter in
        // world units, and within 0.1 s the computer spinner reverses its heading.
        player.transform.position = ai.transform.position + new Vector3(reach + 0.5f, 0);
        game.Do("wait 0.1");
        Assert.Equal(-heading, (float)forward.GetValue(ai));
        FidgetPlayer eater = Spinners(true).Last();
        // A size-50 computer spinner placed on the player eats it, which ends the round at size 2
        // while the saved best of 4 is kept.
        eater.currentSize = 50;
        eater.transform.position = player.transform.position;
        game.Do("wait 0.1");
        Assert.Equal("2", game.Text("sizeText"));
        Assert.Equal("4", game.Text("bestSizeText"));
    }
}
