/*
 * Keeps the running money score for a run and shows it on screen. StartGame begins a timed drain,
 * and MilestoneReached and ModifyScore queue changes that each run TweenScoreChange. That
 * coroutine spawns a floating gain/loss label, waits in real time, applies the change to CurrScore
 * and animates displayScore toward it; Update prints displayScore every frame. GameOver acts once,
 * guarded by gameOver: it stops the drain, hides the HUD and tells the player, pause menu,
 * game-over screen and backgrounds that the run ended. Other scripts reach this component through
 * the static _instance, which Start sets.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class HUDScript : MonoBehaviour
{
    public static HUDScript _instance = null;
    public RectTransform MilestoneText;
    public Text MoneyText;
    public RectTransform GainLossText;
    int oldScore;
    public int CurrScore;	
	public int HighScore;
	/// <summary>
	/// The value Update prints; it lags behind CurrScore while a LeanTween value tween moves it.
	/// </summary>
	int displayScore;
	/// <summary>
	/// Running sum of every change applied since the component loaded.
	/// </summary>
	int gainLossValue;
	/// <summary>
	/// True while the score tween with id 32 runs; EndTween clears it when that tween completes.
	/// </summary>
	bool alreadyTweening = false;
    /// <summary>
    /// Set by MilestoneReached just before its ModifyScore call, so the next TweenScoreChange to
    /// start carries the end-of-run check.
    /// </summary>
    bool isMilestone = false;
	int accumulatedWealth;
	public int AccumulatedWealth {
		get {
			return accumulatedWealth;
		}
	}
	public AnimationCurve milestonepopinout;
    public bool GODMODE = false;

    public int ScoreDecrementAmount;
    public int ScoreDecrementDelay;
    bool gameOver = false;
    // Use this for initialization
    void Start()
    {
        // Sizes LeanTween's pool for up to 800 simultaneous tweens.
        LeanTween.init(800);
        _instance = this;
        MilestoneText.anchoredPosition = new Vector3(500, -10, 0);
        // Parks the HUD 1200 units above its resting place; Show slides it to local Y 0 and
        // HideGameHUD to 800.
        GetComponent<RectTransform>().localPosition = new Vector3(0, 1200f, 0);
        // The template label is made fully transparent, so only the clones made in
        // TweenScoreChange are seen.
        GainLossText.GetComponent<Text>().color = new Color(0, 0, 0, 0);
        CurrScore = 100;
        HighScore = 100;
        displayScore = 100;
        MoneyText.text = "<color=#33DD33>$</color>100";
    }


    public void StartGame()
    {
        // Started by name, so GameOver can stop it by name.
        StartCoroutine("ScoreDecrement");
        PauseMenuScript._instance.StartGame();
    }
    public IEnumerator ScoreDecrement()
    {
        while(true)
        {
            yield return new WaitForSeconds(ScoreDecrementDelay);
            ModifyScore(-ScoreDecrementAmount);
            // GameOver also stops this coroutine by name, so no drain follows the end of the run.
            if(gameOver)
            {
                break;
            }
        }
        yield break;
    }

    public void MilestoneReached(int scoreChange, int quarterIndex)
    {
		// This compares against CurrScore as it stands, without changes still waiting to apply.
		// Example: CurrScore 30 and scoreChange -50 give -20, so GameOver runs and the change
		// still plays. With GODMODE the milestone is always celebrated.
		if(CurrScore + scoreChange < 0 && !GODMODE) {
			GameOver();
			ModifyScore(scoreChange);
		}
		else
        {
            // quarterIndex counts quarters, four per year. 8 shows "Y2 Clear!" and scales the
            // drain by 1.11; 9 shows "Y2 Q1 Clear!" and scales it by 1.01. CeilToInt turns a drain
            // of 10 into 12 (from 11.1) or 11 (from 10.1), so a positive drain grows by at least
            // one at each milestone.
            if (quarterIndex%4==0)
            {
                SoundManager.PlaySFX(SoundManager.Load("YearClear"));
                ScoreDecrementAmount = Mathf.CeilToInt(ScoreDecrementAmount * 1.11f);
                MilestoneText.GetComponent<Text>().text = string.Format("Y{0} Clear!", (quarterIndex / 4).ToString());
            }
			else
        	{
                ScoreDecrementAmount = Mathf.CeilToInt(ScoreDecrementAmount * 1.01f);
        		MilestoneText.GetComponent<Text>().text = string.Format("Y{0} Q{1} Clear!", (quarterIndex/4).ToString(), (quarterIndex%4).ToString());
                if(quarterIndex%4==1)
                    SoundManager.PlaySFX(SoundManager.Load("Checkpoint_A"));
                else if(quarterIndex%4==2)
                    SoundManager.PlaySFX(SoundManager.Load("Checkpoint_B"));
                else if(quarterIndex%4==3)
                    SoundManager.PlaySFX(SoundManager.Load("Checkpoint_C"));
        	}
			MilestoneText.GetComponent<Text>().color = new Color(1, 1, 1, 1);
			// Moves the banner to (-10, -10) over one second, shaped by the milestonepopinout
			// curve; it ignores time scale, so it still plays while paused.
			LeanTween.move(MilestoneText,new Vector3(-10, -10), 1).setEase(this.milestonepopinout).setIgnoreTimeScale(true);
			isMilestone = true;
			ModifyScore(scoreChange);
		}
    }
    /// <summary>
    /// Only queues the change, and CurrScore moves about 0.7 s later in TweenScoreChange. Gains are
    /// added to accumulatedWealth at once, and losses never reduce it.
    /// </summary>
    public void ModifyScore(int scoreChange)
    {
        StartCoroutine(TweenScoreChange(scoreChange));
		if(scoreChange > 0)
		{
			accumulatedWealth += scoreChange;
		}
    }

    IEnumerator TweenScoreChange(int scoreChange)
    {
        // Each change takes the milestone flag as it starts, so another change in flight can't
        // clear it first.
        bool milestone = isMilestone;
        isMilestone = false;
        // Each change gets its own clone of the template, placed on it and destroyed after two
        // seconds whatever the coroutine does.
        RectTransform newGainLoss = GameObject.Instantiate(GainLossText.gameObject).GetComponent<RectTransform>();
        newGainLoss.SetParent(GainLossText.parent, false);
        newGainLoss.position = GainLossText.position;
        newGainLoss.localScale = Vector3.one;
        Destroy(newGainLoss.gameObject, 2);

        if (scoreChange > 0)
        {
            newGainLoss.GetComponent<Text>().color = new Color(0, 1, 0, 1);
            // Amounts are shown in thousands: 25 shows "+25k" and -10 shows "-10k".
            newGainLoss.GetComponent<Text>().text = "+" + scoreChange.ToString() + "k";
        }
        else if (scoreChange < 0)
        {
            newGainLoss.GetComponent<Text>().color = new Color(1, 0, 0, 1);
            newGainLoss.GetComponent<Text>().text = scoreChange.ToString() + "k";
        }
        else
        {
            newGainLoss.GetComponent<Text>().color = new Color(0, 0, 0, 1);
            newGainLoss.GetComponent<Text>().text = "+0k";
        }


        // Leaves the label visible for 0.7 s before the score moves. The wait uses real time, so a
        // paused game does not stall it.
        yield return StartCoroutine(WaitForRealSeconds(0.7f));

        // Until this point CurrScore still excludes the change.
        oldScore = CurrScore;
        CurrScore = oldScore + scoreChange;
        gainLossValue = gainLossValue + scoreChange;

        // A newer change replaces the running score tween. The new tween starts from the current
        // displayScore, so the count does not jump back.
        if (alreadyTweening)
        {
            LeanTween.cancel(32);
            LeanTween.cancel(33);
        }
        // Counts displayScore from where it stands to the new CurrScore over 0.7 s, eased out.
        LeanTween.value(gameObject, displayScore, CurrScore, 0.7f).setOnUpdate(SetScoreValue).setEase(LeanTweenType.easeOutQuad).setIgnoreTimeScale(true).setOnComplete(EndTween).setId(32);
        alreadyTweening = true;

        if (gainLossValue == 0)
        {
            LeanTween.textAlpha(newGainLoss, 0, 0.4f).setIgnoreTimeScale(true);
        }
        else
        {
            LeanTween.textAlpha(newGainLoss, 0, 0.4f).setIgnoreTimeScale(true);
            LeanTween.moveLocalY(newGainLoss.gameObject, 0, 0.4f).setIgnoreTimeScale(true);
        }
        yield return StartCoroutine(WaitForRealSeconds(1f));
		// Only a change that carried the milestone flag can end the run here, about 1.7 s after it
		// was queued. A drain alone down to zero or below does not end it.
		if(milestone)
        {
            if (CurrScore <= 0 && !GODMODE && !gameOver)
            {
                GameOver();
            }
		}
        // HighScore rises only after the full 1.7 s delay.
        if(CurrScore > HighScore)
        {
            HighScore = CurrScore;
        }
    }
    public void Show()
    {
        LeanTween.moveLocalY(this.gameObject, 0f, 1).setIgnoreTimeScale(true).setEase(LeanTweenType.easeInOutBack);
    }
    /// <summary>
    /// Guarded by gameOver, so later calls from MilestoneReached or TweenScoreChange do nothing.
    /// </summary>
    public void GameOver()
    {
        if(!gameOver)
        {
            gameOver = true;
            Player._instance.gameOver = true;
            PreGameController._instance.enabledGame = false;
            HideGameHUD();
            PauseMenuScript._instance.GameOver();
            GameOverScript._instance.Show();
            GoogleAdsBanner._instance.HideBanner();
            MenuScript menu = GameObject.Find("Menu").GetComponent<MenuScript>();

            SoundManager.PlaySFX(SoundManager.Load("Death"));
            SoundManager.StopSFXObject(menu.preGameBGM);
            // After the death sound, restarts the menu's looping source on the pre-start track.
            SoundManager.PlaySFXLoop(menu.preGameBGM, SoundManager.Load("BGM_PreStart"));//Ending BGM
            SoundManager.StopSFXObject(Player._instance.audSrcForSteps);
            
            StopCoroutine("ScoreDecrement");

            Fader._instance.Flash();

            // Every scrolling background gets the message. DontRequireReceiver skips any that has
            // no GameOver method.
            SuperScrollingBG[] ScrollingBGs = FindObjectsOfType<SuperScrollingBG>();
            foreach (SuperScrollingBG ssbg in ScrollingBGs)
            {
                ssbg.SendMessage("GameOver", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    public void HideGameHUD()
    {
        LeanTween.moveLocalY(this.gameObject, 800, 1).setIgnoreTimeScale(true).setEase(LeanTweenType.easeInOutBack);
    }

    void EndTween()
    {
        alreadyTweening = false;
    }

    /// <summary>
    /// Flooring keeps the shown value at or below the tweened one while it rises; the last step
    /// lands on CurrScore.
    /// </summary>
    void SetScoreValue(float value)
    {
        displayScore = Mathf.FloorToInt(value);
    }

    void Update()
    {
        // Uses thousands separators in the current culture, so 12345 shows as $12,345k with a
        // smaller k.
        MoneyText.text = "<color=#33DD33>$</color>" + displayScore.ToString("N0") + "<size=30>k</size>";
    }

    /// <summary>
    /// Polls realtimeSinceStartup each frame, so it finishes even when Time.timeScale is 0.
    /// </summary>
    IEnumerator WaitForRealSeconds(float time)
    {
        float startTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - startTime < time)
        {
            yield return 1;
        }
    }
}
