// The player's jobs, one test a job, then the rules that they rest on.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test begins through Play's scene start, which resets the engine and reseeds Random, and
/// tests run one after another because the assembly turns off test parallelization.
/// </summary>
public class PlayerTests : Play {
	[Fact]
	public void WalkAndFace() {
		// Scenes.Start is called directly so that D is held through the 30 frames without control,
		// and the velocity may only become 5 on the 31st frame.
		Scenes.Start("Plains_Town");
		Frames(30, KeyCode.D);
		Assert.Equal(0, Velocity("Player").x);
		Frames(1, KeyCode.D);
		Assert.Equal(5, Velocity("Player").x);
		Assert.Equal(1, Find("Player").transform.localScale.x);
		Frames(1, KeyCode.LeftArrow);
		Assert.Equal(-5, Velocity("Player").x);
		Assert.Equal(-1, Find("Player").transform.localScale.x);
	}

	[Fact]
	public void JumpOnlyFromTheGround() {
		Start("Plains_Town");
		Press(KeyCode.Space);
		Assert.Equal(10, Velocity("Player").y);
		Assert.Contains("jump", Engine.sounds);
		// Zeroing the velocity and lifting the player to y = 5 leaves it off the ground, so the
		// second Space must leave the vertical speed at 0.
		Get<Rigidbody2D>("Player").velocity = new Vector2(0, 0);
		Find("Player").transform.position = new Vector3(0, 5);
		Press(KeyCode.Space);
		Assert.Equal(0, Velocity("Player").y);
	}

	[Fact]
	public void SwordHitsAnEnemy() {
		Start("Plains_Map1");
		// With dex 0 the hit is not critical; SwordAndMagicDamageRules sets dex 100 and expects
		// the critical sound and a doubled 5 − 1 part.
		Stats.dex = 0;
		Press(KeyCode.J);
		Assert.True(Find("Hitbox").activeSelf);
		Assert.True(Triggered("Player", "sAttack"));
		Assert.Contains("swordAttack", Engine.sounds);
		Touch("Hitbox", "Slime");
		// The slime goes from 10 to 6 health.
		Assert.Equal(10 - (5 - 1), Get<enemyStats>("Slime").health);
		Assert.True(Velocity("Slime").x > 0);
		Assert.Contains("damagesound", Engine.sounds);
		Frames(30);
		Assert.False(Find("Hitbox").activeSelf);
	}

	[Fact]
	public void MagicProjectileFliesHitsAndFades() {
		Start("Plains_Map1");
		Stats.dex = 0;
		Press(KeyCode.K);
		Assert.True(Triggered("Player", "mAttack"));
		Assert.Contains("magicAttack", Engine.sounds);
		// Press takes two frames, so the clone is absent 16 frames after the Press and appears on
		// the 17th, at the Spawn object's position.
		Frames(16);
		Assert.Null(Find("Magic(Clone)"));
		Frames(1);
		Assert.Equal(Find("Spawn").transform.position, Find("Magic(Clone)").transform.position);
		Frames(1);
		Assert.True(Find("Magic(Clone)").transform.position.x > Find("Spawn").transform.position.x);
		Touch("Magic(Clone)", "Slime");
		Assert.Equal(10 - (5 - 1), Get<enemyStats>("Slime").health);
		Assert.Null(Find("Magic(Clone)"));
		// After 60 frames a second cast works; that clone is left untouched and must vanish on its
		// own within 65 frames.
		Frames(60);
		Press(KeyCode.K);
		Frames(17);
		Assert.NotNull(Find("Magic(Clone)"));
		Frames(65);
		Assert.Null(Find("Magic(Clone)"));
	}

