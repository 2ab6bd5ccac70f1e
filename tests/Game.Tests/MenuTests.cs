/*
 * Covers the loading screen and the main menu. The fill bar is partway at one second, the scene
 * stays at build index 0 until between 2.4 s and 2.6 s and then switches to 1 as the bar's flash
 * turns on. On the menu, How to play and Credits each hide the other buttons until the same button
 * closes the window, and hovering Play plays a sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void LoadingScreenFillsItsBarThenSwitchesToTheGame()
    {
        using (var game = new Session())
        {
            game.Run("wait 1");
            Image bar = Session.Find<Image>("FillBar");
            Assert.InRange(bar.fillAmount, 0.01f, 0.99f);
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

            game.Run("wait 1.4");
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
            // _FlashAmount stays 0 until the scene changes and reads 1 right after, so the flash
            // and the switch come together.
            Assert.Equal(0f, bar.material.GetFloat("_FlashAmount"));

            string screen = game.Run("wait 0.2", "look");
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(1f, bar.material.GetFloat("_FlashAmount"));
            Assert.Contains("Title: OFFICE RUNNER", screen);
        }
    }

    [Fact]
    public void MenuWindowsHideTheOtherButtonsAndButtonsSoundOnHover()
    {
        using (var game = new Session())
        {
            Assert.Contains("sound BGM_PreStart", game.ToMenu());
            Assert.True(Session.Find<MenuScript>("Menu").preGameBGM.isPlaying);

            game.Run("click How to play");
            Assert.Null(GameObject.Find("Play"));
            Assert.Null(GameObject.Find("Credits"));
            // The window gets 0.6 s before the second click; after the same wait the credits
            // window sits at local position zero.
            game.Run("wait 0.6", "click How to play");
            Assert.NotNull(GameObject.Find("Play"));
            Assert.NotNull(GameObject.Find("Credits"));

            game.Run("click Credits", "wait 0.6");
            Assert.Null(GameObject.Find("Play"));
            Assert.Null(GameObject.Find("How to play"));
            Assert.Equal(Vector3.zero, Session.Find<RectTransform>("CreditsWindow").localPosition);
            game.Run("click Credits");
            Assert.NotNull(GameObject.Find("Play"));
            Assert.NotNull(GameObject.Find("How to play"));

            Assert.Contains("sound ButtonHover", game.Run("hover Play"));
        }
    }
}
