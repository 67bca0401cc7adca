// The host's part of the game: starts a scene (Plains_Town unless one is named) and plays typed commands, one a line,
// printing what the screen shows after each. See the README for the commands.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// One keyless frame runs Start, FixedUpdate and Update before the first printout; the load itself
// sent only Awake and OnLevelWasLoaded.
Scenes.Start(args.Length > 0 ? args[0] : "Plains_Town");
Engine.Frame();
Print();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null) {
	var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	var rest = string.Join(" ", words.Skip(1));
	// Cleared before each command, so the printout's sounds line lists only what this command
	// played.
	Engine.sounds.Clear();
	switch (words.FirstOrDefault()) {
	case "wait":
		// A missing or unreadable count gives 0 frames, yet the state still prints.
		int.TryParse(rest, out var frames);
		for (int i = 0; i < frames; i++) Engine.Frame();
		break;
	case "touch":
	case "part":
		// "touch Player, Slime" gives the objects Player and Slime; names may hold spaces but not
		// commas.
		var pair = rest.Split(',').Select(n => Find(n.Trim())).ToList();
		if (pair.Count != 2 || !pair[0] || !pair[1]) continue;
		Engine.Touch(pair[0], pair[1], words[0] == "touch");
		break;
	case "click":
		// "click Inn Door Rest" sends the message Rest to the object Inn Door: the last word is
		// the message.
		var button = Find(string.Join(" ", words.Skip(1).SkipLast(1)));
		if (!button) continue;
		button.SendMessage(words.Last());
		// No frame runs; EndFrame applies only the destroys and scene load the call asked for.
		Engine.EndFrame();
		break;
	case "load":
		SceneManager.LoadScene(rest);
		Engine.EndFrame();
		break;
	case "show":
		var g = Find(rest);
		if (g) {
			var body = g.GetComponent<Rigidbody2D>();
			var sprite = g.GetComponent<SpriteRenderer>();
			Console.WriteLine(g.name + ": at " + g.transform.position + (body ? ", velocity " + body.velocity : "") + ", facing " + (g.transform.localScale.x < 0 ? "left" : "right") +
				(g.activeInHierarchy ? ", active" : ", inactive") + (sprite ? sprite.enabled ? ", sprite shown" : ", sprite hidden" : ""));
		}
		continue;
	default:
		var keys = new List<KeyCode>();
		foreach (var word in words) {
			if (Enum.TryParse(word, out KeyCode key)) keys.Add(key);
			else Console.WriteLine("no key named " + word);
		}
		// One unknown word drops the whole line; an empty line holds no keys and still runs one
		// frame.
		if (keys.Count != words.Length) continue;
		// Input compares with the previous frame, so a key repeated on the next line is held, not
		// newly pressed.
		Engine.Frame(keys.ToArray());
		break;
	}
	Print();
}

// any object of the scene by name, active or not
static GameObject Find(string name) {
	// Unlike GameObject.Find, this also sees inactive objects; on duplicate names the first wins.
	var g = Engine.objects.FirstOrDefault(o => o.name == name);
	if (!g) Console.WriteLine("no object named " + name);
	return g;
}

// Only g and its direct children are read, inactive ones included; objects without a Text are
// skipped.
static string Texts(GameObject g) =>
	string.Join(" | ", Engine.objects.Where(o => o == g || o.transform.parent == g.transform).Select(o => o.GetComponent<Text>()).Where(t => t).Select(t => t.text));

static void Print() {
	Console.WriteLine("== " + SceneManager.GetActiveScene().name);
	// GameObject.Find sees only active objects, so the panels below print only while shown.
	var hud = GameObject.Find("HUD");
	if (hud) {
		var script = hud.GetComponent<HUDScript>();
		Console.WriteLine(Texts(script.levelTextObj) + " | " + Texts(script.goldTextObj) + " | " + Texts(script.potionsTextObj) +
			" | HP " + script.hpBar.value + " | EXP " + script.expBar.value.ToString("0.00"));
	}
	foreach (var name in new[] { "Pause Panel", "Controls Panel", "LevelUp Screen", "Shop Text", "Secret Text", "Inn Text" }) {
		var open = GameObject.Find(name);
		if (open) Console.WriteLine(name + ": " + Texts(open));
	}
	var music = Camera.main ? Camera.main.GetComponent<AudioSource>() : null;
	if (music && music.isPlaying) Console.WriteLine("music: " + music.clip.name);
	if (Engine.sounds.Count > 0) Console.WriteLine("sounds: " + string.Join(", ", Engine.sounds));
}
