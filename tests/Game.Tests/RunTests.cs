/*
 * Three tests of a running game. Pressing Play shows a countdown of 3, 2, 1, GO, then the run
 * starts with looping in-game music, the HUD and pause button in place, the height mode set by
 * difficulty and four milestones. With spawning and milestones off, the drain, gain and loss
 * labels, a big money pickup and the high score are checked. Three pause and resume input pairs
 * each stop and restore game time and set the music and footstep volumes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests
{
    [Fact]
    public void PlayCountsDownThenStartsTheRun()
    {
        using (var game = new Session())
        {
            game.ToMenu();
            var shown = new List<string>();
            string output = game.Run("click Play");
            // 55 steps of 0.1 s cover the whole countdown; the text is recorded only when it
            // changes, so each stage appears once, starting with the empty text before 3.
            for (int i = 0; i < 55; i++)
            {
                output += game.Run("wait 0.1");
                Text countdown = Object.FindObjectsOfType<Text>().FirstOrDefault(t => t.name == "Countdown");
                if (countdown != null && (shown.Count == 0 || shown.Last() != countdown.text)) shown.Add(countdown.text);
            }

            Assert.Equal(new[] { "", "3", "2", "1", "GO" }, shown);
            Assert.Equal(6, output.Split('\n').Count(l => l == "sound WordStamp"));
            Assert.Equal(Vector3.zero, Session.Find<HUDScript>("HUD").transform.localPosition);
            AudioSource music = Session.Find<MenuScript>("Menu").preGameBGM;
            Assert.True(music.isPlaying && music.loop);
            Assert.Equal("BGM_8Bit", music.clip.name);
            Assert.Equal(Vector3.one, Session.Find<Button>("Pause").transform.localScale);
            Assert.True(Player._instance.PlayerStarted);
            Assert.Equal(SegmentController.HeightMode.Difficulty, SegmentController._instance.MyHeightMode);
            Assert.Equal(4, MilestoneController._instance.Milestones.Count);
            Assert.True(DifficultyController._instance.NextMoneyTime > 4f);
        }
    }

    [Fact]
    public void MoneyDrainsRollsAndCountsGains()
    {
        using (var game = new Session())
        {
            game.ToMenu();
            game.StartRun();
            DifficultyController._instance.enabled = false;
            MilestoneController._instance.enabled = false;
            HUDScript hud = HUDScript._instance;
            hud.ScoreDecrementAmount = 7;
            int start = hud.CurrScore, wealth = hud.AccumulatedWealth;

            game.Run("wait 2.5");
            // After 2.5 s exactly one drain of 7 has been taken, and a -7k label shows it.
            Assert.Equal(start - 7, hud.CurrScore);
            Assert.Contains(Object.FindObjectsOfType<Text>(), t => t.name == "GainLoss(Clone)" && t.text == "-7k");
            Assert.Contains("Money: <color=#33DD33>$</color>" + (start - 7) + "<size=30>k</size>", game.Run("wait 0.5", "look"));

            hud.ScoreDecrementAmount = 0;
            Transform player = Player._instance.transform;
            Object.Instantiate(DifficultyController._instance.PrefabMoneyBig, player.position + new Vector3(0.5f, 0, 0), Quaternion.identity);
            Assert.Contains("sound Money_Pickup", game.Run("wait 1.8"));
            // The big pickup adds 20 to money and to accumulated wealth, so the high score becomes
            // start − 7 + 20, that is start + 13, or stays at 100 if that is higher.
            Assert.Equal(start - 7 + 20, hud.CurrScore);
            Assert.Equal(wealth + 20, hud.AccumulatedWealth);
            Assert.Equal(System.Math.Max(100, start + 13), hud.HighScore);
        }
    }

    [Fact]
    public void PauseStopsTimeAndQuietensUntilResumed()
    {
        using (var game = new Session())
        {
            game.ToMenu();
            game.StartRun();
            AudioSource music = Session.Find<MenuScript>("Menu").preGameBGM;
            // No footsteps: each would take a pooled source at full volume for the steps.
            Player._instance.GetComponent<Animator>().enabled = false;

            // Escape and p each appear once as the pausing key and once as the resuming key, so
            // each must work both ways, besides the on-screen buttons.
            foreach (var (pause, resume) in new[] { ("click Pause", "click Resume"), ("key p", "key escape"), ("key escape", "key p") })
            {
                game.Run(pause, "wait 0.02");
                AudioSource steps = Player._instance.audSrcForSteps;
                Assert.Equal(0f, Time.timeScale);
                Assert.Equal(0.35f, music.volume);
                Assert.Equal(0f, steps.volume);
                float time = Time.time;
                game.Run("wait 0.5");
                // Half a second of waits while paused leaves Time.time exactly where it was,
                // though the waits themselves still return.
                Assert.Equal(time, Time.time);

                game.Run(resume, "wait 0.1");
                Assert.Equal(1f, Time.timeScale);
                Assert.Equal(1f, music.volume);
                // Resuming gives the music full volume and the footsteps 0.23, both checked as
                // exact values.
                Assert.Equal(0.23f, steps.volume);
                Assert.True(Time.time > time);
            }
        }
    }
}
