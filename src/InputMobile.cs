using UnityEngine;

public class InputMobile : MonoBehaviour
{
	public static InputMobile _inputMobile;

	// Held by the on-screen buttons; PlayerControl reads them when isMobile.
	public bool left { get; set; }
	public bool right { get; set; }
	public bool up { get; set; }
	public bool down { get; set; }

	void Awake ()
	{
		_inputMobile = this;
	}
}
