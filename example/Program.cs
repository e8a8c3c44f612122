using System;
using UnityEngine;

/// <summary>
/// The start: does the host's part – builds the scene, runs the frame loop for a set span of game
/// time, printing what the game logs, then ends.
/// </summary>
public static class Program
{
    private const float GameSeconds = 160f;

    public static void Main()
    {
        Scene.Build();
        Host.Run(GameSeconds);
        Console.WriteLine("Ran " + GameSeconds + " s of game time.");
    }
}
