using UnityEngine;
using System.Collections.Generic;

public class PlayerHealth : MonoBehaviour
{
	public float health = 100f;								// How much health the player has left.
	public float repeatDamagePeriod = 2f;					// How frequently the player can be damaged.
	public float hurtForce = 10f;							// The force with which the player is pushed when hurt.
	public float damageAmount = 10f;						// The amount of damage to take when enemies touch the player
	public AudioClip[] ouchClips;							// Array of clips to play when the player is damaged.
	// Dead explosion
	public GameObject explosion;							// Prefab of explosion effect.

// UI Images
	SpriteRenderer healthBar;								// Reference to the sprite renderer of the health bar.
	float lastHitTime;										// The time at which the player was last hit.
	Vector3 healthScale;									// The local scale of the health bar initially (with full health).
	PlayerControl playerControl;							// Reference to the PlayerControl script.
	Animator anim;											// Reference to the Animator on the player

	public GameObject healthGroup;

	private GameObject _heart;

	List<GameObject> healthBars;

	int NoOfHits = 0;

	void Awake ()
	{
		
		playerControl = GetComponent<PlayerControl>();
		healthBar = GameObject.Find("HealthBar").GetComponent<SpriteRenderer>();
		anim = GetComponent<Animator>();
		
		healthScale = healthBar.transform.localScale;

		_heart = healthGroup.transform.FindChild ("health").gameObject;
		healthBars = new List<GameObject> ();
		for (int i = 1; i <= 7; i++) {
			// Seven segments, named "Image (1)" to "Image (7)", are removed from the last one
			// back.
			healthBars.Add (healthGroup.transform.FindChild ("Image ("+i+")").gameObject);
		}
	}


	void Update()
	{
		// Key A also counts as a hit toward segment removal.
		if (Input.GetKeyDown (KeyCode.A)) {
			health -= damageAmount;
			UpdateHealthBar();
		}
	}

	void OnCollisionEnter2D (Collision2D col)
	{
		// If the colliding gameobject is an Enemy...
		if (col.gameObject.tag == "Enemy" && (Time.time > lastHitTime + repeatDamagePeriod)) {
			// Make sure the player can still take damage.
			if (health > 0f) {
				TakeDamage (col.transform, damageAmount);
				lastHitTime = Time.time;
			} else {
				// Otherwise, Disable everything for player to make him like he Fell off the world.
				
				// Turn all collider components of the player into triggers so he will have no collisions
				Collider2D[] colliders = GetComponents<Collider2D>();
				
				// Loop through all colliders and make them triggers
				foreach(Collider2D collider in colliders)
				{
					collider.isTrigger = true;
				}
				
				// Used to set the player to the UI layer so he will appear above the dead canvas
				SpriteRenderer[] children = GetComponentsInChildren<SpriteRenderer>();
				
				// Loop through all child sprites and move them to the UI sorting layer
				foreach(SpriteRenderer child in children){
					child.sortingLayerName = "UI";
				}
				// finally disable the PlayerControl script as well as the gun script so he cant be movable
				
				GetComponent<PlayerControl>().enabled = false;
				GetComponentInChildren<Gun>().enabled = false;

				anim.SetTrigger("Die");
			}

		}
	}


	public void TakeDamage (Transform enemy, float damage)
	{
		playerControl.SetAnimation (PlayerState.Hit);
		// Find a vector from the enemy to the player.
		Vector3 hurtVector = transform.position - enemy.position + Vector3.up * 5f;
		
		// Add a force to the player in this direction.
		GetComponent<Rigidbody2D>().AddForce(hurtVector * hurtForce);
		
		// Reduce the player's health by the damage amount.
		health -= damage;

		// Update health bar.
		UpdateHealthBar();
		
		// Play a random audio clip from the ouch clips.
		int i = 0;
		// Clips 0 to 3 belong to the character whose controller name contains "Sma3a"; the others
		// use clip 4 onward, so ouchClips needs more than four entries.
		if (transform.FindChild ("MainChararcter").GetComponent<Animator> ().runtimeAnimatorController.ToString ().Contains ("Sma3a")) {
			 i = Random.Range(0, 4);
		} else {
			i = Random.Range (4, ouchClips.Length);
		}
			
		AudioSource.PlayClipAtPoint(ouchClips[i], transform.position);




	}


	public void UpdateHealthBar()
	{
		heartAnimation ();
		healthBarEffect ();
	}

	void heartAnimation()
	{
		// Punch the heart icon.
		iTween.PunchScale (_heart, iTween.Hash ("y", 0.3f, "x", 0.3f,"time", 2,"easeType",iTween.EaseType.easeInOutBounce));
	}

	void healthBarEffect()
	{
		NoOfHits++;
		if (healthBars.Count == 0) {
			gameOver ();
			return;
		}
		// Health segments follow the hit count, not the health value. Up to scene index 11, every
		// third hit removes one, so with 7 segments hit 21 clears the last and hit 22 ends the
		// game. Above 31, hits never remove a segment.
		if (Application.loadedLevel-1 <= 10) {
			if (NoOfHits % 3 == 0) //every third hit  destroys a vessel 
				removeOneHealth ();
		
		} else if (Application.loadedLevel-1 <= 20) {
			if (NoOfHits % 2 == 0) //every second hit  destroys a vessel 
				removeOneHealth ();
		
		} else if (Application.loadedLevel-1 <= 30) {
            // Anything modulo 1 is 0, so every hit counts.
            if (NoOfHits % 1 == 0) //every hit  destroys a vessel 
                removeOneHealth();
            
        }
		


	}
	void removeOneHealth()
	{
		if(healthBars.Count >= 1 )
		{
			//Remove last bar
			int pos = healthBars.Count- 1;
			
			Object.Destroy(healthBars[pos]);
			healthBars.RemoveAt(pos);
			
		}
		else
		{
			gameOver();
		}
	}
	void gameOver()
	{
		GameObject boom = Instantiate(explosion, transform.root.position, Quaternion.identity);
		
		GameManager._gameManager.RestGame (2f);
		// The explosion lasts 0.5 seconds; the player object is removed at once.
		Object.Destroy(boom,0.5f);
		
		Object.Destroy(gameObject);
	}
}
