/*
 * Runs the game-over screen. Start hides the panel and its texts; Show slides the panel in while
 * easing time scale to zero, then starts TweenScores. TweenScores stamps each stat line in using
 * real-time waits and shakes, then rolls the final score from 0 up to rankScore. Each rolled value
 * goes through SetScore, which promotes the player through ten ranks at fixed thresholds, swapping
 * sprite and title, bursting coins and reporting achievements. A click or jump key while canSkip
 * is true stops the coroutine and every LeanTween and calls SetScores, which puts everything in
 * its final state at once. Both paths end by cycling the final score colour, spawning coin
 * fountains, posting two leaderboard scores and bouncing in the restart and quit buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using GooglePlayGames;

public class GameOverScript : MonoBehaviour {

	/// <summary>
	/// Assigned in Start, so it holds whichever instance ran Start last.
	/// </summary>
	public static GameOverScript _instance;

	public Text ScoreText;
	/// <summary>
	/// Floor of the current rolled value. Update copies it into ScoreText every frame, and
	/// SetScores uses it to choose how many coin bursts to fire.
	/// </summary>
	private int DisplayScore;
	/// <summary>
	/// The HUD high score as captured by Show; TweenScores uses it to set the roll length.
	/// </summary>
	private int NewScore;

	private LeanTweenType scoreTween;

	public GameObject coinFountain;

	[Header("UI")]
	public Text GameText;
	public Text OverText;

	[Space(10)]
	public Text YearLabelText;
	public Text YearValueText;
	public Text YearPostfixText;

	[Space(10)]
	public Text HighestMoneyLabelText;
	public Text HighestMoneyValueText;

	[Space(10)]
	public Text AccuMoneyLabelText;
	public Text AccuMoneyValueText;

	[Space(10)]
	public Text FinalScoreLabelText;
	public Text FinalScoreValueText;

	[Header("Buttons")]
	public RectTransform RestartButton;
	public RectTransform QuitButton;

	/// <summary>
	/// Number of rank thresholds already passed, from 0 to 10. Each SetScore block checks this
	/// field, so a rank fires only once even though the roll stays above its threshold for many
	/// frames.
	/// </summary>
	public int currRankIndex = 0;
	/// <summary>
	/// Position in ColorTweenFinalScore's colour cycle.
	/// </summary>
	private int targetTweenColorIndex;

	/// <summary>
	/// Grows by one with every CoinBurst, so the fountains spawned at the end match the bursts
	/// fired during the roll and in SetScores.
	/// </summary>
	public int fountainsToSpawn;

	public GameObject coinBurst;

	public Sprite playerSprite1;
	public Sprite playerSprite2;
	public Sprite playerSprite3;
	public Sprite playerSprite4;
	public Sprite playerSprite5;
	public Sprite playerSprite6;
	public Sprite playerSprite7;
	public Sprite playerSprite8;
	public Sprite playerSprite9;
	public Sprite playerSprite10;
	public Text PlayerTitle;

	private int rankScore;
	/// <summary>
	/// Only BackgroundRankCalculation sets this, when TweenScores starts; until then it reads 0.
	/// </summary>
	public int RankScore{
		get{return rankScore;}
	}
	
	/// <summary>
	/// Makes Show run only once; nothing in this class clears it.
	/// </summary>
	private bool once;

	/// <summary>
	/// True from the start of TweenScores until its roll finishes. Update only listens for the skip
	/// input while this is set.
	/// </summary>
	public bool canSkip;

	// Use this for initialization
	void Start () {
		currRankIndex = 0;
		targetTweenColorIndex = 0;

		// Static handle other scripts can use to reach the screen.
		_instance = this;

		// The buttons start at zero scale and inactive, because the later bounce tweens grow them
		// from nothing.
		RestartButton.localScale = Vector3.zero;
		QuitButton.localScale = Vector3.zero;

		RestartButton.gameObject.SetActive(false);
		QuitButton.gameObject.SetActive(false);

		RectTransform t = gameObject.GetComponent<RectTransform>();
		// Moves the panel up by two screen heights, off the screen. Show's moveLocalY to 0 brings
		// it back.
		t.localPosition = t.localPosition + new Vector3(0, Screen.height*2, 0);

		// Subtracting 1 from alpha turns an opaque text (alpha 1) fully transparent. Value texts
		// also get zero scale; labels are only faded because their tweens supply their own start
		// scale.
		YearValueText.color -= new Color(0,0,0,1);
		YearValueText.transform.localScale = Vector3.zero;;

		HighestMoneyValueText.color -= new Color(0,0,0,1);
		HighestMoneyValueText.transform.localScale = Vector3.zero;;

		AccuMoneyValueText.color -= new Color(0,0,0,1);
		AccuMoneyValueText.transform.localScale = Vector3.zero;;

		GameText.color -= new Color(0,0,0,1);
		OverText.color -= new Color(0,0,0,1);
		YearLabelText.color -= new Color(0,0,0,1);
		YearPostfixText.color -= new Color(0,0,0,1);
		HighestMoneyLabelText.color -= new Color(0,0,0,1);
		AccuMoneyLabelText.color -= new Color(0,0,0,1);
		FinalScoreLabelText.color -= new Color(0,0,0,1);
		FinalScoreValueText.color -= new Color(0,0,0,1);
		PlayerTitle.color -= new Color(0,0,0,1);
		// The panel stays inactive until Show turns it on.
		gameObject.SetActive(false);
		
	}

	void BackgroundRankCalculation(){
		// Example: 8 quarters and a distance of 2.0 give 1 + 0.96 + 0.3 = 2.26.
		float TotalDistanceBonus = 1f + (MilestoneController._instance.QuartersPassed*0.12f) + (float)MilestoneController._instance.GetTotalDistance()*0.15f;
		// With HighScore 500 and AccumulatedWealth 1200, this is 650 + 400 * 2.26 = 1554, which
		// ends at SUPERVISOR in SetScore. Wealth is cast to float before dividing by 3, so no
		// integer truncation happens.
		rankScore = Mathf.RoundToInt((float)HUDScript._instance.HighScore*1.3f + (float)HUDScript._instance.AccumulatedWealth/3f*TotalDistanceBonus);
	}

	void ShowScore () {
		// Started by its string name so HandleSkipScoreTween can stop it by the same name.
		StartCoroutine("TweenScores");
	}

	//Stops rolling cash sound
	void StopCashRoll(){
		// Stops the looping roll sound attached to this object before the stop sound plays.
		SoundManager.StopSFXObject(gameObject);
		SoundManager.PlaySFX(SoundManager.Load("CashIn_StopRoll"));
	}

	//Plays stamp sound
	public void PlayStampSound(){
		SoundManager.PlaySFX(SoundManager.Load("WordStamp"));
	}

	//Called from the hud skip button for score tween.
	public void HandleSkipScoreTween(){
		// The coroutine must stop first; otherwise its remaining steps would replay over the
		// finished screen.
		StopCoroutine("TweenScores");
		SetScores();
	}

	void SetScores(){

		canSkip = false;

		// Cancels every running LeanTween, including the score roll, so no later SetScore update
		// can overwrite the final value.
		LeanTween.cancelAll();
		StopCashRoll();

		SetTextNormalize(GameText);
		SetTextNormalize(OverText);
		// A distance under 1 gets the singular unit word.
		if(MilestoneController._instance.GetTotalDistance() < 1f){
			YearPostfixText.text = "year";
		}
		//<--Line pop
		SetTextNormalize(YearLabelText);
		SetTextNormalize(YearValueText);
		//Line Pop -->

		//<--Line pop
		SetTextNormalize(HighestMoneyValueText);
		SetTextNormalize(HighestMoneyLabelText);
		//Line Pop -->

		//<--Line pop
		SetTextNormalize(AccuMoneyLabelText);
		SetTextNormalize(AccuMoneyValueText);
		//Line Pop -->

		//<--Line pop
		SetTextNormalize(FinalScoreLabelText);
		SetTextNormalize(FinalScoreValueText);
		//Line Pop -->

		SetTextNormalize(PlayerTitle);

		// One call with the full score falls through all remaining rank blocks in order. Example:
		// 900 starting from index 0 passes 100, 250, 400, 600 and 850, firing each pop and burst,
		// and stops at index 5, EXECUTIVE.
		SetScore(rankScore);

		//<--Line pop
		ColorTweenFinalScore();
		PostScoreToPlay();

		Camera.main.orthographicSize = 3.5f;

		PlayStampSound();
		PlayStampSound();

		// DisplayScore now equals rankScore, so this fires one to four extra bursts by band. For
		// example, 1554 gives three. Each burst also adds a fountain to the loop below.
		if(DisplayScore >= 2000){
			CoinBurst();
			CoinBurst();
			CoinBurst();
			CoinBurst();
		}
		else if(DisplayScore >= 1000){
			CoinBurst();
			CoinBurst();
			CoinBurst();
		}
		else if(DisplayScore >= 500){
			CoinBurst();
			CoinBurst();
		}
		else if(DisplayScore >= 100){
			CoinBurst();
		}

		for(int i = 0 ; i < fountainsToSpawn ; i++){
			SpawnFountain();
		}


		//Line pop
		LeanTween.scale(FinalScoreValueText.rectTransform, Vector3.one*1.25f, 0.25f).setEase(LeanTweenType.easeInOutCubic).setIgnoreTimeScale(true).setLoopType(LeanTweenType.pingPong).setLoopCount(-1);


		RestartButton.gameObject.SetActive(true);
		QuitButton.gameObject.SetActive(true);

		// The quit button follows 0.1s behind the restart button.
		LeanTween.scale(RestartButton.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBounce).setIgnoreTimeScale(true).setFrom(Vector3.zero);
		LeanTween.scale(QuitButton.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBounce).setIgnoreTimeScale(true).setFrom(Vector3.zero).setDelay(0.1f);

	}

	/// <summary>
	/// Restores full alpha and unit scale but keeps the text's RGB colour.
	/// </summary>
	void SetTextNormalize(Text textObj){
		Color tempColor = textObj.color;
		tempColor.a = 1;

		textObj.color = tempColor;

		textObj.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Uses WaitForRealSeconds and tweens that ignore time scale, so the sequence plays even when
	/// game time is slowed or stopped. canSkip stays true until the roll is over, so the player can
	/// jump to SetScores at any time before that.
	/// </summary>
	IEnumerator TweenScores () {

		canSkip = true;
		// rankScore must be set here, before the roll below reads it.
		BackgroundRankCalculation();


		//First three

		//Line pop

		LeanTween.scale(GameText.rectTransform, Vector3.one*1f, 0.3f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBounce).setFrom(Vector3.one*9).setDelay(0.3f).setOnComplete(PlayStampSound);
		// GAME drops from 9x scale after 0.3s; OVER repeats this 0.3s later.
		LeanTween.textAlpha(GameText.rectTransform, 1f, 0.3f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBounce).setFrom(0).setDelay(0.3f);

		//Line pop
		LeanTween.scale(OverText.rectTransform, Vector3.one*1f, 0.3f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBounce).setFrom(Vector3.one*9).setDelay(0.6f).setOnComplete(PlayStampSound);
		LeanTween.textAlpha(OverText.rectTransform, 1f, 0.3f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBounce).setFrom(0).setDelay(0.6f);

		// These waits time each shake to match a stamp landing.
		yield return StartCoroutine(WaitForRealSeconds(0.575f));

		StartCoroutine(gameObject.GetComponent<RectTransform>().RectShake(0.2f, 3f, ShakeExtensions.Axis.XY, true));

		yield return StartCoroutine(WaitForRealSeconds(0.3f));

		StartCoroutine(gameObject.GetComponent<RectTransform>().RectShake(0.2f, 3f, ShakeExtensions.Axis.XY, true));

		//Years Survived, HighestMoney WealthAccumulated

		if(MilestoneController._instance.GetTotalDistance() < 1f){
			// Same singular-year rule as in SetScores.
			YearPostfixText.text = "year";
		}

		//Line pop
		LeanTween.scale(YearLabelText.rectTransform, Vector3.one*1f, 0.3f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBounce).setFrom(Vector3.one*5).setOnComplete(PlayStampSound);
		LeanTween.scale(YearPostfixText.rectTransform, Vector3.one*1f, 0.3f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBounce).setFrom(Vector3.one*5);
		LeanTween.textAlpha(YearLabelText.rectTransform, 1f, 0.3f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBounce).setFrom(0);
		LeanTween.textAlpha(YearPostfixText.rectTransform, 1f, 0.3f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBounce).setFrom(0);

		yield return StartCoroutine(WaitForRealSeconds(0.2f));

		StartCoroutine(gameObject.GetComponent<RectTransform>().RectShake(0.2f, 3f, ShakeExtensions.Axis.XY, true));

		yield return StartCoroutine(WaitForRealSeconds(0.21f));

		//Line pop
		LeanTween.scale(YearValueText.rectTransform, Vector3.one*1f, 0.3f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBounce).setFrom(Vector3.one*9).setOnComplete(PlayStampSound);
		LeanTween.textAlpha(YearValueText.rectTransform, 1f, 0.3f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBounce).setFrom(0);

		yield return StartCoroutine(WaitForRealSeconds(0.2f));

		StartCoroutine(gameObject.GetComponent<RectTransform>().RectShake(0.2f, 3f, ShakeExtensions.Axis.XY, true));

		yield return StartCoroutine(WaitForRealSeconds(0.21f));


		//Line pop
		LeanTween.scale(HighestMoneyValueText.rectTransform, Vector3.one*1f, 0.3f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBounce).setFrom(Vector3.one*5).setOnComplete(PlayStampSound);
		LeanTween.textAlpha(HighestMoneyValueText.rectTransform, 1f, 0.3f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBounce).setFrom(0);

		//Line pop
		LeanTween.scale(HighestMoneyLabelText.rectTransform, Vector3.one*1f, 0.3f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBounce).setFrom(Vector3.one*5);
		LeanTween.textAlpha(HighestMoneyLabelText.rectTransform, 1f, 0.3f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBounce).setFrom(0);

		yield return StartCoroutine(WaitForRealSeconds(0.2f));

		StartCoroutine(gameObject.GetComponent<RectTransform>().RectShake(0.2f, 3f, ShakeExtensions.Axis.XY, true));

		yield return StartCoroutine(WaitForRealSeconds(0.21f));


		//Line pop
		LeanTween.scale(AccuMoneyValueText.rectTransform, Vector3.one*1f, 0.3f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBounce).setFrom(Vector3.one*5).setOnComplete(PlayStampSound);
		LeanTween.textAlpha(AccuMoneyValueText.rectTransform, 1f, 0.3f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBounce).setFrom(0);

		//Line pop
		LeanTween.scale(AccuMoneyLabelText.rectTransform, Vector3.one*1f, 0.3f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBounce).setFrom(Vector3.one*5);
		LeanTween.textAlpha(AccuMoneyLabelText.rectTransform, 1f, 0.3f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBounce).setFrom(0);

		yield return StartCoroutine(WaitForRealSeconds(0.2f));

		StartCoroutine(gameObject.GetComponent<RectTransform>().RectShake(0.2f, 3f, ShakeExtensions.Axis.XY, true));

		yield return StartCoroutine(WaitForRealSeconds(0.21f));

		//Line pop
		LeanTween.scale(FinalScoreLabelText.rectTransform, Vector3.one*1f, 0.3f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBounce).setFrom(Vector3.one*5).setOnComplete(PlayStampSound);
		LeanTween.textAlpha(FinalScoreLabelText.rectTransform, 1f, 0.3f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBounce).setFrom(0);

		//Line pop
		LeanTween.scale(FinalScoreValueText.rectTransform, Vector3.one*1f, 0.3f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBounce).setFrom(Vector3.one*5);
		LeanTween.textAlpha(FinalScoreValueText.rectTransform, 1f, 0.3f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBounce).setFrom(0);

		yield return StartCoroutine(WaitForRealSeconds(0.2f));

		StartCoroutine(gameObject.GetComponent<RectTransform>().RectShake(0.2f, 3f, ShakeExtensions.Axis.XY, true));

		yield return StartCoroutine(WaitForRealSeconds(0.21f));



		//Roll Final Score

		SoundManager.PlaySFXLoop(gameObject, SoundManager.Load("CashIn_Roll"));
		// NewScore/8000 is integer division, so the result is a whole number before it becomes a
		// float. Example: 500 gives 0, clamped to 3s; 40000 gives 5s; anything past 71999 clamps
		// to 8s.
		float rollTime = NewScore/8000;
		rollTime = Mathf.Clamp(rollTime, 3, 8);
		// Each update passes the current value to SetScore, which drives both the on-screen number
		// and the rank promotions.
		LeanTween.value(gameObject, 0, rankScore, rollTime).setOnUpdate(SetScore).setEase(LeanTweenType.linear).setIgnoreTimeScale(true).setOnComplete(StopRollSound);

		//Line pop
		LeanTween.scale(FinalScoreValueText.rectTransform, Vector3.one*1f, rollTime).setEase(LeanTweenType.easeOutBack).setIgnoreTimeScale(true).setOnComplete(PlayStampSound);
		

		// Waits for the roll length in real time so the steps below line up with the end of the
		// roll.
		yield return StartCoroutine(WaitForRealSeconds(rollTime));

		// Turning canSkip off once the roll is over stops a late click from calling SetScores
		// again.
		canSkip = false;

		//<--Line pop
		ColorTweenFinalScore();
		
		// fountainsToSpawn now includes every CoinBurst fired by rank-ups during the roll.
		for(int i = 0 ; i < fountainsToSpawn ; i++){
			SpawnFountain();
		}

		Camera.main.orthographicSize = 3.5f;

		PostScoreToPlay();

		//Line pop
		LeanTween.scale(FinalScoreValueText.rectTransform, Vector3.one*1.25f, 0.25f).setEase(LeanTweenType.easeInOutCubic).setIgnoreTimeScale(true).setLoopType(LeanTweenType.pingPong).setLoopCount(-1);

		yield return StartCoroutine(WaitForRealSeconds(0.25f));

		RestartButton.gameObject.SetActive(true);
		QuitButton.gameObject.SetActive(true);

		LeanTween.scale(RestartButton.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBounce).setIgnoreTimeScale(true).setFrom(Vector3.zero);
		LeanTween.scale(QuitButton.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBounce).setIgnoreTimeScale(true).setFrom(Vector3.zero).setDelay(0.1f);
	}

	void PostScoreToPlay() {
		// Failures are only logged; no retry is made.
		PlayGamesPlatform.Instance.ReportScore(rankScore, "LEADERBOARD_ID_RANKINGS",
			(bool success) => {
				if (!success) {
					Debug.Log("Could not post score");
				}
			});

		// Distance is reported multiplied by 100 as a long. For example, 2.37 becomes 237.
		PlayGamesPlatform.Instance.ReportScore((long)(MilestoneController._instance.GetTotalDistance()*100f), "LEADERBOARD_ID_SURVIVED",
			(bool success) => {
				if (!success) {
					Debug.Log("Could not post score");
				}
			});
	}

	void CoinBurst(){
		// Attaching the burst to the player, then setting its local offset, then detaching it
		// places it at the player's position, 1 unit along local z, without it following the
		// player afterwards.
		GameObject CPP = (GameObject)Instantiate(coinBurst);
		CPP.transform.parent = Player._instance.gameObject.transform;
		CPP.transform.localPosition = new Vector3(0, 0, 1);
		CPP.transform.parent = null;

		// Each burst adds one fountain to be spawned at the end.
		fountainsToSpawn = fountainsToSpawn + 1;
	}

	void ColorTweenFinalScore(){
		Color randomColor = new Color(0,0,0,1);
		// Index 0 falls to default (black), and 1 to 6 give colours. Case 7 gives black and resets
		// the index to 0, and the increment below makes it 1, so after the first pass the cycle
		// repeats 1 to 7.
		switch(targetTweenColorIndex){
			case 1:
				randomColor = new Color(0.8f,0,0,1);
				break;
			case 2:
				randomColor = new Color(0,0.8f,0,1);
				break;
			case 3:
				randomColor = new Color(0,0,0.8f,1);
				break;
			case 4:
				randomColor = new Color(0.8f,0.8f,0.0f,1);
				break;
			case 5:
				randomColor = new Color(0.8f,0,0.8f,1);
				break;
			case 6:
				randomColor = new Color(0,0.8f,0.8f,1);
				break;
			case 7:
				randomColor = new Color(0,0,0,1);
				targetTweenColorIndex = 0;
				break;
			default:
				break;
		}
		targetTweenColorIndex = targetTweenColorIndex+1;

		// Each tween's completion starts the next one, so the cycle only stops when its tween is
		// cancelled.
		LeanTween.textColor(FinalScoreValueText.rectTransform, randomColor, 0.25f).setEase(LeanTweenType.easeOutBounce).setIgnoreTimeScale(true).setOnComplete(ColorTweenFinalScore);
	}

	void StopRollSound(){
		// Stops only the loop; StopCashRoll also plays the stop sound.
		SoundManager.StopSFXObject(gameObject);
	}

	void SpawnFountain(){
		// Uses the same attach, offset, detach placement as CoinBurst, but does not add to the
		// count.
		GameObject CPP = (GameObject) Instantiate(coinFountain);
		CPP.transform.parent = Player._instance.gameObject.transform;
		CPP.transform.localPosition = new Vector3(0, 0, 1);
		CPP.transform.parent = null;
	}

	void SetScore(float value){
		// Rolled values are floored, so a rank fires only once the integer reaches its threshold.
		DisplayScore = Mathf.FloorToInt(value);

		if(DisplayScore >= 100 && currRankIndex == 0){
			// The first rank removes physics, stops the Animator and makes colliders triggers, so
			// the player stops moving and the sprite swaps are not overwritten. Every later rank
			// depends on this one, because each block requires the previous index.
			Destroy(Player._instance.GetComponent<Rigidbody2D>());

			currRankIndex = currRankIndex+1;
			Player._instance.GetComponent<Animator>().enabled = false;
			Player._instance.GetComponent<SpriteRenderer>().sprite = playerSprite1;
			CircleCollider2D[] players = Player._instance.GetComponents<CircleCollider2D>();
			PlayerTitle.text = "FAILURE";
			PlayerTitle.fontSize = 62;
			foreach(CircleCollider2D player in players){
				player.isTrigger = true;
			}
			PopPlayer();
			Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_1", 100.0f, (bool success) => {});
		}

		//<--Assign player sprites based on rankScore calculated from gameovercalculations
		if(DisplayScore >= 250 && currRankIndex == 1){
			// The thresholds run 250, 400, 600, 850, 1200, 1900, 2850, 4300 and 7000, each raising
			// the title's font size by 2.
			currRankIndex = currRankIndex+1;
			Player._instance.GetComponent<SpriteRenderer>().sprite = playerSprite2;
			CoinBurst();
			PopPlayer();
			PlayerTitle.text = "COFFEE BOY";
			PlayerTitle.fontSize = 64;
		}
		if(DisplayScore >= 400 && currRankIndex == 2){
			currRankIndex = currRankIndex+1;
			Player._instance.GetComponent<SpriteRenderer>().sprite = playerSprite3;
			CoinBurst();
			PopPlayer();
			PlayerTitle.text = "INTERN";
			PlayerTitle.fontSize = 66;
		}
		if(DisplayScore >= 600 && currRankIndex == 3){
			currRankIndex = currRankIndex+1;
			Player._instance.GetComponent<SpriteRenderer>().sprite = playerSprite4;
			CoinBurst();
			PopPlayer();
			PlayerTitle.text = "STAFF";
			PlayerTitle.fontSize = 68;
		}
		if(DisplayScore >= 850 && currRankIndex == 4){
			currRankIndex = currRankIndex+1;
			Player._instance.GetComponent<SpriteRenderer>().sprite = playerSprite5;
			CoinBurst();
			PopPlayer();
			PlayerTitle.text = "EXECUTIVE";
			PlayerTitle.fontSize = 70;
		}
		if(DisplayScore >= 1200 && currRankIndex == 5){
			currRankIndex = currRankIndex+1;
			Player._instance.GetComponent<SpriteRenderer>().sprite = playerSprite6;
			CoinBurst();
			PopPlayer();
			PlayerTitle.text = "SUPERVISOR";
			PlayerTitle.fontSize = 72;
		}
		if(DisplayScore >= 1900 && currRankIndex == 6){
			currRankIndex = currRankIndex+1;
			Player._instance.GetComponent<SpriteRenderer>().sprite = playerSprite7;
			CoinBurst();
			PopPlayer();
			PlayerTitle.text = "MANAGER";
			PlayerTitle.fontSize = 74;
		}
		if(DisplayScore >= 2850 && currRankIndex == 7){
			currRankIndex = currRankIndex+1;
			Player._instance.GetComponent<SpriteRenderer>().sprite = playerSprite8;
			CoinBurst();
			PopPlayer();
			PlayerTitle.text = "DIRECTOR";
			PlayerTitle.fontSize = 76;
			Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_8", 100.0f, (bool success) => {});
		}
		if(DisplayScore >= 4300 && currRankIndex == 8){
			currRankIndex = currRankIndex+1;
			Player._instance.GetComponent<SpriteRenderer>().sprite = playerSprite9;
			CoinBurst();
			PopPlayer();
			PlayerTitle.text = "CEO";
			PlayerTitle.fontSize = 78;
			Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_9", 100.0f, (bool success) => {});
		}
		if(DisplayScore >= 7000 && currRankIndex == 9){
			// Index 10 matches no block, so further values only update DisplayScore.
			currRankIndex = currRankIndex+1;
			Player._instance.GetComponent<SpriteRenderer>().sprite = playerSprite10;
			CoinBurst();
			PopPlayer();
			PlayerTitle.text = "PRESIDENT";
			PlayerTitle.fontSize = 80;
			Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_10", 100.0f, (bool success) => {});
		}
		// -->
	}

	public void Show(){
		// A second call does nothing.
		if(!once){
			gameObject.SetActive(true);
			once = true;
			ScoreText.text = "0k";
			NewScore = HUDScript._instance.HighScore;
			DisplayScore = 0;
			// The N1 format shows one decimal place with group separators.
			YearValueText.text = MilestoneController._instance.GetTotalDistance().ToString("N1");
			HighestMoneyValueText.text = "<color=#33DD33>$</color>" + NewScore.ToString()+"<size=40>k</size>";
			AccuMoneyValueText.text = "<color=#33DD33>$</color>" + HUDScript._instance.AccumulatedWealth.ToString("N0")+"<size=40>k</size>";

			// Eases time scale from 1 to 0 over 0.5 real seconds, which freezes gameplay behind
			// the screen.
			LeanTween.value(gameObject, 1,0,0.5f).setIgnoreTimeScale(true).setOnUpdate(SetTimeScale);
			// After a 1s slide to y 0, ShowScore starts the score sequence.
			LeanTween.moveLocalY(gameObject, 0, 1f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeInOutBack).setOnComplete(ShowScore);
		}
	}

	/// <summary>
	/// Tween callback; it sets the global time scale for the whole game.
	/// </summary>
	public void SetTimeScale(float value){
		Time.timeScale = value;
	}

	void PopPlayer(){
		//Line pop
		LeanTween.scale(Player._instance.gameObject, Vector3.one, 0.2f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBounce).setFrom(Vector3.one*9).setOnComplete(PlayStampSound);
		LeanTween.alpha(Player._instance.gameObject, 1f, 0.2f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBounce).setFrom(0);
		LeanTween.scale(PlayerTitle.rectTransform, Vector3.one, 0.2f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBounce).setFrom(Vector3.one*9).setOnComplete(PlayStampSound);
		LeanTween.textAlpha(PlayerTitle.rectTransform, 1f, 0.2f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBounce).setFrom(0);

		Fader._instance.Flash();

		StartCoroutine(gameObject.GetComponent<RectTransform>().RectShake(0.2f, 0.5f, ShakeExtensions.Axis.XY, true));
		StartCoroutine(Camera.main.transform.LinearShake(0.2f, 0.3f, ShakeExtensions.Axis.XY, true));
	}

	// Update is called once per frame
	void Update () {

		//Skip tween if still ongoing
		if(canSkip){
			// Either input skips straight to the final state.
			if(Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKeyDown(Player._instance.jumpButton)){
				HandleSkipScoreTween();
			}
		}
		ScoreText.text = DisplayScore.ToString();
	}

	IEnumerator WaitForRealSeconds(float time)
	{
		// Uses real time, because Show drives Time.timeScale to 0 and a scaled-time wait would
		// never finish.
		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < start + time)
	 	{
			yield return null;
		}
	}

	public void QuitGame(){
		SoundManager.PlaySFX(SoundManager.Load("ButtonPress"));
		// Plays the click sound, then hands off to Fader for the quit transition.
		Fader._instance.FadeToQuit();
	}

	public void RestartGame(){
		SoundManager.PlaySFX(SoundManager.Load("ButtonPress"));
		// Plays the click sound, then hands off to Fader for the restart transition.
		Fader._instance.FadeToRestart();
	}

}
