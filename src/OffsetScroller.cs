/*
 * Scrolls this renderer's shared texture horizontally in the direction the player is moving, and
 * puts the saved offset back when disabled.
 */
using UnityEngine;

public class OffsetScroller : MonoBehaviour
{
	public float scrollSpeed;

	private Vector2 savedOffset;
	public Rigidbody2D player;

	float y;
	void Start ()
	{
		savedOffset = GetComponent<Renderer> ().sharedMaterial.GetTextureOffset ("_MainTex");
	}

	void Update ()
	{
		if(!player)
			return;
		if (player.velocity.normalized.x == 0)
			return;
		
		// Mathf.Repeat wraps y into [0, 1), so 0.95 + 0.1 becomes 0.05 and -0.05 becomes 0.95.
		if (player.velocity.normalized.x > 0)
			y = Mathf.Repeat (y + Time.deltaTime * scrollSpeed, 1);
		else
			y = Mathf.Repeat (y - Time.deltaTime * scrollSpeed, 1);

		Vector2 offset = new Vector2 (y, savedOffset.y);
		GetComponent<Renderer> ().sharedMaterial.SetTextureOffset ("_MainTex", offset);
	}

	void OnDisable ()
	{
		// Offsets set on a shared material carry over to every user of it, so the start offset is
		// restored.
		GetComponent<Renderer> ().sharedMaterial.SetTextureOffset ("_MainTex", savedOffset);
	}
}
