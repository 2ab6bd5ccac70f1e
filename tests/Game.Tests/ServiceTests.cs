/*
 * Drives the Play Games sign-in flow, the banner, Restart and Quit, and the rival marker through a
 * full Session. The Die and Fall helpers carry a run to its game-over screen, so the tests can
 * click what that screen offers.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ServiceTests
{
    /// <summary>
    /// Starts a run, so the session must already be at the menu, and then ends it in a pit.
    /// </summary>
    static void Die(Session game)
    {
        game.StartRun();
        Fall(game);
    }

    /// <summary>
    /// Forces a pit and waits for game over. It then presses mouse0 between two waits, leaving the
    /// session on the game-over screen where callers click Restart or Quit.
    /// </summary>
    static void Fall(Session game)
    {
        game.FallIntoAPit();
        game.Run("wait 2.5", "key mouse0", "wait 1");
    }

    [Fact]
    public void SignInShowsTheWelcomeAndTheSocialButtonsAndTheirViews()
    {
        using (var game = new Session())
        {
            while (SceneManager.GetActiveScene().buildIndex != 1) game.Run("wait 0.02");
            // Status reads "Not signed in" first and "Welcome" within 0.1 s. The Achievements
            // button exists only once signed in, and clicking it prints its view on the second
            // output line.
            Assert.Contains("SignInStatus: Not signed in.", game.Run("wait 0.02", "look"));
            Assert.Null(GameObject.Find("Achievements"));
            Assert.Contains("SignInStatus: Welcome, Player!", game.Run("wait 0.1", "look"));
            Assert.NotNull(GameObject.Find("Leaderboards"));
            Assert.StartsWith("achievements:", game.Run("click Achievements").Split('\n')[1]);

            // Signing out from outside the menu updates the status and removes the social buttons.
            // After that, toggling either window prints nothing at all.
            PlayGamesPlatform.Instance.SignOut();
            Assert.Contains("SignInStatus: Not signed in.", game.Run("wait 0.02", "look"));
            Assert.Null(GameObject.Find("Leaderboards"));
            var menu = Session.Find<MenuScript>("Menu");
            menu.ToggleAchievementsWindow();
            menu.ToggleLeaderboardsWindow();
            Assert.Equal("", game.Run());

            Assert.Contains("SignInStatus: Welcome, Player!", game.Run("click Sign in", "wait 0.1", "look"));
            Assert.Contains("leaderboard", game.Run("click Leaderboards"));
        }
    }

    [Fact]
    public void TheBannerShowsDuringPlayPausesWhenTappedAndHidesAtGameOver()
    {
        using (var game = new Session())
        {
            game.ToMenu();
            game.StartRun();
            // Tapping the banner pauses the game with timeScale 0, and Resume sets it back to 1.
            game.Run("click Banner");
            Assert.True(PauseMenuScript._instance.IsPaused);
            Assert.Equal(0f, Time.timeScale);
            game.Run("click Resume");
            Assert.Equal(1f, Time.timeScale);

            Die(game);
            Assert.Null(GameObject.Find("Banner"));
        }
    }

    [Fact]
    public void RestartReloadsTheGameAndQuitEndsItAfterCleaningUpTheAds()
    {
        using (var game = new Session())
        {
            game.ToMenu();
            Die(game);
            // The old player is kept so the test can confirm it was destroyed when Restart
            // reloaded scene 1. The fresh player is not in game over, the banner is back, and a
            // new run moves the player more than a unit right.
            Player old = Player._instance;
            game.Run("click Restart", "wait 3");
            Assert.True(old == null);
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
            Assert.False(Player._instance.gameOver);
            Assert.NotNull(GameObject.Find("Banner"));
            float x = Player._instance.transform.position.x;
            game.StartRun();
            Assert.Equal(1f, Time.timeScale);
            Assert.True(Player._instance.transform.position.x > x + 1f);
            Fall(game);
            // The banner is found among all transforms and held, so that after Quit the test can
            // see it was destroyed along with the quit request.
            GameObject banner = Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == "Banner");
            game.Run("click Quit", "wait 3");
            Assert.True(Host.QuitRequested);
            Assert.True(banner == null);
        }
    }

    [Fact]
    public void ARivalsMarkerAppearsPastTheirSurvivedScore()
    {
        using (var game = new Session())
        {
            game.ToMenu();
            Die(game);
            game.Run("click Restart", "wait 3");
            // After one death and a restart, a marker clone shows the local user id. It sits
            // exactly at the position of one of the terrain segments.
            TextMesh rival = Object.FindObjectsOfType<TextMesh>().First(t => t.name == "EmployeeName(Clone)");
            Assert.Equal(PlayGamesPlatform.Instance.localUser.id, rival.text);
            Assert.Contains(SegmentController._instance.Segments, s => s.transform.position == rival.transform.position);
        }
    }
}
