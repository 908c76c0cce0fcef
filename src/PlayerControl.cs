using UnityEngine;
using System.Collections;

public class PlayerControl : MonoBehaviour
{
	public bool isMobile = false;
	[HideInInspector]
	public bool facingRight = true;			// For determining which way the player is currently facing.
	[HideInInspector]
	public bool jump = false;				// Condition for whether the player should jump.


	public float moveForce = 365f;			// Amount of force added to move the player left and right.
	public float maxSpeed = 5f;				// The fastest the player can travel in the x axis.
	public float jumpForce = 1000f;			// Amount of force added when the player jumps.
	public float tauntProbability = 50f;	// Chance of a taunt happening.
	public float tauntDelay = 1f;			// Delay for when the taunt should happen.
	public SpriteRenderer exhaustFumes;		// Reference to the exhaust fumes sprite.
	public Transform barrel;
	public PlayerState _playerState = PlayerState.Idel;
	public AudioClip[] jumpClips;			// Array of clips for when the player jumps.
	public AudioClip[] taunts;				// Array of clips for when the player taunts.
	private int tauntIndex;					// The index of the taunts array indicating the most recent taunt.
	private Transform groundCheck;			// A position marking where to check if the player is grounded.
	private bool grounded = false;			// Whether or not the player is grounded.
	private Animator anim;					// Reference to the player's animator component.
	public Animator _playerAnimator;
	private float timeToStart = 0.5f;

	public Sprite[] BarrelTanks;

	void Awake ()
	{
		// Setting up references.
		groundCheck = transform.Find("groundCheck");
		anim = GetComponent<Animator>();
		timeToStart = 0.5f;
		// TankNumber runs from 1 to 5, so tank 3 uses BarrelTanks[2].
		barrel.GetChild (0).GetComponent<SpriteRenderer>().sprite = BarrelTanks [Config._config.TankNumber-1];
	}



	void Update()
	{
		timeToStart -= Time.deltaTime;
	}

	void FixedUpdate ()
	{
		// Input is ignored for the first 0.5 seconds after Awake; Update counts this down.
		if (timeToStart > 0)
			return;
		float h = 0;
		float v = 0;
		if(isMobile)
		{
			if(InputMobile._inputMobile.left)
				h = -1;

			if(InputMobile._inputMobile.right)
				h = 1;

			if(InputMobile._inputMobile.up)
				v = 1;

			if(InputMobile._inputMobile.down)
			   v = -1;
		}
		else
		{
			h = Input.GetAxis("Horizontal");
			v = Input.GetAxis("Vertical");
		}

		// Exhaust and tread animation run only while there is horizontal velocity.
		if (GetComponent<Rigidbody2D> ().velocity.normalized.x == 0) {
			exhaustFumes.enabled = false;
			anim.enabled = false;
		} else {
			anim.enabled = true;
			exhaustFumes.enabled = true;
		}

		// The barrel turns v degrees per physics step. Raising stops when the whole-degree angle
		// reads 45, and lowering stops when it reads 345 (-15).
		if (((int)barrel.rotation.eulerAngles.z) != 45 && v > 0) {
			barrel.Rotate (new Vector3 (0, 0, v));
		}
		if (((int)barrel.rotation.eulerAngles.z) != 345 && v < 0) {
			barrel.Rotate (new Vector3 (0, 0, v));
		}

		// Control the animator Speed parameter by the absolute value of the horizontal input.
		anim.SetFloat ("Speed", Mathf.Abs (h));

		// If the player isn't already at maximum speed...
		if (h * GetComponent<Rigidbody2D> ().velocity.x < maxSpeed) {// ... add a force to the player.
			GetComponent<Rigidbody2D> ().AddForce (Vector2.right * h * moveForce);
		}

		// If the player's horizontal velocity is greater than the maxSpeed...
		if (Mathf.Abs (GetComponent<Rigidbody2D> ().velocity.x) > maxSpeed)
			// ... set the player's velocity to the maxSpeed in the x axis.
			GetComponent<Rigidbody2D> ().velocity = new Vector2 (Mathf.Sign (GetComponent<Rigidbody2D> ().velocity.x) * maxSpeed, GetComponent<Rigidbody2D> ().velocity.y);

		// Check if the input is moving to the right, player is not facing right
		if (h > 0 && !facingRight) {
			// ... flip the player.
			Flip ();
		}
		// Check if the input is moving to the left, player is facing right
		else if (h < 0 && facingRight)
			// ... flip the player.
			Flip ();


		// If the player should jump...
		if (jump) {
			anim.SetTrigger ("Jump");
			int i = Random.Range (0, jumpClips.Length);
			AudioSource.PlayClipAtPoint (jumpClips [i], transform.position);
			GetComponent<Rigidbody2D> ().AddForce (new Vector2 (0, jumpForce));
			jump = false;
		}
	}

	void Flip()
	{
		facingRight = !facingRight;
		Vector3 scale = transform.localScale;
		// Mirroring the scale flips every child too, barrel included.
		scale.x *= -1;
		transform.localScale = scale;
	}

	public IEnumerator Taunt()
	{
		// Check the random chance of taunting.
		float tauntChance = Random.Range(0f, 100f);
		// A taunt plays only when the roll is below tauntProbability, so the value is the chance
		// in percent.
		if(tauntChance < tauntProbability)
		{
			// Wait for tauntDelay number of seconds.
			yield return new WaitForSeconds(tauntDelay);

			// If there is no clip currently playing.
			if(!GetComponent<AudioSource>().isPlaying)
			{
				// Choose a random, but different taunt.
				tauntIndex = TauntRandom();

				// Play the new taunt.
				GetComponent<AudioSource>().clip = taunts[tauntIndex];
				GetComponent<AudioSource>().Play();
			}
		}
	}

	int TauntRandom()
	{
		// Choose a random index of the taunts array.
		int i = Random.Range(0, taunts.Length);
		// This needs at least two taunt clips, or it never returns.
		if(i == tauntIndex)
			return TauntRandom();

		return i;
	}


	public void SetAnimation(PlayerState state)
	{
		Debug.Log (state.ToString ());
		_playerState = state;
		// Animator states must be named exactly like the PlayerState members.
		_playerAnimator.Play (_playerState.ToString());
	}
	void RestAnimation()
	{
		_playerState = PlayerState.Idel;
		_playerAnimator.Play (_playerState.ToString());
	}
}