	[Fact]
	public void CheatCodeGivesSealsExpAndGold() {
		Start("Plains_Town");
		// Level 100 is set so the 5000 exp is not spent on level-ups, whose thresholds start at
		// 40, 160 and 360 (see LevelThresholds).
		Stats.lvl = 100;
		foreach (var choice in new[] { KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3 }) {
			// Sounds are cleared each round, so each round must play the cheat sound by itself.
			Engine.sounds.Clear();
			// Each round presses the ten keys of the code and then one of Alpha1 to Alpha3.
			foreach (var key in cheatCode.Append(choice)) Press(key);
			Assert.Contains("cheatsound", Engine.sounds);
		}
		Assert.True(Stats.plainsSeal && Stats.woodsSeal && Stats.beachSeal && Stats.mountainSeal);
		Assert.Equal(5000, Stats.exp);
		// Gold goes from its starting 100 to 1100.
		Assert.Equal(1100, Stats.gold);
	}

	[Fact]
	public void TouchingAnEnemyHurts() {
		Start("Plains_Map1");
		Touch("Player", "Slime");
		// Integer division gives 5 * 3 / 4 = 15 / 4 = 3, so the hit is 10 − 3 = 7 and health drops
		// to 93.
		Assert.Equal(100 - (10 - 5 * 3 / 4), Stats.health);
		Assert.Contains("damage", Engine.sounds);
		Assert.True(Velocity("Player").x < 0);
		// Control is locked for knockbackTime and the sprite is hidden; it must be shown again
		// within 60 frames.
		Assert.Equal(Stats.knockbackTime, Get<playerScript>("Player").controlTimer);
		Assert.False(Get<SpriteRenderer>("Player").enabled);
		Frames(60);
		Assert.True(Get<SpriteRenderer>("Player").enabled);
	}

	[Fact]
	public void DeathRespawnsAtTheLastTownsInn() {
		Start("Plains_Map1");
		// The beach music is started first so the respawn's switch to the "fields" clip can be
		// seen.
		Get<cameraScript>("Main Camera").playBeach();
		Stats.health = 1;
		// 101 gold and 7 exp make the quarter losses round down: 101 / 4 = 25 leaves 76, and 7 / 4
		// = 1 leaves 6.
		Stats.gold = 101;
		Stats.exp = 7;
		Touch("Player", "Slime");
		Frames(1);
		Assert.True(Triggered("Player", "Dead"));
		Assert.Contains("death", Engine.sounds);
		// The town loads after the 89th frame past the death frame and by the 91st.
		Frames(88);
		Assert.Equal("Plains_Map1", Scene);
		Frames(2);
		Assert.Equal("Plains_Town", Scene);
		Assert.Equal(Find("Inn Door").transform.position, Find("Player").transform.position);
		Assert.Equal(100, Stats.health);
		Assert.Equal(101 - 101 / 4, Stats.gold);
		Assert.Equal(7 - 7 / 4, Stats.exp);
		Assert.Equal("fields", Get<AudioSource>("Main Camera").clip.name);
	}

