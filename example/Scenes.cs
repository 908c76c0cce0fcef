// The engine's part: builds the menu, the level select and a level from the real scripts, as Unity
// loads a scene, with every inspector field the scripts read wired, blank placeholder sprites and
// clips, and the prefabs kept inactive, out of the scene.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each Build method first calls Application.LoadLevel, which kills every object whose root is not
/// kept, so the previous scene is gone before the new objects are made.
/// </summary>
public static class Scenes
{
	public static void Run (int frames)
	{
		// Each Step is 0.02 s of game time, so Run(50) advances Time.time by one second.
		for (int i = 0; i < frames; i++)
			Host.Step ();
	}

	// The health segments the player has left.
	public static int Segments () => Enumerable.Range (1, 7).Count (i => GameObject.Find ("Image (" + i + ")"));

	/// <summary>
	/// The object joins Host.scene on creation; x is set after the parent because each transform
	/// keeps its own position.
	/// </summary>
	static GameObject Make (string name, Transform parent = null, float x = 0, string tag = "Untagged")
	{
		GameObject made = new GameObject (name) { tag = tag };
		made.transform.parent = parent;
		made.transform.position = new Vector3 (x, 0, 0);
		return made;
	}

	/// <summary>
	/// Hiding an object right after creating it means components added later get no Awake until it
	/// is activated, and Find never returns it.
	/// </summary>
	static GameObject Hidden (string name, Transform parent = null)
	{
		GameObject made = Make (name, parent);
		made.SetActive (false);
		return made;
	}

	/// <summary>
	/// Names get a suffix from 1 and x steps by 10: Row("Tank", 5, p) gives Tank1 to Tank5 at x 10
	/// to 50.
	/// </summary>
	static GameObject[] Row (string name, int count, Transform parent) => Enumerable.Range (1, count).Select (i => Make (name + i, parent, i * 10)).ToArray ();

	static T[] Blanks<T> (string name, int count) where T : Object, new () => Enumerable.Range (1, count).Select (i => new T { name = name + i }).ToArray ();

	// The object that keeps the chosen character and tank; the first one made stays Config._config.
	public static Config MakeConfig () => Make ("Config", tag: "Config").AddComponent<Config> ();

	public static MainMenu BuildMenu ()
	{
		Application.LoadLevel (0);
		Make ("Main Camera", tag: "MainCamera");
		// Config.Awake runs inside AddComponent and marks the object kept, so the later LoadLevel
		// calls leave it in place.
		MakeConfig ();
		GameObject title = Make ("Title");
		title.AddComponent<Image> ();
		SetTexture texture = title.AddComponent<SetTexture> ();
		texture.arabic = new Sprite { name = "arabic" };
		texture.english = new Sprite { name = "english" };

		GameObject root = Make ("Menu");
		// The root is active, so MainMenu's Awake and OnEnable run inside AddComponent, before the
		// fields below are set; the fields are in place by its Start, which runs on the first
		// frame.
		MainMenu menu = root.AddComponent<MainMenu> ();
		menu._mainMusic = root.AddComponent<AudioSource> ();
		menu.bgMusic = new AudioClip { name = "bgMusic" };
		menu._shop = root.AddComponent<Shop> ();
		menu.startClip = Blanks<AudioClip> ("start", 2);
		menu.english = Make ("English").AddComponent<Toggle> ();
		menu.arabic = Make ("Arabic").AddComponent<Toggle> ();
		menu.sound = Make ("Sound").AddComponent<Toggle> ();

		menu.charPannel = Make ("CharPanel");
		Transform characters = menu.charPannel.transform;
		menu.charChoose = Row ("Choose", 2, characters);
		menu.charSelection = Row ("Selection", 2, characters);
		menu.charLocked = Row ("Locked", 2, characters);
		menu.charUnlocked = Row ("UnLocked", 2, characters);
		menu.shopPannel = Hidden ("ShopPanel");

		// The panel is inactive, so the components added under it stay un-awakened until it is
		// shown; Example reads its activeSelf through nextBtn's parent.
		Transform tanks = Hidden ("TankPanel").transform;
		menu.Tank = Make ("Tank", tanks).AddComponent<Image> ();
		menu.Tanks = Blanks<Sprite> ("tank", 5);
		menu.Tanks_Obj = Row ("Tank", 5, tanks);
		menu.Tanks_Locks = Row ("TankLock", 5, tanks);
		menu.Tanks_UnLocks = Row ("TankUnLock", 5, tanks);
		menu.Tanks_Choose = Row ("TankChoose", 5, tanks);
		menu.playBtn = Make ("Play", tanks);
		menu.nextBtn = Make ("Next", tanks);
		menu.backBtn = Make ("Back", tanks);
		menu.airPlane = Make ("Airplane");
		menu.airPlane.transform.localScale = new Vector3 (50, 50, 1);
		menu.pos_airplane_far = new[] { Make ("FarLeft", x: -100).transform, Make ("FarRight", x: 100).transform };
		return menu;
	}

