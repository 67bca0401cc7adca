// The world's jobs, one test a job, then the rules that they rest on.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts a scene through Play; where Scenes.Start is used directly, stats are set before
/// the 30 frames without control run.
/// </summary>
public class WorldTests : Play {
	[Fact]
	public void PortalTakesThePlayerToTheNextMap() {
		Start("Plains_Town");
		// Touching the portal records its number, 11, in lastPortal; UpArrow then loads the next
		// map.
		Touch("Player", "Portal 11");
		Assert.Equal(11, Stats.lastPortal);
		Press(KeyCode.UpArrow);
		Assert.Equal("Plains_Map1", Scene);
		Assert.Contains("portalsound", Engine.sounds);
		// The player arrives at the portal of the same name in the new scene, and the camera sits
		// at z −10.
		Assert.Equal(Find("Portal 11").transform.position, Find("Player").transform.position);
		Assert.Equal(new Vector3(-10, 1, -10), Find("Main Camera").transform.position);
	}

	[Fact]
	public void SealsBreakAndOpenTheBossPortal() {
		Scenes.Start("Mountain_Map4");
		// Three seals are set, so the boss portal stays shut until the mountain seal breaks.
		Stats.plainsSeal = Stats.beachSeal = Stats.woodsSeal = true;
		Frames(30);
		Assert.False(Find("Portal 31").activeSelf);
		Press(KeyCode.J);
		Touch("Hitbox", "Mountain Seal");
		// A hit hides the seal's sprite, which comes back within 10 frames.
		Assert.False(Get<SpriteRenderer>("Mountain Seal").enabled);
		Frames(10);
		Assert.True(Get<SpriteRenderer>("Mountain Seal").enabled);
		Get<enemyStats>("Mountain Seal").health = 1;
		Frames(30);
		Press(KeyCode.J);
		Touch("Hitbox", "Mountain Seal");
		Assert.Equal((200, 100), (Stats.gold, Stats.exp));
		// The seal flag, its destruction and the portal's opening are checked one frame after the
		// killing hit.
		Frames(1);
		Assert.True(Stats.mountainSeal);
		Assert.Null(Find("Mountain Seal"));
		Assert.True(Find("Portal 31").activeSelf);
		Touch("Player", "Portal 31");
		Press(KeyCode.UpArrow);
		Assert.Equal("Boss_Map1", Scene);
		Assert.Equal("bossArea", Get<AudioSource>("Main Camera").clip.name);
	}

	[Fact]
	public void DefeatedEnemyRespawns() {
		Start("Plains_Map1");
		Get<enemyStats>("Slime").health = 1;
		// The slime is moved away so its reset to the spawner's position can be seen; it also gets
		// back its full 10 health.
		Find("Slime").transform.position = new Vector3(12, 0);
		Press(KeyCode.J);
		Touch("Hitbox", "Slime");
		Assert.Equal((110, 20), (Stats.gold, Stats.exp));
		Assert.False(Find("Slime").activeSelf);
		Assert.Equal(10, Get<enemyStats>("Slime").health);
		Assert.Equal(Find("Slime Spawner").transform.position, Find("Slime").transform.position);
		// It stays hidden for 300 frames and reappears on the 301st.
		Frames(300);
		Assert.False(Find("Slime").activeSelf);
		Frames(1);
		Assert.True(Find("Slime").activeSelf);
	}

	[Fact]
	public void SlimeHops() {
		Start("Plains_Map1");
		// The first hop comes on the 60th frame after Start, at 6 up and 2 sideways, facing
		// opposite to the sign of its x speed.
		Frames(59);
		Assert.False(Triggered("Slime", "hopTrig"));
		Frames(1);
		Assert.True(Triggered("Slime", "hopTrig"));
		Assert.Contains("jump", Engine.sounds);
		Assert.Equal(6, Velocity("Slime").y);
		Assert.Equal(2, Mathf.Abs(Velocity("Slime").x));
		Assert.Equal(-System.Math.Sign(Velocity("Slime").x), Find("Slime").transform.localScale.x);
	}

	[Fact]
	public void ClamThrowsPearls() {
		Start("Plains_Map1");
		Assert.Equal(3, Velocity("Clam").y);
		int frames = 0;
		while (!Find("Pearl(Clone)") && frames++ < 600) Frames(1);
		Assert.True(Triggered("Clam", "Attack"));
		Assert.Contains("shoot", Engine.sounds);
		// The pearl flies at 3 against the clam's facing, and hits the player for 8 − 3 = 5.
		Assert.Equal(-3 * Find("Clam").transform.localScale.x, Velocity("Pearl(Clone)").x);
		Touch("Pearl(Clone)", "Player");
		Assert.Null(Find("Pearl(Clone)"));
		Assert.Equal(100 - (8 - 3), Stats.health);
	}

