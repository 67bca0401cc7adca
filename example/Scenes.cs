// The host's part of the game: the scenes' objects laid out in code, as Unity's scene files would hold them, with plain
// values for the fields that the scripts read and blank art. Every AudioClip field gets a clip named after the field.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects when Engine loads it: Start installs Build as Engine.layout, which
/// EndFrame calls after removing the old scene's objects and before sending Awake.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Unity layer index of the ground; the scripts' masks shift it, 1 &lt;&lt; 8 = 256.
	/// </summary>
	public const int groundLayer = 8;

	public static void Start(string scene) {
		// Reset empties the world and clears layout, so layout is set after it.
		Engine.Reset();
		Engine.layout = Build;
		// LoadScene only records the name; EndFrame performs the load, which runs Build and then
		// Awake and OnLevelWasLoaded.
		SceneManager.LoadScene(scene);
		Engine.EndFrame();
	}

	static void Build(string scene) {
		if (scene == "Menu") {
			var music = obj("Menu Music");
			add<AudioSource>(music);
			add<menuMusic>(music);
		}
		if (scene == "Menu" || scene == "BeatGame") return;
		// the game's first scene holds the objects that are kept across scenes
		if (!GameObject.Find("Player")) Kept();
		var portals = obj("portalManager");
		add<AudioSource>(portals);
		add<portalManager>(portals);
		var pause = add<pauseScript>(obj("PauseMenu"));
		// Both panels start inactive, so Print shows them only once a script turns them on.
		pause.pauseMenu = text("Pause Panel", pause.gameObject, "Paused: Resume, Controls, ExitGame, MainMenu", false);
		pause.controls = text("Controls Panel", pause.gameObject, "A/D walk, Space jump, J sword, K magic, L potion, W enter, P pause", false);
		// The ground's box is 200 wide and 1 high around y -1.5, so its top is at y -1, where the
		// GroundCheck objects sit.
		var ground = obj("Ground", 0, -1.5f, "ground");
		ground.layer = groundLayer;
		add<BoxCollider2D>(ground).size = new Vector2(200, 1);
		switch (scene) {
		case "Plains_Town":
			var inn = portal(2000, -10, "Inn Door");
			add<innScript>(inn).defaultText = text("Inn Text", inn, "Rest for 30 gold? (Up)", false);
			var shop = add<shopScript>(portal(1999, -5, "Shop Door"));
			shop.defaultText = text("Shop Text", shop.gameObject, "Potions, 40 gold each! (Up)", false);
			shop.secretText = text("Secret Text", shop.gameObject, "Still here? The portals up the mountain need all four seals broken.", false);
			portal(11, 10);
			var bird = obj("Bird", 5, 4);
			add<Rigidbody2D>(bird);
			add<AudioSource>(bird);
			var birdScript = add<birdBehavior>(bird);
			birdScript.moveSpeed = 2;
			birdScript.timer = 30;
			break;
		case "Plains_Map1":
			portal(11, -10);
			// enemy(name, x, health, attack): here a Slime with 10 health and attack 10, under its
			// spawner at x 10.
			var slime = add<slimeBehavior>(enemy("Slime", 10, 10, 10));
			slime.moveSpeed = 2;
			slime.jumpForce = 6;
			slime.jumpTime = 90;
			var clam = add<clamBehavior>(enemy("Clam", 20, 12, 10));
			clam.moveSpeed = 1;
			clam.moveTime = 120;
			clam.attackTime = 40;
			clam.jumpForce = 3;
			clam.pearlForce = 3;
			clam.groundLayer = 1 << groundLayer;
			// obj takes world coordinates, so this sits one unit below the clam at x 20, not at an
			// offset of 20.
			clam.groundCheck = obj("Clam GroundCheck", 20, -1, parent: clam.gameObject).transform;
			clam.projectile = shot("Pearl");
			var shark = add<sharkBehavior>(enemy("Shark", 30, 15, 12));
			shark.moveSpeed = 2;
			shark.shootDistance = 8;
			shark.shootTime = 120;
			shark.moveTime = 100;
			shark.laser = shot("Laser");
			shark.laserSpawn = obj("Laser Spawn", 30.5f, 0, parent: shark.gameObject);
			var unicorn = add<unicornBehavior>(enemy("Unicorn", 40, 20, 15));
			unicorn.moveSpeed = 6;
			unicorn.startChargeDistance = 6;
			unicorn.chargeTime = 60;
			unicorn.waitingTime = 120;
			seal("Plains Seal", 1, 50);
			break;
		case "Mountain_Map4":
			// seal returns the sealScript, whose bossPortal is set to the portal object with id
			// 31.
			seal("Mountain Seal", 4, 20).bossPortal = portal(31, 10);
			break;
		case "Boss_Room":
			portal(33, -10);
			var boss = add<bossBehavior>(enemy("Boss", 10, 200, 20));
			boss.GetComponent<enemyStats>().strDef = 2;
			boss.GetComponent<enemyStats>().magDef = 4;
			boss.changeTime = 300;
			boss.moveCycle = 240;
			boss.moveSpeed = 2;
			boss.attackDelay = 120;
			boss.loc1 = obj("Boss Location 1", 4, 2).transform;
			boss.loc2 = obj("Boss Location 2", 8, 4).transform;
			boss.loc3 = obj("Boss Location 3", 12, 4).transform;
			boss.loc4 = obj("Boss Location 4", 16, 2).transform;
			boss.hpBar = add<Slider>(obj("Boss HP Bar"));
			boss.firePillar = pillar("Fire Pillar", true);
			boss.earthPillar = pillar("Earth Pillar", false);
			break;
		}
	}

	/// <summary>
	/// Player, Main Camera, HUD and LevelUp are separate roots, so each needs its own
	/// DontDestroyOnLoad mark; children go with their root.
	/// </summary>
	static void Kept() {
		var player = obj("Player", 0, 0, "Player");
		add<Rigidbody2D>(player);
		add<Animator>(player);
		add<AudioSource>(player);
		add<SpriteRenderer>(player);
		add<BoxCollider2D>(player).size = new Vector2(1, 2);
		var control = add<playerScript>(player);
		control.jumpForce = 10;
		control.moveSpeed = 5;
		control.groundCheck = obj("GroundCheck", 0, -1, parent: player).transform;
		control.groundLayer = 1 << groundLayer;
		// The sword hitbox starts inactive, one unit to the player's right, as a trigger collider.
		control.hitbox = obj("Hitbox", 1, 0, "playerStrHitbox", player, false);
		add<BoxCollider2D>(control.hitbox).isTrigger = true;
		control.swordAttackDelay = 30;
		control.magicAttackDelay = 60;
		control.spawn = add<Rigidbody2D>(obj("Spawn", 1, 0, parent: player));
		// The magic prefab's holder is parented to the player, so it shares the player's root and
		// its kept mark.
		var magic = prefab("Magic", "playerMagHitbox", player);
		add<BoxCollider2D>(magic).isTrigger = true;
		add<projectileScript>(magic).speed = 8;
		control.projectile = add<Rigidbody2D>(magic);
		var stats = add<playerStats>(player);
		stats.maxHealth = stats.health = 100;
		stats.gold = 100;
		stats.lvl = 1;
		stats.str = stats.mag = stats.dex = 5;
		stats.maxPotions = 5;
		stats.potions = 2;
		stats.lastTown = "Plains_Town";
		stats.knockback = 300;
		stats.knockbackTime = 20;
		stats.invincibleDuration = 60;

		var camera = obj("Main Camera", tag: "MainCamera");
		camera.transform.position = new Vector3(0, 1, -10);
		add<Camera>(camera);
		// add gives cameraScript's AudioClip field fields a clip named "fields", and that clip
		// becomes the camera's music, so Print reads "music: fields".
		add<AudioSource>(camera).clip = add<cameraScript>(camera).fields;
		camera.GetComponent<AudioSource>().Play();

		var hud = add<HUDScript>(obj("HUD"));
		hud.hpBar = add<Slider>(obj("HP Bar", parent: hud.gameObject));
		hud.expBar = add<Slider>(obj("Exp Bar", parent: hud.gameObject));
		hud.levelTextObj = text("Level Text", hud.gameObject, "", true);
		hud.potionsTextObj = text("Potions Text", hud.gameObject, "", true);
		hud.goldTextObj = text("Gold Text", hud.gameObject, "", true);

		var levelUp = add<levelUpScript>(obj("LevelUp"));
		// The level-up screen starts inactive; its four texts are active but show only when the
		// screen is.
		levelUp.levelUpScreen = obj("LevelUp Screen", parent: levelUp.gameObject, active: false);
		levelUp.textObject = text("Points Text", levelUp.levelUpScreen, "", true);
		levelUp.strtextObject = text("Strength Text", levelUp.levelUpScreen, "", true);
		levelUp.magtextObject = text("Magic Text", levelUp.levelUpScreen, "", true);
		levelUp.dextextObject = text("Dexterity Text", levelUp.levelUpScreen, "", true);
	}

	/// <summary>
	/// x and y are world coordinates: the parent is set first and the position setter converts to
	/// local, so the clam's GroundCheck gets a local offset of (0, -1).
	/// </summary>
	static GameObject obj(string name, float x = 0, float y = 0, string tag = "Untagged", GameObject parent = null, bool active = true) {
		var g = new GameObject(name) { tag = tag };
		if (parent) g.transform.parent = parent.transform;
		g.transform.position = new Vector3(x, y);
		// SetActive only sets activeSelf; the object runs only while every parent is active too.
		g.SetActive(active);
		return g;
	}

	static T add<T>(GameObject g) where T : Component, new() {
		var c = g.AddComponent<T>();
		// Only public fields of exact type AudioClip get a clip named after the field, which is
		// the name the printout's sounds line shows when that clip is played.
		foreach (var f in typeof(T).GetFields().Where(f => f.FieldType == typeof(AudioClip))) f.SetValue(c, new AudioClip(f.Name));
		return c;
	}

	static GameObject text(string name, GameObject parent, string words, bool active) {
		var g = obj(name, parent: parent, active: active);
		add<Text>(g).text = words;
		return g;
	}

	static GameObject portal(int id, float x, string name = null) {
		// Unnamed portals are called "Portal " plus the id, as "Portal 11"; every portal stands on
		// y 0 with a trigger collider and the Portal tag.
		var g = obj(name ?? "Portal " + id, x, 0, "Portal");
		add<BoxCollider2D>(g).isTrigger = true;
		add<portalScript>(g).portalID = id;
		return g;
	}

	static GameObject enemy(string name, float x, int health, int atkPower) {
		// Each enemy hangs under a spawner at the same x with a respawnTime of 300; the spawner is
		// the root.
		var spawner = obj(name + " Spawner", x, 0);
		add<AudioSource>(spawner);
		add<enemySpawner>(spawner).respawnTime = 300;
		var g = obj(name, x, 0, "Enemy", spawner);
		add<Rigidbody2D>(g);
		add<Animator>(g);
		add<AudioSource>(g);
		add<SpriteRenderer>(g);
		add<BoxCollider2D>(g);
		var stats = add<enemyStats>(g);
		stats.maxHealth = health;
		stats.atkPower = atkPower;
		stats.strDef = stats.magDef = 1;
		stats.goldGiven = 10;
		stats.expGiven = 20;
		stats.knockback = 200;
		return g;
	}

	static sealScript seal(string name, int id, float x) {
		// A seal has stats like an enemy, 20 health and 100 gold and experience, but no body,
		// animator or sound source.
		var g = obj(name, x, 0, "Seal");
		add<SpriteRenderer>(g);
		add<BoxCollider2D>(g);
		var stats = add<enemyStats>(g);
		stats.maxHealth = 20;
		stats.goldGiven = stats.expGiven = 100;
		var script = add<sealScript>(g);
		script.sealID = id;
		return script;
	}

	// a prefab: kept where it doesn't run, under an inactive holder, until a script instantiates it
	static GameObject prefab(string name, string tag, GameObject keeper = null) =>
		obj(name, tag: tag, parent: obj(name + " Prefab", parent: keeper, active: false));

	static GameObject shot(string name) {
		// Both the Pearl and the Laser are built here, each with a pearlBehavior and attack 8.
		var g = prefab(name, "Enemy");
		add<Rigidbody2D>(g);
		add<BoxCollider2D>(g);
		add<pearlBehavior>(g);
		add<enemyStats>(g).atkPower = 8;
		return g;
	}

	static GameObject pillar(string name, bool isFire) {
		var g = prefab(name, "Enemy");
		add<Rigidbody2D>(g);
		add<AudioSource>(g);
		add<BoxCollider2D>(g);
		add<enemyStats>(g).atkPower = 15;
		add<pillarBehavior>(g).isFire = isFire;
		return g;
	}
}
