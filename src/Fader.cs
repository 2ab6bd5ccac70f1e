/*
 * Fades a full-screen Image overlay in on start, flashes it white on demand, and fades it to black
 * before quitting or reloading the scene. Start stores the static instance and runs FadeIn;
 * FadeToRestart and FadeToQuit set fadingTo and run FadeOut, which ends in QuitOrRestart. A
 * restart either reloads the active scene at once or first shows an interstitial ad, then reloads
 * when the ad closes, fails to load or times out. Fades and the flash run on real time, so they
 * still play while timeScale is 0.
 */
using GoogleMobileAds.Api;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Fader : MonoBehaviour
{
    public static Fader _instance;
    FadeMode fadingTo;
    /// <summary>
    /// Set by FadeOut so later FadeToRestart or FadeToQuit calls start no second fade.
    /// </summary>
    bool alreadyFading = false;
    Image myImage;
	void Start ()
    {
        _instance = this;
        myImage = GetComponent<Image>();
        myImage.color = new Color(0f, 0f, 0f, 1f);
        StartCoroutine(FadeIn());
    }

    public void FadeToRestart()
    {
        if (!alreadyFading)
        {
            fadingTo = FadeMode.Restart;
            StartCoroutine(FadeOut());
        }
    }

    public void FadeToQuit()
    {
        if (!alreadyFading)
        {
            fadingTo = FadeMode.Quit;
            StartCoroutine(FadeOut());
        }
    }

    public void Flash()
    {
        myImage.enabled = true;
        myImage.color = new Color(1f, 1f, 1f, 0f);
        // The punch ease raises alpha and brings it back down over 0.25 seconds, ignoring
        // timeScale, and DisableFader then hides the image.
        LeanTween.alpha(GetComponent<RectTransform>(), 1f, 0.25f).setEase(LeanTweenType.punch).setIgnoreTimeScale(true).setOnComplete(DisableFader);
    }

    void DisableFader()
    {
        myImage.enabled = false;
    }

    IEnumerator FadeIn()
    {
        Color col = myImage.color;
        col.r = 0f;
        col.b = 0f;
        col.g = 0f;
        col.a = 1f;
        // Alpha drops by 0.05 every 0.05 real seconds, so about 20 steps take about one second.
        while (col.a > 0f)
        {
           
            col.a -= 0.05f;
            yield return StartCoroutine(WaitForRealSeconds(0.05f));
            myImage.color = col;
        }
        // Float steps can stop just short of or past zero, so the final value is set exactly.
        col.a = 0f;
        myImage.color = col;
        myImage.enabled = false;
    }

    IEnumerator FadeOut()
    {
        alreadyFading = true;
        myImage.enabled = true;
        Color col = myImage.color;
        col.r = 0f;
        col.b = 0f;
        col.g = 0f;
        col.a = 0f;
        while (col.a < 1f)
        {
            col.a += 0.05f;
            yield return StartCoroutine(WaitForRealSeconds(0.05f));
            myImage.color = col;
        }
        col.a = 1f;
        myImage.color = col;
        QuitOrRestart();
    }

    void QuitOrRestart()
    {
        if (fadingTo == FadeMode.Quit)
        {
            GoogleAdsBanner._instance.CleanUp();
            
            Application.Quit();
        }
        else if (fadingTo == FadeMode.Restart)
        {
            // Each test draws a fresh Random.value. Under 10 seconds there is a 70% chance of a
            // direct reload. At 40 seconds a 10% roll is tried, then a 2% roll, and otherwise an
            // ad is shown.
            if (Time.timeSinceLevelLoad < 10f && Random.value < 0.7f)
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }
            else if (Time.timeSinceLevelLoad >= 10f && Random.value < 0.1f)
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }
            else if (Time.timeSinceLevelLoad >= 35f && Random.value < 0.02f)
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }
            else
            {
                StartCoroutine(IStartIntersitial());
            }
        }
    }

    IEnumerator IStartIntersitial()
    {
        InterstitialAd ia = GoogleAdsBanner._instance.RequestIntersitial();
        // The handlers are attached before waiting, so a load failure or a closed ad still reloads
        // the scene.
        ia.OnAdFailedToLoad += IntersitialFailed;
        ia.OnAdClosed += IntersitialClosed;
        // Unscaled time, so the 8 second timeout also expires while timeScale is 0.
        float failTime = Time.unscaledTime + 8f;

        while (!ia.IsLoaded())
        {
            // Past the 8 second limit the scene reloads without showing an ad.
            if (Time.unscaledTime > failTime)
            {
                GoogleAdsBanner._instance.CleanUp();
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }
            yield return new WaitForEndOfFrame();
        }
        ia.Show();
    }

    /// <summary>
    /// Shares the cleanup and reload with the closed and timeout paths.
    /// </summary>
    void IntersitialFailed(object sender, AdFailedToLoadEventArgs e)
    {
        GoogleAdsBanner._instance.CleanUp();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    void IntersitialClosed(object sender, System.EventArgs e)
    {
        GoogleAdsBanner._instance.CleanUp();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    IEnumerator WaitForRealSeconds(float time)
    {
        // Measures realtimeSinceStartup and yields once per frame until the time has passed, so
        // the wait ignores timeScale.
        float startTime = Time.realtimeSinceStartup;

        while (Time.realtimeSinceStartup - startTime < time)
        {
            yield return 1;
        }
    }
}
