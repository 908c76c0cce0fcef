using UnityEngine;

public class Gun : MonoBehaviour
{
	public Rigidbody2D rocket;				// Prefab of the rocket.
	public float speed = 20f;				// The speed the rocket will fire at.

	private PlayerControl playerCtrl;		// Reference to the PlayerControl script.

	void Awake ()
	{
		// The gun sits on the barrel, somewhere below the player.
		playerCtrl = transform.root.GetComponent<PlayerControl> ();
	}

	void Update ()
	{
		if (Input.GetButtonDown ("Fire1")) {
			// Fire along the barrel, mirrored in x when the tank faces left.
			Vector3 direction = transform.rotation * Vector3.right;
			if (!playerCtrl.facingRight)
				direction.x = -direction.x;
			Rigidbody2D bulletInstance = Instantiate (rocket, transform.position, transform.rotation);
			bulletInstance.velocity = direction * speed;
		}
	}
}
