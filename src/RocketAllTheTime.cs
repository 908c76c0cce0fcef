using UnityEngine;

public class RocketAllTheTime : MonoBehaviour
{

	public float speed;		
	
	
	// Update is called once per frame
	void Update () {

		// This moves along the object's own x axis at speed units per second, ignoring physics.
		transform.Translate(Vector3.right * speed * Time.deltaTime);
	}
}
