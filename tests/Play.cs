// Runs the player on a fresh data folder, keeping what it prints.
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is one world per process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play
{
    private readonly StringWriter output = new StringWriter();
    public readonly string DataPath;
    public readonly Player Player;

    public Play(int seed = 1, string dataPath = null)
    {
        DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Player = new Player(DataPath, seed, output);
        Player.Start();
    }

    // Runs the commands and returns what they printed.
    public string Run(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string command in commands) Player.Run(command);
        return output.ToString();
    }

    public static T Script<T>(string objectName) where T : Component
    {
        return GameObject.Find(objectName).GetComponent<T>();
    }

    public string SaveFile { get { return File.ReadAllText(Path.Combine(DataPath, "JOTEData.txt")); } }
}
