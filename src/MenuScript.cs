/*
 * Runs the title screen. It signs the player in to Google Play Games, keeps the sign-in label and
 * social buttons in step, and toggles the how-to-play and credits panels. StartGame hides the
 * start screen and plays timed logo stamps and camera shakes. After 2.5 s a countdown shows 3, 2,
 * 1, GO and calls ActualStartGame, which enables the game and starts the HUD's score drain.
 * SkipStart goes straight to ActualStartGame from Awake. The AudioSource made in Start plays the
 * looping music, which HUDScript and PauseMenuScript reach through the object named Menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;
using GooglePlayGames;

public class MenuScript : MonoBehaviour {
    /// <summary>
    /// When set, Awake skips the title and countdown and starts a run at once.
    /// </summary>
    public bool SkipStart;
    public GameObject PlayButton;
    public GameObject HTPButton;
    public GameObject CreditsButton;
    public RectTransform HTPWindow;
    public RectTransform CreditsWindow;
    /// <summary>
    /// Resting position the panels slide back to when closed.
    /// </summary>
    public Vector3 OriginVector;
    public float TweenDuration;
    /// <summary>
    /// Open state of the two panels; each toggle flips only its own flag.
    /// </summary>
    bool htpActive;
    bool credActive;


    public RectTransform RTStartScreen;
    public RectTransform RTPregame;
    public RectTransform Logo1;
    public RectTransform Logo2;
    public RectTransform Logo3;
    public RectTransform Logo4;
    public RectTransform Logo5;
    public RectTransform Logo6;
    public RectTransform CDText;

    public AudioSource preGameBGM;

    void Awake()
    {
        // Slides the menu to local zero over 0.5 s in unscaled time.
        LeanTween.moveLocal(gameObject, Vector3.zero, 0.5f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeInOutBack);
        Logo1.gameObject.SetActive(false);
        Logo2.gameObject.SetActive(false);
        Logo3.gameObject.SetActive(false);
        Logo4.gameObject.SetActive(false);
        Logo5.gameObject.SetActive(false);
        Logo6.gameObject.SetActive(false);
        CDText.gameObject.SetActive(false);
        // Keeps the device screen from dimming or sleeping.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        GooglePlayGames.PlayGamesPlatform.Activate();
        // If the first sign-in attempt fails, it falls back to Social.localUser.Authenticate.
        // OtherEmployees is told only after a success. The label is refreshed at once and again in
        // the callback.
        GooglePlayGames.PlayGamesPlatform.Instance.Authenticate((bool success1) =>
        {
            if (success1)
            {
                CheckPlayerSignedIn();
                OtherEmployees._instance.OnSignIn();
            }
            else
            {
                Social.localUser.Authenticate((bool success2) =>
                {
                    CheckPlayerSignedIn();
                    if (success2)
                        OtherEmployees._instance.OnSignIn();
                });
                CheckPlayerSignedIn();
            }
        }, true);

        // Does what StartGame and the countdown do, without the intro: the start screen leaves and
        // the run and HUD start at once.
        if(SkipStart)
        {
            LeanTween.move(RTStartScreen, new Vector3(0, 1000, 0), 0.5f).setIgnoreTimeScale(true);
            ActualStartGame();
            HUDScript._instance.Show();
        }
    }

    /// <summary>
    /// Signs out of Play Games and starts sign-in again through Social.localUser, refreshing the
    /// label before and after the callback.
    /// </summary>
    public void TryNewLogin()
    {
        GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
        Social.localUser.Authenticate((bool success2) =>
        {
            CheckPlayerSignedIn();
            if (success2)
                OtherEmployees._instance.OnSignIn();
        });
        CheckPlayerSignedIn();
    }

    public UnityEngine.UI.Button Achievements;
    public UnityEngine.UI.Button Leaderboards;
    public UnityEngine.UI.Text SignInStatus;

    void Start()
    {
        // Created at run time and kept in preGameBGM. The countdown's GO switches it to the
        // in-game track, and HUDScript.GameOver switches it back.
        preGameBGM = gameObject.AddComponent<AudioSource>();
        SoundManager.PlaySFXLoop(preGameBGM, SoundManager.Load("BGM_PreStart"));//Menu BGM
    }

    /// <summary>
    /// Shows and enables both social buttons together, or hides and disables both.
    /// </summary>
    private void SetSocialPanel(bool b)
    {
        Achievements.gameObject.SetActive(b);
        Leaderboards.gameObject.SetActive(b);

        Achievements.interactable = b;
        Leaderboards.interactable = b;
    }

    /// <summary>
    /// Polled every frame from Update, so the label also follows sign-in changes made outside the
    /// callbacks.
    /// </summary>
    void CheckPlayerSignedIn()
    { 
        if(Social.localUser.authenticated == false)
        {
            SignInStatus.text = "Not signed in.";
            SetSocialPanel(false);
        }
        else
        {
            SignInStatus.text = "Welcome, " + Social.localUser.userName + "!";
            SetSocialPanel(true);
        }
    }

    void Update()
    {
        CheckPlayerSignedIn();
    }

    /// <summary>
    /// Handles the play button. The run itself starts later, from the countdown that Hide
    /// schedules.
    /// </summary>
    public void StartGame()
    {
        SoundManager.PlaySFX(SoundManager.Load("ButtonPress"));
        PlayButton.SetActive(false);
        HTPButton.SetActive(false);
        CreditsButton.SetActive(false);
        Hide();
        HUDScript._instance.Show();

    }

    public void ToggleHowToPlayWindow()
    {
        SoundManager.PlaySFX(SoundManager.Load("ButtonPress"));
        // Opening a panel hides the play button and the other panel's button; closing shows them
        // again. Cancelling first lets a quick second press reverse a slide still in motion.
        htpActive = !htpActive;
        if (htpActive)
        {
            PlayButton.SetActive(false);
            CreditsButton.SetActive(false);
            LeanTween.cancel(HTPWindow.gameObject);
            LeanTween.move(HTPWindow, new Vector3(0, 0, 0), TweenDuration).setEase(LeanTweenType.easeOutBounce);
        }
        else
        {
            PlayButton.SetActive(true);
            CreditsButton.SetActive(true);
            LeanTween.cancel(HTPWindow.gameObject);
            LeanTween.move(HTPWindow, OriginVector, TweenDuration);
        }
    }

    public void ToggleCreditsWindow()
    {
        SoundManager.PlaySFX(SoundManager.Load("ButtonPress"));
        credActive = !credActive;
        if (credActive)
        {
            PlayButton.SetActive(false);
            HTPButton.SetActive(false);
            LeanTween.cancel(CreditsWindow.gameObject);
            LeanTween.move(CreditsWindow, new Vector3(0, 0, 0), TweenDuration).setEase(LeanTweenType.easeOutBounce);
        }
        else
        {
            PlayButton.SetActive(true);
            HTPButton.SetActive(true);
            LeanTween.cancel(CreditsWindow.gameObject);
            LeanTween.move(CreditsWindow, OriginVector, TweenDuration);
        }
    }

    public void PlayStampSound()
    {
        SoundManager.PlaySFX(SoundManager.Load("WordStamp"));
    }
    public void PlayBeepSound()
    {
        SoundManager.PlaySFX(SoundManager.Load("CashIn_Timer"));
    }

    /// <summary>
    /// Timeline in seconds after the call: the start screen leaves over 0 to 0.5 and the first two
    /// logo parts scale in at 0.6. The rest stamp down from five times size at 1.0, 1.2, 1.4 and
    /// 1.6, while the camera shakes. At 2.5 Logo1 flies off to the right and the countdown begins.
    /// </summary>
    public void Hide()
    {
        LeanTween.move(RTStartScreen, new Vector3(0, 1000, 0), 0.5f).setIgnoreTimeScale(true);
        Logo1.gameObject.SetActive(true);
        Logo2.gameObject.SetActive(true);
        Logo3.gameObject.SetActive(true);
        Logo4.gameObject.SetActive(true);
        Logo5.gameObject.SetActive(true);
        Logo6.gameObject.SetActive(true);
        CDText.gameObject.SetActive(true);

        int shakeMultiple = 5;

        // Each part plays WordStamp when its scale tween ends, so six stamps sound between 0.9 and
        // 1.9 s.
        LeanTween.scale(Logo1, Vector3.one, 0.3f).setFrom(Vector3.zero).setDelay(0.6f).setOnComplete(PlayStampSound);
        LeanTween.scale(Logo2, Vector3.one, 0.3f).setFrom(Vector3.zero).setDelay(0.6f).setOnComplete(PlayStampSound);
        LeanTween.scale(Logo3, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutBounce).setFrom(Vector3.one * shakeMultiple).setDelay(1).setOnComplete(PlayStampSound);
        LeanTween.scale(Logo4, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutBounce).setFrom(Vector3.one * shakeMultiple).setDelay(1.2f).setOnComplete(PlayStampSound);
        LeanTween.scale(Logo5, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutBounce).setFrom(Vector3.one * shakeMultiple).setDelay(1.4f).setOnComplete(PlayStampSound);
        LeanTween.scale(Logo6, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutBounce).setFrom(Vector3.one * shakeMultiple).setDelay(1.6f).setOnComplete(PlayStampSound);
        // Fills Logo2's image from 0 to 1 over 0.5 s, starting at 1 s, through Fill.
        LeanTween.value(Logo2.gameObject, 0, 1, 0.5f).setOnUpdate(Fill).setDelay(1f);

        LeanTween.alpha(Logo1, 1, 0.3f).setEase(LeanTweenType.easeOutBounce).setFrom(0f).setDelay(0.6f);
        LeanTween.alpha(Logo2, 1, 0.3f).setEase(LeanTweenType.easeOutBounce).setFrom(0f).setDelay(0.8f);
        LeanTween.alpha(Logo3, 1, 0.3f).setEase(LeanTweenType.easeOutBounce).setFrom(0f).setDelay(1f);
        LeanTween.alpha(Logo4, 1, 0.3f).setEase(LeanTweenType.easeOutBounce).setFrom(0f).setDelay(1.2f);
        LeanTween.alpha(Logo5, 1, 0.3f).setEase(LeanTweenType.easeOutBounce).setFrom(0f).setDelay(1.4f);
        LeanTween.alpha(Logo6, 1, 0.3f).setEase(LeanTweenType.easeOutBounce).setFrom(0f).setDelay(1.6f);

        StartCoroutine(Shake());

        LeanTween.moveX(Logo1, 1200, 0.5f).setEase(LeanTweenType.easeInQuad).setFrom(0).setDelay(2.5f);
        LeanTween.textAlpha(CDText, 1, 0.3f).setEase(LeanTweenType.easeOutBounce).setFrom(0f).setDelay(2.5f);
        LeanTween.scale(CDText, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutBounce).setFrom(Vector3.one * 9f).setDelay(2.5f);
        LeanTween.move(CDText, Vector3.zero, 0.5f).setEase(LeanTweenType.easeInQuad).setFrom(0).setDelay(2.5f);
        // After 2.5 s, CountDown starts the ICountdown coroutine.
        LeanTween.delayedCall(2.5f, CountDown);
        LeanTween.scale(CDText, Vector3.one * 2f, 0.5f).setEase(LeanTweenType.punch);
    }
    /// <summary>
    /// The four shakes start at 1, 1.2, 1.4 and 1.6 s after Hide, when Logo3 through Logo6 begin to
    /// stamp.
    /// </summary>
    IEnumerator Shake()
    {
        yield return new WaitForSeconds(1);
        StartCoroutine(ShakeExtensions.LinearShake(Camera.main.transform, 0.2f, 0.1f, ShakeExtensions.Axis.XY, true));
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(ShakeExtensions.LinearShake(Camera.main.transform, 0.2f, 0.1f, ShakeExtensions.Axis.XY, true));
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(ShakeExtensions.LinearShake(Camera.main.transform, 0.2f, 0.1f, ShakeExtensions.Axis.XY, true));
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(ShakeExtensions.LinearShake(Camera.main.transform, 0.2f, 0.1f, ShakeExtensions.Axis.XY, true));
    }
    /// <summary>
    /// Counts 3, 2, 1 in 0.7 s steps of scaled time, so a pause stalls it. Each number beeps when
    /// its punch ends.
    /// </summary>
    IEnumerator ICountdown()
    {
        LeanTween.scale(CDText, Vector3.one * 4f, 0.5f).setEase(LeanTweenType.punch).setOnComplete(PlayBeepSound);
        CDText.GetComponent<Text>().text = "3";
        yield return new WaitForSeconds(0.7f);
        LeanTween.scale(CDText, Vector3.one * 4f, 0.5f).setEase(LeanTweenType.punch).setOnComplete(PlayBeepSound);
        CDText.GetComponent<Text>().text = "2";
        yield return new WaitForSeconds(0.7f);
        LeanTween.scale(CDText, Vector3.one * 4f, 0.5f).setEase(LeanTweenType.punch).setOnComplete(PlayBeepSound);
        CDText.GetComponent<Text>().text = "1";
        yield return new WaitForSeconds(0.7f);
        // The run starts on GO, about 4.6 s after Hide. The in-game music takes over only when
        // this punch finishes.
        SoundManager.PlaySFX(SoundManager.Load("Timer_Go"),false,0.35f);
        LeanTween.scale(CDText, Vector3.one * 4f, 0.5f).setEase(LeanTweenType.punch).setOnComplete(ChangeBGM);
        CDText.GetComponent<Text>().text = "GO";
        LeanTween.textAlpha(CDText, 0, 0.2f).setDelay(0.2f);
        ActualStartGame();



        // One second later, after GO has faded, the start and pre-game screens are switched off.
        yield return new WaitForSeconds(1f);
        RTStartScreen.gameObject.SetActive(false);
        RTPregame.gameObject.SetActive(false);
    }

    void ChangeBGM()
    {

        SoundManager.StopSFXObject(preGameBGM);
        SoundManager.PlaySFXLoop(preGameBGM, SoundManager.Load("BGM_8Bit"));
    }

    void CountDown()
    {
        StartCoroutine(ICountdown());
    }

    /// <summary>
    /// Shared by SkipStart and the countdown. It enables play through PreGameController, then
    /// starts the HUD drain and shows the pause button.
    /// </summary>
    public void ActualStartGame(){
        PreGameController._instance.EnableGame();
        HUDScript._instance.StartGame();
    }

    void Fill( float num){
        Logo2.GetComponent<Image>().fillAmount = num;
    }

    /// <summary>
    /// Does nothing unless the player is signed in, matching SetSocialPanel, which hides these
    /// buttons when signed out.
    /// </summary>
    public void ToggleAchievementsWindow()
    {
        if (Social.localUser.authenticated == true){
            SoundManager.PlaySFX(SoundManager.Load("ButtonPress"));
            Social.ShowAchievementsUI();
        }
    }

    public void ToggleLeaderboardsWindow()
    {
        if (Social.localUser.authenticated == true)
        {
            SoundManager.PlaySFX(SoundManager.Load("ButtonPress"));
            Social.ShowLeaderboardUI();
        }
    }
}
