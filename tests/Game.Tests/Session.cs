using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one global state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh launch of the game, driven by the start's own commands, with its output kept.</summary>
public sealed class Session : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter saved = Console.Out;

    public Session()
    {
        Console.SetOut(output);
        Scenes.Launch();
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public string Run(params string[] commands)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string command in commands) Commands.Run(command);
        return output.ToString().Substring(start);
    }

    /// <summary>From launch through the loading screen to the main menu.</summary>
    public string ToMenu() { return Run("wait 3"); }

    /// <summary>From the menu through Play and the countdown into the run.</summary>
    public string StartRun() { return Run("click Play", "wait 5.5"); }

    public static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    public void Dispose() { Console.SetOut(saved); }
}