	[Fact]
	public void SharkFiresLasersTowardThePlayer() {
		Start("Plains_Map1");
		// With the clam spawner off, any "shoot" sound can only come from the shark.
		Find("Clam Spawner").SetActive(false);
		Find("Player").transform.position = new Vector3(25, 0);
		int frames = 0;
		while (!Engine.sounds.Contains("shoot") && frames++ < 600) Frames(1);
		Assert.Equal(-10, Velocity("Laser(Clone)").x);
		// Running timer − 1 frames stops one frame short of the next shot, so only one shot has
		// sounded; 400 paused frames must add none.
		Frames(Get<sharkBehavior>("Shark").timer - 1);
		Assert.Single(Engine.sounds, "shoot");
		Press(KeyCode.P);
		Frames(400);
		Assert.Single(Engine.sounds, "shoot");
	}

	[Fact]
	public void UnicornChargesThenWaits() {
		Start("Plains_Map1");
		// At y 2 the player is out of reach and there is no charge; at y 0.5 the unicorn charges
		// at −6.
		Find("Player").transform.position = new Vector3(35, 2);
		Frames(1);
		Assert.False(Get<unicornBehavior>("Unicorn").charging);
		Find("Player").transform.position = new Vector3(35, 0.5f);
		Frames(1);
		Assert.True(Get<unicornBehavior>("Unicorn").charging);
		Assert.Equal(-6, Velocity("Unicorn").x);
		Assert.Contains("charge", Engine.sounds);
		// While paused, the 100 frames don't count toward the charge, which ends after 59 more
		// unpaused frames and is followed by 120 frames of waiting.
		Get<pauseScript>("PauseMenu").paused = true;
		Frames(100);
		Get<pauseScript>("PauseMenu").paused = false;
		Frames(59);
		Assert.False(Get<unicornBehavior>("Unicorn").charging);
		Assert.Equal(120, Get<unicornBehavior>("Unicorn").waitTimer);
		Frames(119);
		Assert.False(Get<unicornBehavior>("Unicorn").charging);
		Frames(1);
		Assert.True(Get<unicornBehavior>("Unicorn").charging);
	}

	[Fact]
	public void BirdFliesAndTurns() {
		Start("Plains_Town");
		Frames(1);
		Assert.Equal(-2, Velocity("Bird").x);
		Assert.Equal(-1, Find("Bird").transform.localScale.x);
		int frames = 0;
		while (Velocity("Bird").x < 0 && frames++ < 200) Frames(1);
		Assert.Equal(2, Velocity("Bird").x);
		Assert.Equal(1, Find("Bird").transform.localScale.x);
	}

	[Fact]
	public void BossFightEndsTheGame() {
		Start("Boss_Room");
		var boss = Find("Boss");
		Assert.NotEqual(new Vector3(10, 0), boss.transform.position);
		Frames(90);
		Assert.NotNull(Find("Fire Pillar(Clone)"));
		Assert.Equal(-1.6f, Find("Fire Pillar(Clone)").transform.position.y);
		// After the killing hit the boss's HP bar shows its health even below zero, and its sprite
		// is hidden.
		Get<enemyStats>("Boss").health = 1;
		Press(KeyCode.J);
		Touch("Hitbox", "Boss");
		Frames(1);
		Assert.Equal(Get<enemyStats>("Boss").health, Get<UnityEngine.UI.Slider>("Boss HP Bar").value);
		Assert.True(Get<enemyStats>("Boss").health <= 0);
		Assert.False(Get<SpriteRenderer>("Boss").enabled);
		// The ending scene loads only after enough unpaused frames; the 10 paused frames don't
		// bring it closer.
		Frames(239);
		Assert.Equal("Boss_Room", Scene);
		Press(KeyCode.P);
		Frames(10);
		Assert.Equal("Boss_Room", Scene);
		Press(KeyCode.P);
		Assert.Equal("BeatGame", Scene);
		Assert.All(new[] { "Player", "HUD", "LevelUp", "Main Camera" }, n => Assert.Null(Find(n)));
	}

	[Fact]
	public void PillarShakesRisesAndGoes() {
		Start("Boss_Room");
		// Error output is captured to show the pillar hit writes nothing there, and it is restored
		// before the asserts, so a failing assert does not leave it redirected.
		var (errors, stderr) = (new System.IO.StringWriter(), System.Console.Error);
		System.Console.SetError(errors);
		Frames(90);
		var pillar = Find("Fire Pillar(Clone)");
		Frames(18);
		Press(KeyCode.J);
		Touch("Hitbox", "Fire Pillar(Clone)");
		Assert.Contains("fire", Engine.sounds);
		System.Console.SetError(stderr);
		Assert.Equal("", errors.ToString());
		Assert.True(pillar.GetComponent<enemyStats>().health < 0);
		// The pillar rises within half a unit of the player's x, but not exactly at it.
		Assert.InRange(pillar.transform.position.x, Find("Player").transform.position.x - 0.5f, Find("Player").transform.position.x + 0.5f);
		Assert.NotEqual(Find("Player").transform.position.x, pillar.transform.position.x);
		Assert.Equal(0, pillar.GetComponent<Rigidbody2D>().velocity.y);
		Frames(20);
		Assert.Equal(2, pillar.GetComponent<Rigidbody2D>().velocity.y);
		// a slow frame: two physics steps before it pass riseTimer 0, and later -135
		Frames(49);
		// The extra FixedUpdate adds a second physics step in the same frame, standing for a slow
		// frame; the rise must still stop.
		pillar.SendMessage("FixedUpdate");
		Frames(1);
		Assert.Equal(0, pillar.GetComponent<Rigidbody2D>().velocity.y);
		Frames(133);
		// A destroyed object tests false, so the pillar must last 133 more frames and be gone
		// after the next extra step.
		Assert.True(pillar);
		pillar.SendMessage("FixedUpdate");
		Frames(1);
		Assert.False(pillar);
	}

