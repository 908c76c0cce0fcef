using UnityEngine;

public class Enemy : MonoBehaviour
{
	public int HP = 2;					// How many times the enemy can be hit before it dies.

	public void Hit (int damage)
	{
		HP -= damage;
		if (HP <= 0) {
			// The enemy is dead, so the player taunts.
			PlayerControl player = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerControl> ();
			player.StartCoroutine (player.Taunt ());
			Destroy (gameObject);
		}
	}
}
