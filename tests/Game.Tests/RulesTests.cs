using System;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class RulesTests
{
    [Fact]
    public async Task ShakesWaitOutAPauseNoiseIsSmoothedAndGraphEventsSpreadOverTime()
    {
        using (var game = new Session())
        {
            game.ToMenu();

            // A pause in the middle of a shake: the game keeps running, and the shake ends after the resume.
            var target = new GameObject("Shaken").transform;
            target.position = new Vector3(1, 2, 3);
            Session.Find<MenuScript>("Menu").StartCoroutine(target.LinearShake(0.3f, 0.5f));
            game.Run("wait 0.1");
            Assert.NotEqual(new Vector3(1, 2, 3), target.position);
            PauseMenuScript._instance.Pause();
            Task paused = Task.Run(() => game.Run("wait 0.5"));
            Assert.True(await Task.WhenAny(paused, Task.Delay(TimeSpan.FromSeconds(30))) == paused, "the game froze during the pause");
            Assert.Equal(new Vector3(1, 2, 3), target.position);
            PauseMenuScript._instance.Resume();
            game.Run("wait 0.5");
            Assert.Equal(new Vector3(1, 2, 3), target.position);

            // Each noise sample moves a tenth of the way from the last result.
            SegmentController terrain = SegmentController._instance;
            terrain.GradientNoise = new Vector2(1f, 1f);
            float first = terrain.GetGradientNoise();
            float second = terrain.GetGradientNoise();
            Assert.Equal(0.1f, first, 4);
            Assert.Equal(first + (1f - first) * 0.1f, second, 4);

            // A graph event's hills start after their offsets, so some outlast the longest
            // duration (0.9 s), and they end one after another.
            game.StartRun();
            DifficultyController difficulty = DifficultyController._instance;
            while (difficulty.GetGradientNonEvent() != 0f) game.Run("wait 0.05");
            difficulty.NextGraphEvent = 0f;
            game.Run("wait 0.02");
            Assert.NotEqual(0f, difficulty.GetGradientNonEvent());
            game.Run("wait 1");
            Assert.NotEqual(0f, difficulty.GetGradientNonEvent());
            var values = new System.Collections.Generic.HashSet<float>();
            while (difficulty.GetGradientNonEvent() != 0f)
            {
                values.Add(difficulty.GetGradientNonEvent());
                game.Run("wait 0.05");
            }
            Assert.True(values.Count > 2);
        }
    }

    [Fact]
    public void OnlyAnUncoveredMilestoneEndsTheRunAndGodModeWaivesIt()
    {
        using (var game = new Session())
        {
            game.ToMenu();
            MilestoneController._instance.Interval = 48f;
            game.StartRun();
            DifficultyController._instance.enabled = false;
            HUDScript hud = HUDScript._instance;

            // The drain alone takes the money below zero without ending the run.
            hud.CurrScore = 1;
            hud.ScoreDecrementAmount = 5;
            game.Survive(2.5f);
            Assert.True(hud.CurrScore < 0);
            Assert.False(Player._instance.gameOver);

            // With GODMODE a milestone that money cannot cover is paid all the same.
            hud.GODMODE = true;
            hud.ScoreDecrementAmount = 0;
            Player._instance.HeightOffset = -100f;
            int money = hud.CurrScore, quarters = MilestoneController._instance.QuartersPassed;
            while (MilestoneController._instance.QuartersPassed == quarters) game.Survive(0.1f);
            game.Survive(2f);
            Assert.False(Player._instance.gameOver);
            Assert.True(hud.CurrScore < money - 50);

            // A milestone that leaves nothing ends the run once it lands, though a drain's change
            // that started before it checks first.
            hud.GODMODE = false;
            hud.CurrScore = 10;
            hud.ModifyScore(-1);
            game.Survive(1.2f);
            hud.MilestoneReached(-hud.CurrScore, 1);
            game.Survive(2f);
            Assert.True(Player._instance.gameOver);
        }
    }
}
