using UnityEngine;

public class Config : MonoBehaviour
{
	public static Config _config;		// The first Config; MainMenu removes the extra ones.
	public int CharacterNumber = 1;
	public int TankNumber = 1;

	void Awake ()
	{
		if (!_config)
			_config = this;
		// Keep the chosen character and tank from the menu into the levels.
		DontDestroyOnLoad (gameObject);
	}
}
