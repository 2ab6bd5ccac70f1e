/*
 * Follows one run past its first quarter and first year. The first milestone pays the bonus price,
 * colours its line by whether that was a gain, shows a clear message and plays a sound, then moves
 * to the end of the list 12 units past the one before it. The drain grows with each quarter and
 * year, and a milestone that money cannot cover ends the run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MilestoneTests
{
    [Fact]
    public void PassingMilestonesPaysTheStockPriceUntilMoneyCannotCoverIt()
    {
        using (var game = new Session())
        {
            game.ToMenu();
            MilestoneController milestones = MilestoneController._instance;
            milestones.Interval = 12f;
            HUDScript hud = HUDScript._instance;
            // The long delay keeps the drain from firing before the first milestone, so the only
            // money change there is the reward; the amount itself is read back as milestones raise
            // it.
            hud.ScoreDecrementDelay = 1000;
            hud.ScoreDecrementAmount = 10;
            game.StartRun();
            DifficultyController._instance.enabled = false;
            Player player = Player._instance;

            Milestone first = milestones.Milestones[0];
            int money = hud.CurrScore;
            string screen = "";
            while (milestones.QuartersPassed == 0) screen += game.Run("wait 0.02");
            int reward = (int)player.GetBonusPrice();
            // The green channel tells a milestone that paid (0.8) from one that cost money (0.2),
            // going by the sign of the bonus price read just after passing it.
            Assert.Equal(reward > 0 ? 0.8f : 0.2f, first.GetComponentInChildren<LineRenderer>().startColor.g, 3);
            screen += game.Run("wait 0.8", "look");
            Assert.Equal(money + reward, hud.CurrScore);
            Assert.Contains("MilestoneText: Y0 Q1 Clear!", screen);
            Assert.Contains("sound Checkpoint_A", screen);
            // The drain amount of 10 becomes 11 after the first quarter and 15 after the first
            // year.
            Assert.Equal(11, hud.ScoreDecrementAmount);
            Assert.Same(first, milestones.Milestones.Last());
            Assert.Equal(milestones.GetSecondLastMilestone().transform.position.x + 12f, first.transform.position.x, 3);
            Milestone next = milestones.Milestones[0];
            Assert.Contains("NEXT MILESTONE: " + (next.transform.position.x - player.transform.position.x).ToString("F0") + "<color=#3333DD>m</color>", game.Run("look"));

            while (milestones.YearsPassed == 0) game.Run("wait 0.02");
            Assert.Contains("MilestoneText: Y1 Clear!", game.Run("wait 0.02", "look"));
            Assert.Equal(15, hud.ScoreDecrementAmount);

            // With 2 left and the height offset at -100, the next milestone cannot be covered and
            // the run ends within 3 s.
            hud.CurrScore = 2;
            player.HeightOffset = -100f;
            Assert.Contains("sound Death", game.Survive(3f));
            Assert.True(player.gameOver);
            Assert.True(Session.Find<GameOverScript>("GameOver").gameObject.activeSelf);
        }
    }
}
