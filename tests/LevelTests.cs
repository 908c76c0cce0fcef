/*
 * Checks the level scene by driving it with simulated input and frames. It covers tank driving,
 * barrel aim, jumping, firing, rocket and enemy damage, health segments, scenery movers and
 * background scrolling. Each test builds a fresh level through Scenes, sets axes or presses on
 * Host, advances with Scenes.Run and then reads component state. Fire and Touch are shared
 * shortcuts: Fire spawns a rocket through the fire button, and Touch calls a collision handler
 * directly so contacts do not depend on where objects are placed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
	/// <summary>
	/// Looks the rocket up by its "(Clone)" name after two runs. Find returns a single match, so
	/// tests that fire again first destroy or wait out the earlier rocket.
	/// </summary>
	static GameObject Fire ()
	{
		Host.Press ("Fire1");
		Scenes.Run (2);
		return GameObject.Find ("Rocket(Clone)");
	}

	/// <summary>
	/// Delivers OnCollisionEnter2D through SendMessage with a collision whose other object is found
	/// by name, so the handler runs without the objects meeting.
	/// </summary>
	static void Touch (GameObject target, string other) => target.SendMessage ("OnCollisionEnter2D", new Collision2D (GameObject.Find (other)));

	[Fact]
	public void DrivingWaitsHalfASecondThenPushesUpToMaxSpeedFlipsAndRunsTheExhaust ()
	{
		PlayerControl player = Scenes.BuildLevel (1);
		player.moveForce = 150;
		Rigidbody2D body = player.GetComponent<Rigidbody2D> ();
		Host.axes["Horizontal"] = -1;
		Scenes.Run (20);
		// Nothing moves for the first 20 runs. Ten runs later the x velocity equals -maxSpeed
		// exactly, so the push stops at the cap.
		Assert.Equal (0, body.velocity.x);
		Scenes.Run (10);
		Assert.Equal (-player.maxSpeed, body.velocity.x);
		Assert.True (!player.facingRight && player.transform.localScale.x == -1);
		Assert.True (player.exhaustFumes.enabled && player.GetComponent<Animator> ().enabled);
		Host.axes["Horizontal"] = 0;
		// With no input and zero velocity, one run switches both the exhaust and the animator off.
		body.velocity = new Vector2 (0, 0);
		Scenes.Run (1);
		Assert.False (player.exhaustFumes.enabled || player.GetComponent<Animator> ().enabled);
		Host.axes["Horizontal"] = 1;
		Scenes.Run (1);
		Assert.True (player.facingRight && player.transform.localScale.x == 1);
	}

	[Fact]
	public void TheBarrelStopsAt45And345AndShowsTheChosenTank ()
	{
		Scenes.MakeConfig ().TankNumber = 3;
		PlayerControl player = Scenes.BuildLevel (1);
		// TankNumber counts from 1, so tank 3 shows BarrelTanks[2].
		Assert.Same (player.BarrelTanks[2], player.barrel.GetChild (0).GetComponent<SpriteRenderer> ().sprite);
		Host.axes["Vertical"] = 1;
		Scenes.Run (100);
		// Holding up saturates at 45 degrees. Holding down stops at 345, which is -15 as
		// eulerAngles reports it in the 0 to 360 range.
		Assert.Equal (45, player.barrel.rotation.eulerAngles.z);
		Host.axes["Vertical"] = -1;
		Scenes.Run (100);
		Assert.Equal (345, player.barrel.rotation.eulerAngles.z);
	}

	[Fact]
	public void MobileButtonsDriveTheTank ()
	{
		PlayerControl player = Scenes.BuildLevel (1);
		player.isMobile = true;
		// The axis asks for left, but with isMobile set the right button wins and the velocity
		// ends at +maxSpeed.
		Host.axes["Horizontal"] = -1;
		InputMobile._inputMobile.right = true;
		InputMobile._inputMobile.up = true;
		Scenes.Run (40);
		Assert.Equal (player.maxSpeed, player.GetComponent<Rigidbody2D> ().velocity.x);
		Assert.True (player.barrel.rotation.eulerAngles.z > 0);
	}

	[Fact]
	public void JumpAddsJumpForceOnce ()
	{
		PlayerControl player = Scenes.BuildLevel (1);
		Scenes.Run (30);
		player.jump = true;
		Scenes.Run (2);
		// The expected value is jumpForce times 0.02, a single application of the force, and jump
		// is cleared afterwards.
		Assert.Equal (player.jumpForce * 0.02f, player.GetComponent<Rigidbody2D> ().velocity.y, 3);
		Assert.False (player.jump);
	}

	[Theory]
	[InlineData (100f, true)]
	[InlineData (0f, false)]
	public void TauntProbabilityIsTheChanceOfATauntWhenAnEnemyDies (float probability, bool taunts)
	{
		PlayerControl player = Scenes.BuildLevel (1);
		player.tauntProbability = probability;
		GameObject.Find ("Enemy").GetComponent<Enemy> ().Hit (2);
		// After 40 runs no taunt may be playing yet. Twenty runs later one must be playing at
		// probability 100 and must not be playing at 0.
		Scenes.Run (40);
		AudioSource voice = player.GetComponent<AudioSource> ();
		Assert.False (voice.isPlaying);
		Scenes.Run (20);
		Assert.Equal (taunts, voice.isPlaying && player.taunts.Contains (voice.clip));
	}

	[Fact]
	public void GunFiresAlongTheBarrelMirroredWhenFacingLeft ()
	{
		PlayerControl player = Scenes.BuildLevel (1);
		player.barrel.rotation = Quaternion.Euler (0, 0, 30);
		GameObject rocket = Fire ();
		// A barrel at 30 degrees gives (17.32, 10), which is 20 times (cos 30, sin 30).
		Assert.Equal (new Vector2 (17.32f, 10).ToString (), rocket.GetComponent<Rigidbody2D> ().velocity.ToString ());
		Assert.Equal (30, rocket.transform.rotation.eulerAngles.z, 3);
		Object.Destroy (rocket);
		// Facing left mirrors x to -17.32 and the angle to 180 - 30 = 150.
		player.facingRight = false;
		rocket = Fire ();
		Assert.Equal (new Vector2 (-17.32f, 10).ToString (), rocket.GetComponent<Rigidbody2D> ().velocity.ToString ());
		Assert.Equal (150, rocket.transform.rotation.eulerAngles.z, 3);
	}

	[Fact]
	public void RocketsTakeHitPointsOffTheEnemyAndKillItAtZero ()
	{
		Scenes.BuildLevel (1);
		Enemy enemy = GameObject.Find ("Enemy").GetComponent<Enemy> ();
		Touch (Fire (), "Enemy");
		Scenes.Run (1);
		// One rocket leaves HP at 1, spawns an explosion and removes itself; a second rocket
		// removes the enemy.
		Assert.Equal (1, enemy.HP);
		Assert.True (GameObject.Find ("Explosion(Clone)") && !GameObject.Find ("Rocket(Clone)"));
		Touch (Fire (), "Enemy");
		Scenes.Run (1);
		// A destroyed Unity object converts to false, which this check and the later Assert.False
		// (rocket) rely on.
		Assert.False (enemy.gameObject);
	}

	[Fact]
	public void RocketsDamageThePlayerExplodeOnAnythingElseAndLastThreeSeconds ()
	{
		PlayerControl player = Scenes.BuildLevel (1);
		GameObject rocket = Fire ();
		rocket.GetComponent<Rocket> ().damage = 15;
		Touch (rocket, "Player");
		Scenes.Run (1);
		// Damage 15 leaves 85, so health starts at 100.
		Assert.Equal (85, player.GetComponent<PlayerHealth> ().health);
		Assert.False (rocket);
		rocket = Fire ();
		Touch (rocket, "StartPoint");
		Scenes.Run (1);
		Assert.True (!rocket && GameObject.Find ("Explosion(Clone)"));
		Scenes.Run (30);
		rocket = Fire ();
		// The third rocket still exists 142 runs after the press and is gone 20 runs later.
		Scenes.Run (140);
		Assert.True (rocket);
		Scenes.Run (20);
		Assert.False (rocket);
	}

	[Theory]
	[InlineData (1, "ouch1 ouch2 ouch3 ouch4")]
	[InlineData (2, "ouch5 ouch6")]
	public void AnEnemyTouchHurtsPushesAwayAndPlaysTheCharactersOuch (int character, string clips)
	{
		Scenes.MakeConfig ().CharacterNumber = character;
		PlayerControl player = Scenes.BuildLevel (1);
		PlayerHealth health = player.GetComponent<PlayerHealth> ();
		Scenes.Run (101);
		Touch (player.gameObject, "Enemy");
		// One touch takes 10 off health, pushes the player up and left, and plays a clip from the
		// chosen character's set.
		Assert.Equal (90, health.health);
		Vector2 push = player.GetComponent<Rigidbody2D> ().velocity;
		Assert.True (push.x < 0 && push.y > 0);
		Assert.Contains (GameObject.Find ("One shot audio").GetComponent<AudioSource> ().clip.name, clips.Split (' '));
		// A touch 90 runs later does no damage.
		Scenes.Run (90);
		Touch (player.gameObject, "Enemy");
		Assert.Equal (90, health.health);
	}

	[Theory]
	[InlineData (10, 3)]
	[InlineData (11, 2)]
	[InlineData (30, 1)]
	public void SegmentsFallByTheLevel (int level, int hitsPerSegment)
	{
		Scenes.BuildLevel (level);
		// Pressing hitsPerSegment - 1 times keeps all 7 segments, and the next press removes one.
		// Level 10 needs 3 hits per segment, level 11 needs 2 and level 30 needs 1.
		for (int hit = 1; hit < hitsPerSegment; hit++) {
			Host.Press (KeyCode.A);
			Scenes.Run (1);
		}
		Assert.Equal (7, Scenes.Segments ());
		Host.Press (KeyCode.A);
		Scenes.Run (1);
		Assert.Equal (6, Scenes.Segments ());
	}

	[Fact]
	public void TheHitAfterTheLastSegmentExplodesThePlayerAndRestGameReloadsTheLevel ()
	{
		Scenes.BuildLevel (21);
		// On level 21, seven presses empty the bar while the player survives; the eighth removes
		// the player and leaves an explosion.
		for (int hit = 0; hit < 7; hit++) {
			Host.Press (KeyCode.A);
			Scenes.Run (1);
		}
		Assert.True (GameObject.Find ("Player") && Scenes.Segments () == 0);
		Host.Press (KeyCode.A);
		Scenes.Run (1);
		Assert.True (!GameObject.Find ("Player") && GameObject.Find ("Explosion(Clone)"));
		GameObject.Find ("Explosion(Clone)").SetActive (false);
		Assert.False (GameObject.Find ("Explosion(Clone)"));
		// The next scene is not loaded after 95 runs but is after 10 more, with loadedLevel 22 and
		// StartPoint gone.
		Scenes.Run (95);
		Assert.True (GameObject.Find ("StartPoint"));
		Scenes.Run (10);
		Assert.True (Application.loadedLevel == 22 && !GameObject.Find ("StartPoint"));
	}

	[Fact]
	public void AnEnemyTouchAtNoHealthLeavesThePlayerLimp ()
	{
		PlayerControl player = Scenes.BuildLevel (1);
		// A touch at zero health makes the collider a trigger, moves every sprite to the UI
		// sorting layer and disables the controller and the gun.
		player.GetComponent<PlayerHealth> ().health = 0;
		Scenes.Run (101);
		Touch (player.gameObject, "Enemy");
		Assert.True (player.GetComponent<Collider2D> ().isTrigger);
		Assert.All (player.GetComponentsInChildren<SpriteRenderer> (), sprite => Assert.Equal ("UI", sprite.sortingLayerName));
		Assert.False (player.enabled || player.GetComponentInChildren<Gun> ().enabled);
	}

	[Fact]
	public void RocketAllTheTimeMovesAlongItsOwnXAndRocketDumpFliesOffAfterFiveSeconds ()
	{
		Scenes.BuildLevel (1);
		Transform mover = GameObject.Find ("RocketAllTheTime").transform;
		// Turned 90 degrees, the mover's own x axis points up, so 50 runs bring it to y = 5.
		mover.rotation = Quaternion.Euler (0, 0, 90);
		GameObject dump = GameObject.Find ("RocketDump");
		Scenes.Run (50);
		Assert.Equal (5, mover.position.y, 3);
		Assert.Contains (dump.GetComponent<SpriteRenderer> ().sprite, dump.GetComponent<RocketDump> ().typesOfBullets);
		// The dump stays at x 0 through 250 runs, then within 170 more reaches x 50, tilted -7.2
		// degrees and read back as 352.8.
		Scenes.Run (200);
		Assert.Equal (0, dump.transform.position.x);
		Scenes.Run (170);
		Assert.Equal (50, dump.transform.position.x, 3);
		Assert.Equal (360 - 7.2f, dump.transform.rotation.eulerAngles.z, 3);
	}

	[Fact]
	public void TheBackgroundScrollsWithThePlayerAndRestoresItsOffsetWhenDisabled ()
	{
		PlayerControl player = Scenes.BuildLevel (1);
		OffsetScroller scroller = GameObject.Find ("Background").GetComponent<OffsetScroller> ();
		Material material = scroller.GetComponent<Renderer> ().sharedMaterial;
		material.SetTextureOffset ("_MainTex", new Vector2 (0, 0.5f));
		Rigidbody2D body = player.GetComponent<Rigidbody2D> ();
		// At speed 3 each run shifts the offset by 0.01. Ten runs give 0.10, standing still keeps
		// it, and 30 runs at -3 give -0.20, which wraps to 0.80.
		body.velocity = new Vector2 (3, 0);
		Scenes.Run (10);
		Assert.Equal ("(0.10, 0.50)", material.GetTextureOffset ("_MainTex").ToString ());
		body.velocity = new Vector2 (0, 0);
		Scenes.Run (10);
		Assert.Equal ("(0.10, 0.50)", material.GetTextureOffset ("_MainTex").ToString ());
		body.velocity = new Vector2 (-3, 0);
		Scenes.Run (30);
		Assert.Equal ("(0.80, 0.50)", material.GetTextureOffset ("_MainTex").ToString ());
		// Disabling the scroller puts x back to 0 and keeps y at 0.5.
		scroller.enabled = false;
		Assert.Equal ("(0.00, 0.50)", material.GetTextureOffset ("_MainTex").ToString ());
	}
}
