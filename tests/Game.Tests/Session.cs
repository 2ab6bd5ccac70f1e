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

    /// <summary>Plays on as a player would: jumps over each pit and up each step that blocks the way.</summary>
    public string Survive(float seconds)
    {
        string printed = "";
        Player player = Player._instance;
        for (float end = Time.time + seconds; Time.time < end && !player.gameOver;)
        {
            float x = player.transform.position.x;
            bool pitAhead = SegmentController._instance.Segments.Exists(s => s.PolyColl.isTrigger
                && s.transform.position.x - x > 0.3f && s.transform.position.x - x < 2f);
            bool blocked = player.RigidbodyComp.velocity.x < 0.1f;
            bool jump = (pitAhead || blocked) && player.IsGrounded() && Time.time > lastJump + 0.5f;
            if (jump) lastJump = Time.time;
            printed += Run(jump ? "key space" : "", "wait 0.02");
        }
        return printed;
    }

    float lastJump;

    /// <summary>Opens a pit at once and runs on until the player has fallen into it.</summary>
    public string FallIntoAPit()
    {
        DifficultyController._instance.NextPitTime = 0f;
        string printed = "";
        while (!Player._instance.gameOver) printed += Run("wait 0.1");
        return printed;
    }

    public static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    public void Dispose() { Console.SetOut(saved); }
}
