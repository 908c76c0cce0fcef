// Runs the menu, the level select and level 1 frame by frame, doing the player's part, and prints one
// line per result, read back from the objects and PlayerPrefs (lines that start with "=>"); the
// other lines are the scripts' own logs.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Example
{
	static void Show (string what, object value) => Console.WriteLine ("=> " + what + ": " + value);

	public static void Main ()
	{
		// One frame runs the Start of every live script the build made, before any result is read.
		MainMenu menu = Scenes.BuildMenu ();
		Scenes.Run (1);
		Show ("prefs Tank1, Tank2, abusqer, GAME_SOUND", PlayerPrefs.GetInt ("Tank1") + ", " + PlayerPrefs.GetInt ("Tank2") + ", " + PlayerPrefs.GetInt ("abusqer") + ", " + PlayerPrefs.GetInt ("GAME_SOUND"));
		menu.UpdateCharacter (1);
		Show ("character panel shown, tank screen shown", menu.charPannel.activeSelf + ", " + menu.nextBtn.transform.parent.gameObject.activeSelf);
		Show ("Config.CharacterNumber", Config._config.CharacterNumber);
		menu.selectTank (1);
		// 300 frames of 0.02 s advance game time by 6 seconds, so any timer or coroutine due
		// within that span has run by the next line.
		Scenes.Run (300);
		Show ("Config.TankNumber, airplane x, airplane scale", Config._config.TankNumber + ", " + menu.airPlane.transform.position.x + ", " + menu.airPlane.transform.localScale.x);
		menu.selectTank (2);
		Show ("locked tank 2: tank screen shown, shop shown, Tank2", menu.nextBtn.transform.parent.gameObject.activeSelf + ", " + menu.shopPannel.activeSelf + ", " + PlayerPrefs.GetInt ("Tank2"));

		LevelsManager levels = Scenes.BuildLevelSelect ();
		Scenes.Run (1);
		levels.NextPage ();
		Show ("next page: page, first level", levels.pageNumber + ", " + levels.levelsButton[0].transform.Find ("LevelName").GetComponent<Text> ().text);
		levels.PrevPage ();
		Show ("previous page: page", levels.pageNumber);
		levels.LoadLevel (2);
		Show ("CurrentLevel, level loaded", PlayerPrefs.GetString ("CurrentLevel") + ", " + Application.loadedLevelName);

		PlayerControl player = Scenes.BuildLevel (1);
		Rigidbody2D body = player.GetComponent<Rigidbody2D> ();
		Material background = GameObject.Find ("Background").GetComponent<Renderer> ().sharedMaterial;
		// An axis keeps its value across frames until it is set again, unlike Host.Press, whose
		// keys are down for one Step only.
		Host.axes["Horizontal"] = 1;
		// 50 frames at 0.02 s are one second of driving.
		Scenes.Run (50);
		Show ("driving right: velocity, scale x, texture offset", body.velocity + ", " + player.transform.localScale.x + ", " + background.GetTextureOffset ("_MainTex"));
		Host.axes["Horizontal"] = -1;
		Scenes.Run (50);
		Show ("driving left: velocity, scale x, texture offset", body.velocity + ", " + player.transform.localScale.x + ", " + background.GetTextureOffset ("_MainTex"));
		Host.axes["Horizontal"] = 0;
		Host.axes["Vertical"] = 1;
		Scenes.Run (60);
		Show ("barrel angle", player.barrel.rotation.eulerAngles.z);
		Host.axes["Vertical"] = 0;
		// Fire1 is down only during the next Step, so Gun's Update sees GetButtonDown once and
		// fires one rocket.
		Host.Press ("Fire1");
		Scenes.Run (1);
		// Instantiate names the clone after the hidden Rocket prefab plus (Clone), and the prefab
		// is inactive, so Find can only return the clone.
		GameObject rocket = GameObject.Find ("Rocket(Clone)");
		Show ("rocket velocity", rocket.GetComponent<Rigidbody2D> ().velocity);
		GameObject enemy = GameObject.Find ("Enemy");
		// With no physics solver the hit is delivered by hand: SendMessage calls
		// OnCollisionEnter2D on each component of the rocket that has one, with the enemy as the
		// other object.
		rocket.SendMessage ("OnCollisionEnter2D", new Collision2D (enemy));
		Scenes.Run (1);
		Show ("enemy HP after the hit", enemy.GetComponent<Enemy> ().HP);
		PlayerHealth health = player.GetComponent<PlayerHealth> ();
		player.gameObject.SendMessage ("OnCollisionEnter2D", new Collision2D (enemy));
		Scenes.Run (1);
		Show ("enemy touch: health, segments left", health.health + ", " + Scenes.Segments ());
		int presses = 0;
		// Find returns null once Player is destroyed or inactive, which ends the loop; a Destroy
		// takes effect at the end of the Step in which it falls due.
		while (GameObject.Find ("Player")) {
			Host.Press (KeyCode.A);
			Scenes.Run (1);
			presses++;
		}
		Show ("A pressed until game over: presses, health, segments left", presses + ", " + health.health + ", " + Scenes.Segments ());
		// Two more seconds of game time let timers set at game over fall due before the loaded
		// level is read.
		Scenes.Run (100);
		Show ("level loaded, its objects left", Application.loadedLevel + ", " + (GameObject.Find ("StartPoint") ? "StartPoint" : "none"));
	}
}
