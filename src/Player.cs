using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour 
{
	public static Player _instance;

	private Rigidbody2D rigidbodyComp;
	public Rigidbody2D RigidbodyComp { get{return rigidbodyComp;} set{rigidbodyComp = value;} }
	private ParticleSystem particleEmitComp;

	private Animator animComp;
	private bool playerStarted;
	public bool PlayerStarted { get{return playerStarted;} set{playerStarted = value;} }

	[Header("Movement")]
	public float MovementSpeed = 15f;

    public bool gameOver = false;
	private bool isGrounded;
	private bool shouldJump;
	public float defaultJumpForce = 250;
	private bool jump;
	private bool isFalling;

	private bool justLanded;
	private bool prevGrounded = false; //Remember last grounded state (for landing idea)

	public GameObject jumpFX;
	public GameObject landFX;
	public ParticleSystem insuranceFX;
	private ParticleSystem.EmissionModule emIFX;

    public KeyCode jumpButton = KeyCode.Space;
    private bool canControl = true;

    bool alreadyDived;

    [Header("Height Score")]
    public Text BonusPrice;

	public float HeightModifier;
	public float HeightOffset;

	public float midXmin;
	public float midXmax;

	public float isInsuredFor;
	public int countInsurancesActivated;

	private LayerMask lmGround;

	public string taggedStringToRejump;

	public AudioSource audSrcForSteps;

	public ParticleSystem diveFX;

    private Material playerMat;

    bool gameOverOnce = false;
	// Use this for initialization
	void Awake () 
	{
		// Only one Player keeps running; a duplicate destroys its own object and stops here.
		if (_instance != null && _instance != this) {
			Destroy (this.gameObject);
			return;
		}

		_instance = this;

		Application.targetFrameRate = 60;

		rigidbodyComp = gameObject.GetComponent<Rigidbody2D>();
		animComp = gameObject.GetComponent<Animator> ();

		EnableRun ();

		BonusPrice = GameObject.Find("STOCK PRICE").GetComponent<Text>();

		// The emission module is held once so Update can toggle it each frame without fetching it
		// again.
		emIFX = insuranceFX.emission;
	}
	
	void Start () 
	{
		playerStarted = false;

		// A bitmask with only the Platform layer set, shared by the ground check and the edge
		// check.
		lmGround = 1 << LayerMask.NameToLayer("Platform");

		shouldJump = true;

		isFalling = false;
		justLanded = false;

		audSrcForSteps = gameObject.AddComponent<AudioSource>();
		particleEmitComp = gameObject.transform.FindChild("SinkFX").GetComponent<ParticleSystem>();

        playerMat = gameObject.GetComponent<SpriteRenderer>().material;
	}

    public IEnumerator Flash()
    {
        playerMat.SetFloat("_FlashAmount", 1);
        yield return new WaitForSeconds(0.06f);
        playerMat.SetFloat("_FlashAmount", 0);
    }

	public void EnableRun()
	{
		animComp.SetBool ("isRunning", true);
		animComp.SetBool ("isJumping", false);
		animComp.SetBool ("isFalling", false);
	}

	// Update is called once per frame
	void Update () 
	{
        if (gameOver)
        {
            playerStarted = false;
            canControl = false;
            isGrounded = IsGrounded();

            particleEmitComp.Stop();
            diveFX.Stop();

            if (RigidbodyComp != null)
            {
                if (RigidbodyComp.velocity.y == 0)
                    animComp.SetTrigger("isLoser");
            }
        }

		if (isInsuredFor > 0)
			isInsuredFor -= Time.deltaTime;

		// Insurance particles emit only while time remains; the counter keeps falling below zero
		// but that still reads as uninsured.
		emIFX.enabled = isInsuredFor > 0;

		if (canControl)
		{
			isGrounded = IsGrounded(); //keep updating the grounded state

			//if it bounces, stop the jumping and landing animation
			if (!prevGrounded && isGrounded && justLanded)
			{
				StartCoroutine (Camera.main.transform.LinearShake (0.2f, 0.15f, ShakeExtensions.Axis.XY));
				Instantiate(landFX, transform.position - new Vector3(0, 0.1f, 0), Quaternion.identity);
				SoundManager.PlaySFX (SoundManager.Load ("Player_Landing"));

				justLanded = false;

				//if dived, play the dive landing effects
				if (alreadyDived) 
				{
					if (!diveFX.isPlaying)
						diveFX.Play ();
					SoundManager.PlaySFX (SoundManager.Load ("Player_DiveLanding"));
				}

				particleEmitComp.Stop ();

				animComp.SetBool ("isRunning", true);
				animComp.SetBool ("isJumping", false);
				animComp.SetBool ("isFalling", false);
			}

			// Must run after the landing check and before the dive check, which reads it as last
			// frame's state.
			prevGrounded = isGrounded; //Remember the current state before the next frame is created

			//if the jumping button has been pressed get ready to jump
			if ((isGrounded && !jump) && !PauseMenuScript._instance.IsPaused)
			{
				if(Input.GetKeyDown(jumpButton) || Input.GetKeyDown(KeyCode.Mouse0))
				{
                    // Clearing downward speed makes the jump force act from rest rather than being
                    // partly cancelled by a fall.
                    if (rigidbodyComp.velocity.y < 0)
                        rigidbodyComp.velocity = new Vector2(rigidbodyComp.velocity.x, 0);

					jump = true;
				}
			}

			// A dive is allowed once per jump, only while airborne; HandleJump clears alreadyDived
			// for the next one.
			if (justLanded && !prevGrounded && !alreadyDived && !PauseMenuScript._instance.IsPaused) //if a jump has happened since the last bounce, you can dive upon the next tap
			{
				if (Input.GetKeyDown(jumpButton) || Input.GetKeyDown(KeyCode.Mouse0))
				{
					SoundManager.PlaySFX (SoundManager.Load ("Player_Dive"));
					alreadyDived = true;
					Dive ();
				}
			}

			if (isFalling)
			{
				//stop the jump animation and enable the fall
				if(rigidbodyComp.velocity.y <= 0.1f)
				{
					isFalling = false;
					animComp.SetBool("isFalling", true);
					animComp.SetBool("isJumping", false);
					animComp.SetBool("isRunning", false);
				}
			}

			//Set bonus price
			var currBonusPrice = GetBonusPrice();

			// Negative values are drawn in red; 'F0' rounds to whole thousands, shown with a k
			// suffix.
			if (currBonusPrice >= 0)
				BonusPrice.text = "<color=#33DD33>$</color>" + GetBonusPrice().ToString("F0") + "<size=40>k</size>";
			else
				BonusPrice.text = "<color=#33DD33>$</color><color=#DD3333>" + GetBonusPrice().ToString("F0") + "</color><size=40>k</size>";
		}
	}

	public void FootstepSounds()
	{
		audSrcForSteps = SoundManager.PlaySFX (SoundManager.Load ("FootSteps_" + Random.Range (1, 4)));
	}

	/// <summary>
	/// Linear in height: with modifier 10 and offset -5, y = 2 gives 15.
	/// </summary>
	public float GetBonusPrice()
	{
		return ((transform.position.y) * HeightModifier + HeightOffset);
	}

	void FixedUpdate () 
	{
        if (gameOver)
        {
            if (!gameOverOnce)
            {
                // Horizontal speed is zeroed only once, so later physics can still move the body
                // sideways.
                rigidbodyComp.velocity = new Vector2(0, rigidbodyComp.velocity.y);
                gameOverOnce = true;
            }
        }
        else
        {
            //don't allow him to ride on an edge of a platform (otherwise it's impossible to jump off)
            if (Physics2D.BoxCast(transform.position, new Vector2(0.3f, 0.95f), 0, Vector2.right, 0.1f, lmGround.value))
            {
                rigidbodyComp.velocity = new Vector2(0, rigidbodyComp.velocity.y);
            }
            else
            {
                rigidbodyComp.velocity = new Vector2(MovementSpeed, rigidbodyComp.velocity.y);
            }

            if (canControl)
            {
                //jump sets the upward force of the player
                if (jump && !isFalling)
                {
                    HandleJump();

                    isFalling = true;

                    animComp.SetBool("isJumping", true);
                    animComp.SetBool("isFalling", false);
                    animComp.SetBool("isRunning", false);
                }
            }
        }
	}

	public bool IsGrounded()
	{
		// A 0.2-radius circle swept 0.78 down reaches a little below the feet, so small gaps still
		// count as grounded.
		return Physics2D.CircleCast(transform.position, 0.2f, Vector2.down, 0.78f, lmGround.value);
	}

	public void Dive()
	{
		particleEmitComp.Play ();

		rigidbodyComp.AddForce (new Vector2(1.85f, -35f), ForceMode2D.Impulse);
	}

	public void HandleJump()
	{
		StartCoroutine (Camera.main.transform.LinearShake (0.1f, 0.07f, ShakeExtensions.Axis.XY));
		if (transform.position.y >= midXmin && transform.position.y < midXmax) 
		{
			SoundManager.PlaySFX (SoundManager.Load("Player_Jump_Mid")); //Play mid jump sound
		}
		else if (transform.position.y < midXmin) 
		{
			SoundManager.PlaySFX (SoundManager.Load("Player_Jump_Lo")); //Play low jump sound
		} 
		else if (transform.position.y >= midXmax) 
		{
			SoundManager.PlaySFX (SoundManager.Load ("Player_Jump_Hi")); //play hi jump sound
		}

		Instantiate (jumpFX, transform.position - new Vector3 (0, 0.1f, 0), Quaternion.identity);
        // Applied as a force, not an impulse, so the jump height depends on the fixed timestep as
        // well as defaultJumpForce.
        rigidbodyComp.AddForce (new Vector2 (0, defaultJumpForce));

		jump = false;

		justLanded = true; //if you jump after you bounce for the first time, you'll be able to dive

		alreadyDived = false; //reset the diving toggle
	}

	public void ActivateInsurance(float insuranceDuration)
	{
		countInsurancesActivated++;

		// A new insurance never extends or restarts a running one, though the count still goes up.
		if (isInsuredFor <= 0)
		{
			if (insuranceDuration > 0)
			{
				insuranceFX.Emit (5); //you're insured for the x secs
				isInsuredFor = insuranceDuration;
			}
		}
	}
}
