using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One run of the start in a fresh save folder, driven with the start's own commands.
public sealed class Game : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    readonly string saveFolder = Path.Combine(Path.GetTempPath(), "fidget-test-" + Guid.NewGuid());

    public Game(string xmlUrl = null)
    {
        // Console output is captured so that Log can search what the game and the stubs print.
        Console.SetOut(output);
        // A fixed seed keeps the random parts of each run the same from test to test.
        UnityEngine.Random.InitState(7);
        // countSBig is static, so it carries over between tests unless it is reset here.
        Menu.countSBig = 0;
        Host.Start(saveFolder, xmlUrl);
    }

    // The player closes the game and starts it again: the save folder stays.
    public void Restart()
    {
        Host.Start(saveFolder);
    }

    public void Do(params string[] commands)
    {
        foreach (string command in commands)
            Host.Do(command);
    }

    // From the Menu to a game scene: "OnPlaySingle", "OnPlayWithFriend" or "OnPlayWithAI".
    public void Play(string how)
    {
        Do("Menu.OnPlayAtMenu", "wait 3", "Menu." + how, "wait 4");
    }

    public string Log
    {
        get { return output.ToString(); }
    }

    public GameObject Find(string name)
    {
        return Host.Find(name, true);
    }

    public string Text(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    public bool Shown(string name)
    {
        // An object counts as shown only when it and every parent above it are shown.
        for (Transform t = Find(name).transform; t; t = t.parent)
            if (!Host.IsShown(t.gameObject))
                return false;
        return true;
    }

    public void Dispose()
    {
        // The console is restored before the checks below, so a failing assert does not leave
        // output captured.
        Console.SetOut(console);
        if (Directory.Exists(saveFolder))
            Directory.Delete(saveFolder, true);
        // Fails the test if the engine logged any error during the run.
        Assert.Empty(Engine.errors);
    }
}
