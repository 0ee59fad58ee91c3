// Stand-in for the Google Play Games wrapper JGoogleServices: sign-in succeeds at once and calls
// JAllCalls back; the best submitted score and the unlocked achievements (ids from JAds) are kept
// for this run while signed in, and shown as lines of text.
using System.Collections.Generic;
using UnityEngine;

public class JGoogleServices : MonoBehaviour
{
    public static JGoogleServices instance;
    public bool Authenticated { get; private set; }
    int bestScore;
    List<string> achievements = new List<string>();

    void Awake()
    {
        instance = this;
    }

    public void SignIn()
    {
        Authenticated = true;
        Debug.Log("Google Play: signed in");
        if (JAllCalls.instance)
            JAllCalls.instance.CallBackSignInGoogle();
    }

    public void SignOut()
    {
        Authenticated = false;
    }

    public void SubmitScore(int score)
    {
        if (Authenticated && score > bestScore)
            bestScore = score;
    }

    public void UnlockAchivments(int achievementNo)
    {
        string id = JAds.googleAchievementIDs[achievementNo];
        if (Authenticated && !achievements.Contains(id))
            achievements.Add(id);
    }

    public void ShowLeaderBoard()
    {
        Debug.Log(Authenticated ? "Leaderboard " + JAds.googleLeaderBoardAndroidID + ": best " + bestScore : "Google Play: not signed in");
    }

    public void ShowAchievement()
    {
        Debug.Log(Authenticated ? "Achievements unlocked: " + string.Join(", ", achievements) : "Google Play: not signed in");
    }
}
