/*
 * Gives the rocket a random sprite, plays a bazooka sound, and five seconds later sends it moving
 * and slowly rotating with iTween.
 */
using UnityEngine;

public class RocketDump : MonoBehaviour
{
		public GameObject explosion;
		public float damage;
		public Sprite[] typesOfBullets;
		public int hitPoint = 1;
		public Transform point;

		void Start ()
		{
				// The integer Random.Range excludes 5, so the index is 0 to 4 and typesOfBullets
				// needs at least five sprites.
				gameObject.GetComponent<SpriteRenderer> ().sprite = typesOfBullets [Random.Range (0, 5)];
				gameObject.AddComponent<AudioSource> ().clip = Resources.Load ("bazooka") as AudioClip;
				GetComponent<AudioSource> ().Play ();

				point = GameObject.Find ("StartPoint").transform;
				// moveRocket reads point, so this Find must succeed first.
				Invoke ("moveRocket", 5);
		}

		void moveRocket ()
		{
				// MoveBy is relative: it shifts the rocket 50 units in x and by StartPoint's y
				// over 2.5 seconds.
				iTween.MoveBy (gameObject, iTween.Hash ("x", 50, "y", point.position.y, "time", 2.5f, "easeType", iTween.EaseType.linear));
				iTween.RotateBy (gameObject, iTween.Hash ("z", -0.02f, "time", 3, "easeType", iTween.EaseType.linear));
		}
}
