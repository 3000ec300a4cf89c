using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Welrinor;

/// <summary>
/// The start: does the engine player's part. It creates the objects that the first scenes hold, loads the menu
/// scene and runs frames in real time. Each line typed is a build index to load (3 menu, 4 map, 5 game) or quit.
/// </summary>
public static class Program
{
    public static int Main()
    {
        Host.DataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "welrinor-bubble");
        CreatePersistentObjects();
        SceneManager.LoadScene(Constants.Levels.MENU);

        var lines = new BlockingCollection<string>();
        var reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true };
        reader.Start();

        Console.WriteLine("Type a scene to load (3 menu, 4 map, 5 game) or quit.");
        var clock = Stopwatch.StartNew();
        double frames = 0;
        while (!Host.QuitRequested)
        {
            while (lines.TryTake(out string line))
            {
                line = line.Trim();
                if (line == "quit") Application.Quit();
                else if (int.TryParse(line, out int index) && index >= Constants.Levels.MENU && index <= Constants.Levels.GAME) SceneManager.LoadScene(index);
                else if (line.Length > 0) Console.WriteLine("Unknown command: " + line);
            }
            if (Host.QuitRequested || lines.IsCompleted) break;
            for (; frames < clock.Elapsed.TotalSeconds / Host.FrameTime; frames++) Host.Step();
            Thread.Sleep(5);
        }
        Console.WriteLine("Bye.");
        return 0;
    }

    /// <summary>The persistent objects that the preloader scene holds.</summary>
    static void CreatePersistentObjects()
    {
    }
}
