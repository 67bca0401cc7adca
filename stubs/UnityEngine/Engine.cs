// Stands in for Unity's engine: the frame loop, time, input and scene loading, with what the host needs to drive them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<string> sounds = new List<string>();
		public static Action<string> layout;
		public static bool quit;
		internal static readonly List<Object> doomed = new List<Object>();
		internal static string pendingScene;
		static readonly List<string> sceneNames = new List<string>();

		public static void Reset() {
			objects.Clear();
			sounds.Clear();
			doomed.Clear();
			sceneNames.Clear();
			layout = null;
			quit = false;
			pendingScene = null;
			SceneManagement.SceneManager.active = "";
			Time.timeScale = 1;
			Input.held.Clear();
			Input.before.Clear();
			Random.InitState(0);
		}

		public static void Frame(params KeyCode[] keys) {
			Input.before = Input.held;
			Input.held = new HashSet<KeyCode>(keys);
			Wake();
			var live = Behaviours();
			foreach (var b in live.Where(b => !b.started && Runs(b))) {
				b.started = true;
				Send(b, "Start");
			}
			if (Time.timeScale > 0)
				foreach (var b in live.Where(Runs)) Send(b, "FixedUpdate");
			foreach (var b in live.Where(Runs)) Send(b, "Update");
			EndFrame();
		}

		// the physics engine's report that two objects begin (or end) touching
		public static void Touch(GameObject a, GameObject b, bool begin = true) {
			Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
			if (a.activeInHierarchy && b.activeInHierarchy && ca && cb) {
				bool trigger = ca.isTrigger || cb.isTrigger;
				foreach (var (self, other) in new[] { (a, cb), (b, ca) })
					foreach (var s in self.components.OfType<MonoBehaviour>().Where(Runs).ToList())
						if (trigger) Send(s, begin ? "OnTriggerEnter2D" : "OnTriggerExit2D", other);
						else if (begin) Send(s, "OnCollisionEnter2D", new Collision2D(other));
			}
			EndFrame();
		}

		// the frame's destroys, then its scene load
		public static void EndFrame() {
			DestroyDoomed();
			if (pendingScene == null) return;
			var name = pendingScene;
			pendingScene = null;
			Kill(g => !Root(g).kept);
			SceneManagement.SceneManager.active = name;
			layout?.Invoke(name);
			Wake();
			if (!sceneNames.Contains(name)) sceneNames.Add(name);
			// The index is the order scenes were first loaded in, where Unity passes the build
			// index.
			foreach (var b in Behaviours().Where(Runs)) Send(b, "OnLevelWasLoaded", sceneNames.IndexOf(name));
			DestroyDoomed();
		}

		static void DestroyDoomed() {
			foreach (var o in doomed.ToList()) {
				if (o is Component c) c.gameObject.components.Remove(c);
				else Kill(g => g == o || Below(g, (GameObject)o));
				o.destroyed = true;
			}
			doomed.Clear();
		}

		internal static bool Send(MonoBehaviour b, string message, object value = null) {
			var m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			try {
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine(b.GetType().Name + "." + message + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
			return true;
		}

		static void Wake() {
			foreach (var b in Behaviours().Where(b => !b.awoken && b.gameObject.activeInHierarchy)) {
				b.awoken = true;
				Send(b, "Awake");
			}
		}

		static List<MonoBehaviour> Behaviours() => objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		static bool Runs(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;
		internal static GameObject Root(GameObject g) => g.transform.parent ? Root(g.transform.parent.gameObject) : g;
		static bool Below(GameObject g, GameObject top) => g.transform.parent && (g.transform.parent.gameObject == top || Below(g.transform.parent.gameObject, top));

		static void Kill(Func<GameObject, bool> which) {
			foreach (var g in objects.Where(which).ToList()) {
				objects.Remove(g);
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
			}
		}
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// A fixed 1/60 second per frame, scaled; Unity measures real frame time.
		/// </summary>
		public static float deltaTime => timeScale / 60f;
	}

	/// <summary>
	/// Only these keys exist, and their numbers are not Unity's KeyCode values.
	/// </summary>
	public enum KeyCode { A, B, D, J, K, L, P, W, Space, Escape, UpArrow, DownArrow, LeftArrow, RightArrow, Alpha1, Alpha2, Alpha3 }

	public static class Input {
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
	}

	public static class Application {
		public static void Quit() => Engine.quit = true;
	}

	public static class Random {
		static System.Random source = new System.Random(0);
		public static void InitState(int seed) => source = new System.Random(seed);
		public static float value => (float)source.NextDouble();
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		internal static string active = "";
		public static void LoadScene(string name) => Engine.pendingScene = name;
		public static Scene GetActiveScene() => new Scene { name = active };
	}
}