	[Fact]
	public void CameraFollowsAndMusicChanges() {
		Start("Plains_Town");
		Find("Player").transform.position = new Vector3(5, 0);
		Frames(1);
		// The camera moves 1 unit a frame toward the player, 0 → 1 and 4 frames later 5, keeping y
		// 1 and z −10.
		Assert.Equal(new Vector3(1, 1, -10), Find("Main Camera").transform.position);
		Frames(4);
		Assert.Equal(new Vector3(5, 1, -10), Find("Main Camera").transform.position);
		var music = Get<cameraScript>("Main Camera");
		var source = Get<AudioSource>("Main Camera");
		foreach (var (play, clip, volume) in new (System.Action, string, float)[] {
			(music.playWoods, "woods", 0.85f), (music.playBeach, "beach", 0.85f), (music.playMountain, "mountain", 0.85f),
			(music.playBossArea, "bossArea", 0.85f), (music.playBoss, "boss", 1), (music.playPlains, "fields", 0.8f) }) {
			// Each call must set the clip and volume and start playing; the plains use the
			// "fields" clip at 0.8.
			play();
			Assert.Equal((clip, volume, true), (source.clip.name, source.volume, source.isPlaying));
		}
	}

	[Fact]
	public void MenuMusicSurvivesAndStaysSingle() {
		Scenes.Start("Menu");
		var music = Find("Menu Music");
		UnityEngine.SceneManagement.SceneManager.LoadScene("Plains_Town");
		// EndFrame carries out the scene load; the music object must survive it, and Single throws
		// if the menu makes a second one.
		Engine.EndFrame();
		Assert.Same(music, Find("Menu Music"));
		UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
		Engine.EndFrame();
		Assert.Same(music, Engine.objects.Single(g => g.name == "Menu Music"));
	}

	// the rules that these jobs rest on

	[Fact]
	public void PortalLoadsOnlyAtAPortalAndOnlyOnce() {
		Start("Plains_Map1");
		// Away from a portal, UpArrow loads nothing.
		Press(KeyCode.UpArrow);
		Assert.Equal("Plains_Map1", Scene);
		Stats.lastTown = "Beach_Town";
		Touch("Player", "Portal 11");
		Press(KeyCode.UpArrow);
		Assert.Equal("Plains_Town", Scene);
		// Arriving in a town overwrites lastTown.
		Assert.Equal("Plains_Town", Stats.lastTown);
	}

	[Fact]
	public void BrokenSealStaysGoneAndThreeSealsKeepTheBossPortalShut() {
		Scenes.Start("Mountain_Map4");
		Stats.plainsSeal = Stats.beachSeal = true;
		Frames(30);
		Get<enemyStats>("Mountain Seal").health = 1;
		Press(KeyCode.J);
		Touch("Hitbox", "Mountain Seal");
		Frames(1);
		// The mountain seal and two others make three, so the portal stays shut; reloading the map
		// must not bring the seal back.
		Assert.False(Find("Portal 31").activeSelf);
		UnityEngine.SceneManagement.SceneManager.LoadScene("Mountain_Map4");
		Engine.EndFrame();
		Frames(1);
		Assert.Null(Find("Mountain Seal"));
	}

	[Fact]
	public void BossSwapsStateDefencesAndPillars() {
		Start("Boss_Room");
		var boss = Get<bossBehavior>("Boss");
		Assert.True(boss.fireState);
		Assert.Equal((4, 2), (Get<enemyStats>("Boss").strDef, Get<enemyStats>("Boss").magDef));
		// After 271 frames the boss leaves fire state and its defences swap from (4, 2) to (2, 4);
		// an earth pillar follows within 60 frames.
		Frames(271);
		Assert.False(boss.fireState);
		Assert.True(Triggered("Boss", "changeState"));
		Assert.Equal((2, 4), (Get<enemyStats>("Boss").strDef, Get<enemyStats>("Boss").magDef));
		Frames(60);
		Assert.NotNull(Find("Earth Pillar(Clone)"));
		Assert.Contains("earth", Engine.sounds);
		Press(KeyCode.P);
		// While paused for 400 frames the boss neither changes state nor raises another earth
		// pillar.
		Frames(400);
		Assert.False(boss.fireState);
		Assert.Single(Engine.sounds, "earth");
	}
}
