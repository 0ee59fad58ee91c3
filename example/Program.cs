using System;
using UnityEngine;

// The start: opens the Menu scene and reads one command a line (see README.md).
// The first argument, if any, is the folder where the game keeps its player prefs.
public static class Program
{
    public static void Main(string[] args)
    {
        Host.Start(args.Length > 0 ? args[0] : Application.persistentDataPath);
        Console.WriteLine("Fidget Spinner is running: type commands, 'show' for the screen.");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Host.Do(line);
    }
}
