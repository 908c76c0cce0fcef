using UnityEngine;

public class Rocket : MonoBehaviour
{
    	public GameObject explosion;
    public float damage = 0;
    public int hitPoint = 1;

	void Start()
	{
		gameObject.AddComponent<AudioSource>().clip = Resources.Load("bazooka") as AudioClip;
        GetComponent<AudioSource>().Play();
        // The rocket removes itself after 3 seconds even if it hits nothing.
        Object.Destroy(gameObject, 3f);
	}
	
    void Update()
    {
		// Rotate the rocket to face the direction it's moving.
		Vector2 dir = GetComponent<Rigidbody2D>().velocity;
		// Velocity (1, 1) gives 45 degrees, so the sprite must point along +x.
		float angle = Mathf.Atan2(dir.y,dir.x) * Mathf.Rad2Deg;
		transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }


    void OnExplode()
    {
		// Create a quaternion with a random rotation in the z-axis.
		Quaternion randomRotation = Quaternion.Euler(0f, 0f, Random.Range(0f, 360f));

		// Instantiate the explosion where the rocket is with the random rotation.
		GameObject boom = Instantiate(explosion, transform.position, randomRotation);

		Object.Destroy(boom,0.5f);
    }

    void OnCollisionEnter2D(Collision2D col)
    {
		// If it hits the player...
		if(col.transform.tag == "Player")
		{
			// Players take the damage value (default 0), while enemies take hitPoint.
			col.transform.GetComponent<PlayerHealth>().TakeDamage(transform, damage);
		
			OnExplode();
			Object.Destroy(gameObject);
		}
        // If it hits an enemy...
		else if(col.transform.tag == "Enemy")
		{
			// ... find the Enemy script and call the Hit function.
			col.transform.GetComponent<Enemy>().Hit(hitPoint);

			// Call the explosion instantiation.
			OnExplode();
			
			// Destroy the rocket.
            Object.Destroy(gameObject);
        }
		else
		{
			// Call the explosion instantiation.
			OnExplode();
			
			// Destroy the rocket.
			Object.Destroy(gameObject);
		}
    }
}
