/*
 * Builds the main menu and the level select screen and checks how they read and write PlayerPrefs,
 * switch panels and markers, and update the shared Config. MenuTests covers first-run defaults,
 * language and sound, and character and tank locks opened through the shop. It also covers the
 * animated tank choice. LevelSelectTests covers level unlocks, stars and paging. Tests run one
 * frame before inspecting, so the screens' start-up code has already acted.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void FirstRunWritesDefaultsAndLocksCharacterTwo ()
	{
		MainMenu menu = Scenes.BuildMenu ();
		Scenes.Run (1);
		// On empty prefs, every listed key is written as 0 and Tank1 as 1, so only the first tank
		// starts open. Language defaults to English, and sound to off with the listener paused.
		foreach (string key in new[] { "Bounce", "Protection", "Rocketlvl2", "Rocketlvl3", "Rocketlvl4", "Rocketlvl5", "Bounce2", "Bounce3", "Bounce4", "Tank2", "Tank3", "Tank4", "Tank5", "abusqer" })
			Assert.True (PlayerPrefs.HasKey (key) && PlayerPrefs.GetInt (key) == 0, key);
		Assert.Equal (1, PlayerPrefs.GetInt ("Tank1"));
		Assert.True (menu.english.isOn && !menu.arabic.isOn && !menu.sound.isOn && !menu.soundOn && AudioListener.pause);
		// Index 1 is character two, which shows locked while abusqer is 0.
		Assert.True (menu.charLocked[1].activeSelf && !menu.charUnlocked[1].activeSelf && menu.charChoose[0].activeSelf);
	}

	[Fact]
	public void StoredValuesAreKeptAndOnlyTheFirstConfigStays ()
	{
		PlayerPrefs.SetInt ("Tank1", 0);
		PlayerPrefs.SetInt ("Bounce", 2);
		PlayerPrefs.SetInt ("abusqer", 1);
		PlayerPrefs.SetString ("GAME_LANGUAGE", "AR");
		PlayerPrefs.SetInt ("GAME_SOUND", 1);
		MainMenu menu = Scenes.BuildMenu ();
		Config first = Config._config;
		// A second Config made after the menu's own is gone within one run, leaving only the first
		// Config-tagged object.
		Scenes.MakeConfig ();
		Scenes.Run (1);
		Assert.Equal (0, PlayerPrefs.GetInt ("Tank1"));
		Assert.Equal (2, PlayerPrefs.GetInt ("Bounce"));
		Assert.True (menu.arabic.isOn && !menu.english.isOn && menu.sound.isOn && menu.soundOn && !AudioListener.pause);
		Assert.True (!menu.charLocked[1].activeSelf && menu.charUnlocked[1].activeSelf);
		Assert.Equal (new[] { first.gameObject }, GameObject.FindGameObjectsWithTag ("Config"));
	}

	[Fact]
	public void ChangeLanguageStoresItAndTheTitleShowsItWhenReEnabled ()
	{
		MainMenu menu = Scenes.BuildMenu ();
		Scenes.Run (1);
		GameObject title = GameObject.Find ("Title");
		Assert.Equal ("english", title.GetComponent<Image> ().sprite.name);
		menu.arabicLanguage = true;
		// The code goes to both the prefs key and LanguageManager.currentLang, but the title
		// sprite only changes when its object is enabled again.
		menu.ChangeLanguage ();
		Assert.Equal ("AR", PlayerPrefs.GetString ("GAME_LANGUAGE"));
		Assert.Equal ("AR", LanguageManager.currentLang);
		title.SetActive (false);
		title.SetActive (true);
		Assert.Equal ("arabic", title.GetComponent<Image> ().sprite.name);
		menu.arabicLanguage = false;
		menu.ChangeLanguage ();
		Assert.Equal ("EN", LanguageManager.currentLang);
	}

	[Fact]
	public void ChanageSoundFollowsSoundOn ()
	{
		MainMenu menu = Scenes.BuildMenu ();
		Scenes.Run (1);
		menu.soundOn = true;
		menu.ChanageSound ();
		Assert.True (PlayerPrefs.GetInt ("GAME_SOUND") == 1 && !AudioListener.pause);
		menu.soundOn = false;
		menu.ChanageSound ();
		Assert.True (PlayerPrefs.GetInt ("GAME_SOUND") == 0 && AudioListener.pause);
	}

	[Fact]
	public void LockedCharacterOpensTheShopLaterAndStaysLockedWhileUnpaid ()
	{
		MainMenu menu = Scenes.BuildMenu ();
		Scenes.Run (1);
		// With abusqer at 0, character 2 hides the panel at once and opens the shop 20 to 30 runs
		// later, while Config keeps character 1.
		menu.UpdateCharacter (2);
		Assert.False (menu.charPannel.activeSelf);
		Scenes.Run (20);
		Assert.False (menu.shopPannel.activeSelf);
		Scenes.Run (10);
		Assert.True (menu.shopPannel.activeSelf);
		Assert.Equal (0, PlayerPrefs.GetInt ("abusqer"));
		Assert.Equal (1, Config._config.CharacterNumber);
		Store.paid = true;
		menu._shop.BuyCharacter ();
		Assert.Equal (1, PlayerPrefs.GetInt ("abusqer"));
	}

	[Fact]
	public void ChosenCharacterShowsTheTankScreenWithItsLocks ()
	{
		PlayerPrefs.SetInt ("abusqer", 1);
		PlayerPrefs.SetInt ("Tank3", 1);
		MainMenu menu = Scenes.BuildMenu ();
		Scenes.Run (1);
		// Tank numbers count from 1 and the marker arrays from 0. Tank3 set to 1 unlocks index 2,
		// Tank2 stays locked at index 1, and index 0 starts chosen.
		menu.UpdateCharacter (1);
		Assert.Equal (1, Config._config.CharacterNumber);
		menu.UpdateCharacter (2);
		Assert.Equal (2, Config._config.CharacterNumber);
		Assert.True (menu.charSelection[1].activeSelf && !menu.charSelection[0].activeSelf);
		Assert.True (!menu.charPannel.activeSelf && menu.nextBtn.transform.parent.gameObject.activeSelf);
		Assert.True (menu.Tanks_UnLocks[2].activeSelf && !menu.Tanks_Locks[2].activeSelf);
		Assert.True (menu.Tanks_Locks[1].activeSelf && !menu.Tanks_UnLocks[1].activeSelf);
		Assert.True (menu.Tanks_Choose[0].activeSelf && !menu.Tanks_Choose[2].activeSelf);
	}

	[Fact]
	public void ChanageCharacterAndCharChangeStatusFollowAbusqer ()
	{
		MainMenu menu = Scenes.BuildMenu ();
		Scenes.Run (1);
		// While abusqer is 0, the request leaves characterNumber at 1. Once CharChangeStatus
		// re-reads the key, the same request is accepted.
		menu.ChanageCharacter (2);
		Assert.Equal (1, menu.characterNumber);
		PlayerPrefs.SetInt ("abusqer", 1);
		menu.CharChangeStatus ();
		Assert.True (!menu.charLocked[1].activeSelf && menu.charUnlocked[1].activeSelf);
		menu.ChanageCharacter (2);
		Assert.Equal (2, menu.characterNumber);
	}

	[Fact]
	public void SelectingAnUnlockedTankChoosesItAndMovesTheAirplane ()
	{
		PlayerPrefs.SetInt ("Tank3", 1);
		MainMenu menu = Scenes.BuildMenu ();
		Scenes.Run (1);
		menu.UpdateCharacter (1);
		menu.selectTank (3);
		Assert.Equal (3, Config._config.TankNumber);
		Assert.True (menu.Tanks_Choose[2].activeSelf && !menu.Tanks_Choose[0].activeSelf);
		// The play button exceeds scale 1.2 after 50 runs. After 250 more runs, the airplane sits
		// over the chosen marker at x scale 100 and the button is back at scale 1.
		Scenes.Run (50);
		Assert.True (menu.playBtn.transform.localScale.x > 1.2f);
		Scenes.Run (250);
		Assert.Equal (menu.Tanks_Choose[2].transform.position.x, menu.airPlane.transform.position.x);
		Assert.Equal (100, menu.airPlane.transform.localScale.x);
		Assert.Equal (1, menu.playBtn.transform.localScale.x, 3);
	}

	[Fact]
	public void SelectingALockedTankOpensTheShopAndBuyingUnlocksAll ()
	{
		MainMenu menu = Scenes.BuildMenu ();
		Scenes.Run (1);
		menu.UpdateCharacter (1);
		menu.selectTank (4);
		// A locked tank hides the next button's parent, opens the shop and leaves Config on tank
		// 1. A paid BuyTank then unlocks tanks 2 to 5.
		Assert.True (!menu.nextBtn.transform.parent.gameObject.activeSelf && menu.shopPannel.activeSelf);
		Assert.Equal (0, PlayerPrefs.GetInt ("Tank4"));
		Assert.Equal (1, Config._config.TankNumber);
		Store.paid = true;
		menu._shop.BuyTank ();
		for (int i = 2; i <= 5; i++)
			Assert.Equal (1, PlayerPrefs.GetInt ("Tank" + i));
	}

	[Fact]
	public void TankBackAndNextWrapAroundTheSprites ()
	{
		MainMenu menu = Scenes.BuildMenu ();
		Scenes.Run (1);
		// From the first sprite, Back wraps to the last of the five and Next wraps forward again.
		menu.UpdateTank_Back ();
		Assert.Same (menu.Tanks[4], menu.Tank.sprite);
		menu.UpdateTank_Next ();
		Assert.Same (menu.Tanks[0], menu.Tank.sprite);
	}

	[Fact]
	public void OpenURLOpensTheAddressAndSpacePlaysTheStartClip ()
	{
		MainMenu menu = Scenes.BuildMenu ();
		Scenes.Run (1);
		StringWriter log = new StringWriter ();
		TextWriter console = Console.Out;
		Console.SetOut (log);
		menu.OpenURL ("https://example.com/more");
		Console.SetOut (console);
		Assert.Contains ("https://example.com/more", log.ToString ());
		// "One shot audio" is the temporary object Unity creates for a clip played at a point.
		Host.Press (KeyCode.Space);
		Scenes.Run (1);
		Assert.Same (menu.startClip[1], GameObject.Find ("One shot audio").GetComponent<AudioSource> ().clip);
	}
}

public class LevelSelectTests : SceneTest
{
	/// <summary>
	/// Finds a named child, such as the label or a star, under the button in the given slot.
	/// </summary>
	static GameObject Part (LevelsManager levels, int slot, string name) => levels.levelsButton[slot].transform.Find (name).gameObject;

	[Fact]
	public void StartWritesMissingLevelsAndThePageShowsLocksAndStars ()
	{
		// Start-up keeps level2's stored 3 and adds missing keys through level30. Stars shown are
		// the value minus one, so 3 gives two stars and level1's 1 gives none.
		PlayerPrefs.SetInt ("level2", 3);
		LevelsManager levels = Scenes.BuildLevelSelect ();
		Scenes.Run (1);
		Assert.True (PlayerPrefs.GetInt ("level1") == 1 && PlayerPrefs.GetInt ("level2") == 3 && PlayerPrefs.HasKey ("level30"));
		Assert.Equal ("1", Part (levels, 0, "LevelName").GetComponent<Text> ().text);
		Assert.True (Part (levels, 1, "Star1").activeSelf && Part (levels, 1, "Star2").activeSelf && !Part (levels, 1, "Star3").activeSelf);
		Assert.False (Part (levels, 0, "Star1").activeSelf);
		Assert.False (levels.levelsButton[2].GetComponent<Button> ().enabled);
		Assert.Same (levels.disableSprite, levels.levelsButton[2].GetComponent<Image> ().sprite);
		Assert.Same (levels.enableSprite, levels.levelsButton[1].GetComponent<Image> ().sprite);
		Assert.True (!levels.prevBtn.activeSelf && levels.nextBtn.activeSelf);
	}

	[Fact]
	public void PagesWrapBothWays ()
	{
		LevelsManager levels = Scenes.BuildLevelSelect ();
		Scenes.Run (1);
		levels.PrevPage ();
		// Pages hold six slots, so page 5 starts at (5 - 1) * 6 + 1 = 25 and its last slot, level
		// 30, is disabled.
		Assert.Equal (5, levels.pageNumber);
		Assert.Equal ("25", Part (levels, 0, "LevelName").GetComponent<Text> ().text);
		Assert.True (levels.prevBtn.activeSelf && !levels.nextBtn.activeSelf);
		Assert.False (levels.levelsButton[5].GetComponent<Button> ().enabled);
		levels.NextPage ();
		Assert.Equal (1, levels.pageNumber);
		Assert.Equal ("1", Part (levels, 0, "LevelName").GetComponent<Text> ().text);
	}

	[Fact]
	public void LoadLevelStoresTheLevelOfThePageAndLoadsStory ()
	{
		LevelsManager levels = Scenes.BuildLevelSelect ();
		Scenes.Run (1);
		levels.NextPage ();
		levels.NextPage ();
		// Two NextPage calls reach page 3, so slot 2 stores (3 - 1) * 6 + 2 = 14 as a string
		// before Story loads.
		levels.LoadLevel (2);
		Assert.Equal ("14", PlayerPrefs.GetString ("CurrentLevel"));
		Assert.Equal ("Story", Application.loadedLevelName);
	}
}
