// Drives the game as the example's console does: scenes from its layouts, frames with keys held, contacts and clicks.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play {
	protected static readonly KeyCode[] cheatCode = {
		KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.LeftArrow,
		KeyCode.RightArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.B, KeyCode.A };

	// the scene (Random is seeded anew by the engine's reset), past the first 30 frames in which the player has no control
	protected static void Start(string scene) {
		Scenes.Start(scene);
		Frames(30);
	}

	protected static void Frames(int count, params KeyCode[] keys) {
		for (int i = 0; i < count; i++) Engine.Frame(keys);
	}

	// one frame with the keys held, then one with them let go
	protected static void Press(params KeyCode[] keys) {
		Engine.Frame(keys);
		Engine.Frame();
	}

	protected static void Touch(string a, string b, bool begin = true) => Engine.Touch(Find(a), Find(b), begin);

	protected static void Click(string name, string method) {
		// SendMessage calls the button handler directly; ending the frame then applies what it
		// queued, such as the scene load the MainMenu test checks.
		Find(name).SendMessage(method);
		Engine.EndFrame();
	}

	/// <summary>
	/// The first object with that name, or null; Get on a missing name then throws.
	/// </summary>
	protected static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name);
	protected static T Get<T>(string name) => Find(name).GetComponent<T>();
	protected static playerStats Stats => Get<playerStats>("Player");
	protected static Vector2 Velocity(string name) => Get<Rigidbody2D>(name).velocity;
	protected static bool Triggered(string name, string trigger) => Get<Animator>(name).parameters.ContainsKey(trigger);
	protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
}
