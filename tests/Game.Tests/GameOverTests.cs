/*
 * Ends a run with a fall into a pit and follows the game-over panel as it rolls the score up
 * through the rank titles. The first test checks the death sound and achievement, time stopping,
 * the HUD moving off and the pause and restart buttons going, then the final score, title,
 * leaderboard reports, coin fountain and Restart button. The second taps during the roll and
 * expects the final score at once.
 */
using UnityEngine;
using Xunit;

public class GameOverTests
{
    static readonly int[] ranks = { 100, 250, 400, 600, 850, 1200, 1900, 2850, 4300, 7000 };
    static readonly string[] titles = { "", "FAILURE", "COFFEE BOY", "INTERN", "STAFF", "EXECUTIVE", "SUPERVISOR", "MANAGER", "DIRECTOR", "CEO", "PRESIDENT" };

    /// <summary>
    /// Counts the thresholds the score meets and indexes titles by that count; titles has one more
    /// entry than ranks, so 99 gives the empty title, 100 gives FAILURE and 7000 or more gives
    /// PRESIDENT.
    /// </summary>
    static string TitleOf(int score)
    {
        int rank = 0;
        while (rank < ranks.Length && score >= ranks[rank]) rank++;
        return titles[rank];
    }

    static string FallIntoAPit(Session game)
    {
        game.ToMenu();
        game.StartRun();
        return game.FallIntoAPit();
    }

    [Fact]
    public void AFallEndsTheRunAndThePanelRollsTheScoreThroughTheRanks()
    {
        using (var game = new Session())
        {
            string fall = FallIntoAPit(game);
            Assert.Contains("achievement YOUR_DIE_ACHIEVEMENT_ID +1", fall);
            Assert.Contains("sound Death", fall);
            // Time is already stopped 0.55 s after the fall, yet the later waits still carry the
            // roll to its end.
            string roll = game.Run("wait 0.55");
            Assert.Equal(0f, Time.timeScale);
            roll += game.Run("wait 0.65");
            // By 1.2 s after the fall the HUD has moved to y 800, checked to one decimal place.
            Assert.Equal(800f, Session.Find<HUDScript>("HUD").transform.localPosition.y, 1);
            Assert.Null(GameObject.Find("Pause"));
            Assert.Null(GameObject.Find("Restart"));

            roll += game.Run("wait 8");
            GameOverScript panel = GameOverScript._instance;
            string screen = game.Run("look");
            Assert.Contains("FinalScore: " + panel.RankScore, screen);
            Assert.Contains("PlayerTitle: " + TitleOf(panel.RankScore), screen);
            Assert.Contains("sound CashIn_Roll", roll);
            Assert.Contains("score " + panel.RankScore + " LEADERBOARD_ID_RANKINGS", roll);
            Assert.Contains(" LEADERBOARD_ID_SURVIVED", roll);
            Assert.NotNull(GameObject.Find("CoinFountain(Clone)"));
            Assert.NotNull(GameObject.Find("Restart"));
        }
    }

    [Fact]
    public void ATapSkipsTheRollToTheEnd()
    {
        using (var game = new Session())
        {
            FallIntoAPit(game);
            game.Run("wait 2.5");
            // The skip is only offered once the roll has run 2.5 s; one tap must show the final
            // score within 0.1 s and withdraw the offer.
            Assert.True(GameOverScript._instance.canSkip);
            string screen = game.Run("key mouse0", "wait 0.1", "look");
            Assert.Contains("FinalScore: " + GameOverScript._instance.RankScore, screen);
            Assert.False(GameOverScript._instance.canSkip);
            Assert.NotNull(GameObject.Find("Restart"));
        }
    }
}
