/*
 * Reloads the loaded level after a delay through Invoke; _gameManager holds the last GameManager
 * awakened.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public static GameManager _gameManager;

	void Awake ()
	{
		_gameManager = this;
	}

	public void RestGame (float delay)
	{
		Invoke ("ReloadLevel", delay);
	}

	void ReloadLevel ()
	{
		Application.LoadLevel (Application.loadedLevel);
	}
}
