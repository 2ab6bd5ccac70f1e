/*
 * Pauses and resumes a run by setting Time.timeScale and showing or hiding an overlay image and
 * text. Pausing is allowed only between StartGame and GameOver, which set canPause. The P and
 * Escape keys toggle it from Update, and AdPause has the object/EventArgs event-handler shape and
 * always pauses.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMenuScript : MonoBehaviour {
	public Text pauseText;
	public Image myImage;
    public static PauseMenuScript _instance = null;
    bool isPaused = false;
    bool canPause;
    public UnityEngine.UI.Button Pausebutton;
    public bool IsPaused
    {
        get
        {
            return isPaused;
        }
    }

	void Awake () {
        _instance = this;
		myImage = GetComponent<Image> ();
        canPause = false;
        pauseText.enabled = false;
		myImage.enabled = false;
        // The overlay stays active, hidden by its disabled image and text, so Update can read the
        // pause keys during play.
	}
	
    public void StartGame()
    {
        LeanTween.scale(Pausebutton.gameObject, Vector3.one, 0.5f).setFrom(Vector3.zero).setIgnoreTimeScale(true);
        canPause = true;
    }


	/// <summary>
	/// While paused, the footstep source is muted and the menu music drops to 0.35 rather than
	/// stopping. Resuming restores them to 0.23 and 1.
	/// </summary>
	public void TogglePaused()
	{
        SoundManager.PlaySFX(SoundManager.Load("ButtonPress"));

		if (isPaused) {
            Player._instance.audSrcForSteps.volume = 0.23f;
            GameObject.Find("Menu").GetComponent<MenuScript>().preGameBGM.volume = 1f;
			Resume();
		} else {
		    Player._instance.audSrcForSteps.volume = 0f;
            GameObject.Find("Menu").GetComponent<MenuScript>().preGameBGM.volume = 0.35f;
            Pause();
		}
	}

    public void AdPause(object sender, System.EventArgs args)
    {
			Pause();
    }

    public void Pause()
    {
        // A time scale of 0 halts scaled waits such as the score drain and the countdown. The
        // HUD's real-time waits and unscaled tweens keep running.
        Time.timeScale = 0f;
        pauseText.enabled = true;
        myImage.enabled = true;
        isPaused = true;
        gameObject.SetActive(true);
        Pausebutton.gameObject.SetActive(false);
    }
    public void Resume()
    {
        Time.timeScale = 1f;
        pauseText.enabled = false;
        myImage.enabled = false;
        isPaused = false;
        Pausebutton.gameObject.SetActive(true);
    }

    public void GameOver(){
            Pausebutton.gameObject.SetActive(false);
            canPause = false;
    }
    void Update()
	{
        if (canPause)
        {
            if (Input.GetKeyDown(KeyCode.P) || Input.GetKeyDown(KeyCode.Escape))
            {
                TogglePaused();
            }
        }
    }

}