	[Fact]
	public void LevelUpScreenSpendsPoints() {
		Start("Plains_Town");
		Stats.exp = 40;
		Frames(1);
		// 40 exp is exactly the level-2 threshold: level 2, each stat 6, and 2 points to spend.
		Assert.Equal((2, 6, 6, 6, 2), (Stats.lvl, Stats.str, Stats.mag, Stats.dex, Stats.statPoints));
		Assert.Contains("levelUp", Engine.sounds);
		Assert.True(Find("LevelUp Screen").activeSelf);
		Assert.Equal("You have 2 skill points remaining. Chpoose which stats to increase", Get<UnityEngine.UI.Text>("Points Text").text);
		Assert.Equal("Strength: 6", Get<UnityEngine.UI.Text>("Strength Text").text);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Get<pauseScript>("PauseMenu").paused);
		// With one point left the screen stays open; spending the second closes it, sets timeScale
		// back to 1 and unpauses.
		Click("LevelUp", "StrengthUp");
		Assert.True(Find("LevelUp Screen").activeSelf);
		Click("LevelUp", "DexUp");
		Assert.Equal((7, 6, 7, 0), (Stats.str, Stats.mag, Stats.dex, Stats.statPoints));
		Assert.False(Find("LevelUp Screen").activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Get<pauseScript>("PauseMenu").paused);
		Frames(1, KeyCode.D);
		Assert.Equal(5, Velocity("Player").x);
	}

	[Fact]
	public void PotionHeals() {
		Start("Plains_Town");
		Stats.health = 80;
		Press(KeyCode.L);
		Assert.Equal(100, Stats.health);
		Assert.Equal(1, Stats.potions);
		Assert.True(Triggered("Player", "Potion"));
		Assert.Contains("potion", Engine.sounds);
		// The control timer is read after both frames of Press have run.
		Assert.Equal(39, Get<playerScript>("Player").controlTimer);
	}

	[Fact]
	public void ShopSellsPotionsAndTellsItsSecret() {
		Start("Plains_Town");
		// A potion costs 40: gold goes 100 → 60 and potions 2 → 3.
		Touch("Player", "Shop Door");
		Assert.Contains("babble", Engine.sounds);
		Press(KeyCode.UpArrow);
		Assert.Equal((60, 3), (Stats.gold, Stats.potions));
		Assert.Contains("purchase", Engine.sounds);
		Assert.True(Find("Shop Text").activeSelf);
		// After 300 frames the shop text gives way to the secret text; leaving the door hides it
		// and sets secrettimer back to 300.
		Frames(300);
		Assert.False(Find("Shop Text").activeSelf);
		Assert.True(Find("Secret Text").activeSelf);
		Touch("Player", "Shop Door", false);
		Frames(1);
		Assert.False(Find("Secret Text").activeSelf);
		Assert.Equal(300, Get<shopScript>("Shop Door").secrettimer);
	}

	[Fact]
	public void InnHealsForThirtyGold() {
		Start("Plains_Town");
		Stats.health = 50;
		Touch("Player", "Inn Door");
		// The inn costs 30 gold, 100 → 70, and fills health.
		Press(KeyCode.W);
		Assert.Equal((100, 70), (Stats.health, Stats.gold));
		Assert.Contains("inn", Engine.sounds);
		Assert.True(Find("Inn Text").activeSelf);
		Touch("Player", "Inn Door", false);
		Frames(1);
		Assert.False(Find("Inn Text").activeSelf);
	}

	[Fact]
	public void HudShowsTheStats() {
		Start("Plains_Town");
		(Stats.health, Stats.lvl, Stats.exp, Stats.gold, Stats.potions) = (55, 2, 80, 123, 4);
		Frames(1);
		Assert.Equal(55, Get<UnityEngine.UI.Slider>("HP Bar").value);
		// The exp bar is exp over the next threshold: 80 / 160 = 0.5 at level 2.
		Assert.Equal(0.5f, Get<UnityEngine.UI.Slider>("Exp Bar").value);
		Assert.Equal(new[] { "Level 2", "Gold: 123", "Potions: 4" },
			new[] { "Level Text", "Gold Text", "Potions Text" }.Select(n => Get<UnityEngine.UI.Text>(n).text));
	}

	[Fact]
	public void PauseMenuStopsTheGameAndItsButtonsWork() {
		Start("Plains_Map1");
		Press(KeyCode.P);
		// The slime's timer is read after the pause, and five paused frames must not change it or
		// let D move the player.
		int hop = Get<slimeBehavior>("Slime").timer;
		Assert.True(Find("Pause Panel").activeSelf);
		Assert.Contains("pause", Engine.sounds);
		Assert.Equal(0, Time.timeScale);
		Frames(5, KeyCode.D);
		Assert.Equal(0, Velocity("Player").x);
		Assert.Equal(hop, Get<slimeBehavior>("Slime").timer);
		Click("PauseMenu", "Controls");
		Assert.True(Find("Controls Panel").activeSelf);
		Press(KeyCode.Escape);
		Assert.False(Find("Pause Panel").activeSelf || Find("Controls Panel").activeSelf);
		Assert.Equal(1, Time.timeScale);
		Press(KeyCode.P);
		Click("PauseMenu", "Resume");
		Assert.False(Find("Pause Panel").activeSelf);
		Assert.Equal(1, Time.timeScale);
		// ExitGame only sets Engine.quit, so the test goes on to MainMenu, which must also remove
		// the player, HUD, level-up screen and camera.
		Click("PauseMenu", "ExitGame");
		Assert.True(Engine.quit);
		Click("PauseMenu", "MainMenu");
		Assert.Equal("Menu", Scene);
		Assert.All(new[] { "Player", "HUD", "LevelUp", "Main Camera" }, n => Assert.Null(Find(n)));
	}

	// the rules that these jobs rest on

	[Fact]
	public void DamageIsAtLeastOneAndNoneWhileInvincible() {
		Start("Plains_Map1");
		// Attack 2 minus the 3 that the player's defence gives (5 * 3 / 4) is −1, which is raised
		// to 1, so health becomes 99.
		Get<enemyStats>("Slime").atkPower = 2;
		Touch("Player", "Slime");
		Assert.Equal(99, Stats.health);
		// A second touch within 59 frames does no damage; at the 60th frame it hurts again.
		Frames(59);
		Touch("Player", "Slime");
		Assert.Equal(99, Stats.health);
		Frames(1);
		Touch("Player", "Slime");
		Assert.Equal(98, Stats.health);
	}

	[Fact]
	public void SwordAndMagicDamageRules() {
		Start("Plains_Map1");
		Stats.dex = 100;
		Press(KeyCode.J);
		Touch("Hitbox", "Slime");
		// A critical hit doubles the 5 − 1 part: 10 − 8 = 2.
		Assert.Equal(10 - 2 * (5 - 1), Get<enemyStats>("Slime").health);
		Assert.Contains("critsound", Engine.sounds);
		Get<enemyStats>("Slime").magDef = 5;
		Frames(40);
		Press(KeyCode.K);
		Frames(17);
		Touch("Magic(Clone)", "Slime");
		// With magDef 5 the magic hit would be 0 or less, so it does the minimum of 1, leaving 1.
		Assert.Equal(1, Get<enemyStats>("Slime").health);
	}

	[Fact]
	public void ShopInnAndPotionRefusals() {
		Start("Plains_Town");
		Touch("Player", "Shop Door");
		// Gold 39 is short of the 40 price; next, a full stock of potions refuses the sale, and
		// gold and potions stay at 100 and 5.
		Stats.gold = 39;
		Press(KeyCode.UpArrow);
		Stats.gold = 100;
		Stats.potions = Stats.maxPotions;
		Press(KeyCode.UpArrow);
		Assert.Equal((100, 5), (Stats.gold, Stats.potions));
		// At full health the inn refuses; then 29 gold is one short of 30.
		Touch("Player", "Inn Door");
		Press(KeyCode.UpArrow);
		Stats.health = 50;
		Stats.gold = 29;
		Press(KeyCode.UpArrow);
		Assert.Equal((50, 29), (Stats.health, Stats.gold));
		// A potion is refused at full health and with none left; the three missing sounds show
		// that no refusal took the paid path.
		Stats.health = 100;
		Press(KeyCode.L);
		Stats.health = 50;
		Stats.potions = 0;
		Press(KeyCode.L);
		Assert.Equal((50, 0), (Stats.health, Stats.potions));
		Assert.DoesNotContain("potion", Engine.sounds);
		Assert.DoesNotContain("inn", Engine.sounds);
		Assert.DoesNotContain("purchase", Engine.sounds);
	}

	[Fact]
	public void LevelThresholds() {
		Start("Plains_Town");
		// 39 exp is one short of 40, so the level stays 1.
		Stats.exp = 39;
		Frames(1);
		Assert.Equal(1, Stats.lvl);
		// 560 = 40 + 160 + 360 covers three thresholds; after 3 frames the level is 4, the exp 0
		// and the points 3 × 2 = 6.
		Stats.exp = 40 + 160 + 360;
		Frames(3);
		Assert.Equal((4, 0, 6), (Stats.lvl, Stats.exp, Stats.statPoints));
	}

	[Fact]
	public void AWrongKeyRestartsTheCheatCode() {
		Start("Plains_Town");
		// The wrong B after the fifth key resets the code, and the remaining five keys plus Alpha3
		// don't begin it again, so gold stays 100.
		foreach (var key in cheatCode.Take(5).Append(KeyCode.B).Concat(cheatCode.Skip(5)).Append(KeyCode.Alpha3)) Press(key);
		Assert.Equal(100, Stats.gold);
	}
}
