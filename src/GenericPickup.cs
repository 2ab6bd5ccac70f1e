/*
 * Pickup that reacts when an object tagged Player enters its trigger. It may increment a Play
 * Games achievement, then changes the HUD score or uses up the player's insurance, and plays
 * effects. It counts down triggerTimes and, at zero, spawns CreateOnDeath and destroys itself two
 * seconds later. It is also destroyed once its screen x drops below leftKill. Each floating label
 * is spawned from ScoreText, moved 1.2 units and faded over 1.1 s, then destroyed at 1.2 s, after
 * the tween ends.
 */
using UnityEngine;

using GooglePlayGames;
     using UnityEngine.SocialPlatforms;

public class GenericPickup : MonoBehaviour {
	public enum PickupIds
	{
		Alien,
		Bird,
		Money,
		Insurance,
	}

	public int triggerTimes = 1;
	
	public PickupType pickupMode;
	
	Animator animComp;
	
	public GameObject CreateOnDeath;
	public GameObject ScoreText;
	
	
	public int scoreAffector = 20;
	/// <summary>
	/// Measured in screen pixels, because Update compares it with WorldToScreenPoint's x.
	/// </summary>
	public float leftKill = -30;
	
	public PickupIds PickupId;

	public float insuranceDuration;

	public ZigzagMovement zigzagComponent;

	// Use this for initialization
	void Start () {
		// animComp stays null when there is no Animator, which skips the hit effects in
		// OnTriggerDoWhat.
		if(gameObject.GetComponent<Animator>())
			animComp = gameObject.GetComponent<Animator>();
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Camera.main.WorldToScreenPoint(transform.position).x < leftKill)
			Destroy(this.gameObject);
	}
	
	public void DecreasePScore()
	{
		HUDScript._instance.ModifyScore(-scoreAffector);
		
		GameObject scorePrefab = Instantiate(ScoreText,transform.position, Quaternion.identity) as GameObject;
		scorePrefab.GetComponent<TextMesh>().text = "-$" + scoreAffector.ToString() +"<size=15>k</size>";
		LeanTween.moveY(scorePrefab, transform.position.y - 1.2f, 1.1f);
		LeanTween.alpha(scorePrefab, 0, 1.1f);
		Destroy(scorePrefab,1.2f);
	}		
	
	public void IncreasePScore()
	{
		HUDScript._instance.ModifyScore(scoreAffector);
		
		GameObject scorePrefab = Instantiate(ScoreText,transform.position, Quaternion.identity) as GameObject;
		scorePrefab.GetComponent<TextMesh>().text = "+$" + scoreAffector.ToString()+"<size=15>k</size>";
		LeanTween.moveY(scorePrefab, transform.position.y + 1.2f, 1.1f);
		LeanTween.alpha(scorePrefab, 0, 1.1f);
		Destroy(scorePrefab,1.2f);
	}
	
	public virtual void OnTriggerDoWhat()
	{
		// Only pickups with an Animator take this path. zigzagComponent must be assigned for them,
		// since its speed is set to zero.
		if(animComp!=null)
		{
			Player._instance.StartCoroutine(Player._instance.Flash());
			zigzagComponent.speed *=0f;
			StartCoroutine(ShakeExtensions.LinearShake(gameObject.transform, .4f, .2f, ShakeExtensions.Axis.Y,true));
			SoundManager.PlaySFX(SoundManager.Load("PowerDown"),false, 0f,.78f);
			StartCoroutine(ShakeExtensions.LinearShake(Camera.main.gameObject.transform, .25f, .15f, ShakeExtensions.Axis.XY,true));
			animComp.SetBool("isTriggered",true);
		}
		// Money and Insurance destroy themselves at once. Other ids wait for OnNoMoreTriggerLeft.
		switch (PickupId)
		{
			case PickupIds.Money:
				SoundManager.PlaySFX(SoundManager.Load("Money_Pickup"));
			Destroy(this.gameObject);
			break;
			case PickupIds.Insurance:
				SoundManager.PlaySFX(SoundManager.Load("Insurance"));
			// Unity defers Destroy to the end of the frame, so the lines below can still read
			// transform.position.
			Destroy(this.gameObject);
			Player._instance.ActivateInsurance(insuranceDuration);
			GameObject scorePrefab = Instantiate(ScoreText,transform.position + new Vector3(0,1.2f), Quaternion.identity) as GameObject;
			scorePrefab.GetComponent<TextMesh>().text = "<size=15><color=#11DD11>INSURED!</color></size>";
			LeanTween.moveY(scorePrefab, transform.position.y + 0.3f, 1.1f);
			LeanTween.alpha(scorePrefab, 0, 1.1f);
			Destroy(scorePrefab,1.2f);
		
			break;
		}
	}
	
	public virtual void OnNoMoreTriggerLeft()
	{
		if(CreateOnDeath!=null)
			Instantiate(CreateOnDeath,transform.position,Quaternion.identity);
		Destroy(this.gameObject,2);
	}
	
	void OnTriggerEnter2D(Collider2D col)
	{
		// Checking triggerTimes > 0 stops further contacts from counting while the object lingers
		// during its two-second destroy delay.
		if(col.gameObject.tag=="Player" && triggerTimes >0)
		{
			// This if covers only the achievement switch. Scoring below runs whether or not the
			// user is signed in.
			if(Social.localUser.authenticated==true)
			switch (PickupId)
			{
				//gets achievement
				case PickupIds.Alien:
					PlayGamesPlatform.Instance.IncrementAchievement("ALIEN_ACHIEVEMENT_ID",1, (bool success) => {
						return;
					});
					break;
				//gets achievement
				case PickupIds.Bird:
					PlayGamesPlatform.Instance.IncrementAchievement("BIRD_ACHIEVEMENT_ID",1, (bool success) => {
						return;
					});
					break;
				case PickupIds.Money:
					break;
				case PickupIds.Insurance:
					break;
			}
			
			
			switch (pickupMode)
			{

			case PickupType.IncreaseScore:
				IncreasePScore();
				break;
			case PickupType.DecreaseScore:
				// Insurance absorbs one decrease completely and is then cleared.
				if( Player._instance.isInsuredFor > 0f)
				{
					Player._instance.isInsuredFor = 0f;
					GameObject scorePrefab = Instantiate(ScoreText,transform.position + new Vector3(0,.5f), Quaternion.identity) as GameObject;
					scorePrefab.GetComponent<TextMesh>().text = "<size=15><color=#11DD11>COVERED!</color></size>";
					LeanTween.moveY(scorePrefab, transform.position.y + 1.2f, 1.1f);
					LeanTween.alpha(scorePrefab, 0, 1.1f);
					Destroy(scorePrefab,1.2f);
				}
				else
				{
				DecreasePScore();
				}
				break;
			}
			OnTriggerDoWhat();
			triggerTimes--;
			// The check is for exactly zero, so one contact removes one use, e.g. a triggerTimes
			// of 3 ends on the third contact.
			if(triggerTimes == 0)
				OnNoMoreTriggerLeft();
		}
	}
	
}