	public static LevelsManager BuildLevelSelect ()
	{
		Application.LoadLevel (1);
		LevelsManager levels = Make ("LevelsManager").AddComponent<LevelsManager> ();
		levels.levelsButton = Row ("Level", 6, null);
		foreach (GameObject button in levels.levelsButton) {
			button.AddComponent<Button> ();
			button.AddComponent<Image> ();
			// Transform.Find searches direct children only, so Example finds LevelName under each
			// button.
			Make ("LevelName", button.transform).AddComponent<Text> ();
			Row ("Star", 3, button.transform);
		}
		levels.enableSprite = new Sprite { name = "enable" };
		levels.disableSprite = new Sprite { name = "disable" };
		levels.prevBtn = Make ("Prev");
		levels.nextBtn = Make ("Next");
		return levels;
	}

	// Level 1 is scene index 2, after the menu and the level select.
	public static PlayerControl BuildLevel (int level)
	{
		Application.LoadLevel (level + 1);
		// Config survives from the menu; one is made here only when no menu was built first.
		if (!Config._config)
			MakeConfig ();
		Make ("HealthBar").AddComponent<SpriteRenderer> ();
		GameObject healthGroup = Make ("HealthGroup");
		Make ("health", healthGroup.transform);
		// Seven segments, Image (1) to Image (7), which Segments counts.
		for (int i = 1; i <= 7; i++)
			Make ("Image (" + i + ")", healthGroup.transform);
		Make ("GameManager").AddComponent<GameManager> ();
		Make ("InputMobile").AddComponent<InputMobile> ();
		Make ("StartPoint", x: -20);
		Make ("Enemy", x: 5, tag: "Enemy").AddComponent<Enemy> ();

		GameObject explosion = Hidden ("Explosion");
		GameObject rocketPrefab = Hidden ("Rocket");
		rocketPrefab.AddComponent<Rigidbody2D> ();
		rocketPrefab.AddComponent<Rocket> ().explosion = explosion;

		// The player stays hidden while it is wired, so no Awake runs on a half-set object.
		GameObject player = Hidden ("Player");
		player.tag = "Player";
		player.AddComponent<Rigidbody2D> ();
		player.AddComponent<Collider2D> ();
		player.AddComponent<Animator> ();
		player.AddComponent<AudioSource> ();
		Make ("groundCheck", player.transform);
		Animator character = Make ("MainChararcter", player.transform).AddComponent<Animator> ();
		// With the default CharacterNumber of 1 the controller is named Sma3a; any other number
		// gives Abusqer.
		character.runtimeAnimatorController = new RuntimeAnimatorController { name = Config._config.CharacterNumber == 1 ? "Sma3a" : "Abusqer" };
		character.gameObject.AddComponent<SpriteRenderer> ();
		PlayerControl control = player.AddComponent<PlayerControl> ();
		control._playerAnimator = character;
		control.exhaustFumes = Make ("Exhaust", player.transform).AddComponent<SpriteRenderer> ();
		control.barrel = Make ("Barrel", player.transform).transform;
		Make ("BarrelSprite", control.barrel).AddComponent<SpriteRenderer> ();
		// Gun's Awake reads transform.root, which is Player because Barrel is its child.
		control.barrel.gameObject.AddComponent<Gun> ().rocket = rocketPrefab.GetComponent<Rigidbody2D> ();
		control.BarrelTanks = Blanks<Sprite> ("barrel", 5);
		control.jumpClips = Blanks<AudioClip> ("jump", 1);
		control.taunts = Blanks<AudioClip> ("taunt", 2);
		PlayerHealth health = player.AddComponent<PlayerHealth> ();
		health.ouchClips = Blanks<AudioClip> ("ouch", 6);
		health.explosion = explosion;
		health.healthGroup = healthGroup;
		// Activation awakens the tree in order: the player's own components in the order added,
		// then the children depth first, so PlayerControl and PlayerHealth wake before Gun.
		player.SetActive (true);

		GameObject background = Make ("Background");
		background.AddComponent<Renderer> ().sharedMaterial = new Material ();
		OffsetScroller scroller = background.AddComponent<OffsetScroller> ();
		scroller.scrollSpeed = 0.5f;
		// Set after AddComponent, so OffsetScroller's Awake ran without it.
		scroller.player = player.GetComponent<Rigidbody2D> ();

		GameObject dump = Make ("RocketDump");
		dump.AddComponent<SpriteRenderer> ();
		RocketDump rocketDump = dump.AddComponent<RocketDump> ();
		rocketDump.typesOfBullets = Blanks<Sprite> ("bullet", 5);
		rocketDump.explosion = explosion;
		Make ("RocketAllTheTime").AddComponent<RocketAllTheTime> ().speed = 5;
		return control;
	}
}
