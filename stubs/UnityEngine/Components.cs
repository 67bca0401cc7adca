// Stands in for Unity's engine: physics bodies and colliders (no simulation: contacts come from the host), sound
// (nothing is heard: what plays is recorded), animation parameters, sprites, the camera and the UI widgets.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float mass = 1;
		/// <summary>
		/// Velocity changes at once by force × 0.02 / mass and nothing then moves the body; Unity's
		/// AddForce acts at the next physics step, which also moves it.
		/// </summary>
		public void AddForce(Vector2 force) => velocity = velocity + force * (0.02f / mass);
	}

	public class Collider2D : Component {
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
	}

	public class Collision2D {
		public Collider2D collider { get; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
		public Collision2D(Collider2D other) => collider = other;
	}

	public struct LayerMask {
		public int value;
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public static class Physics2D {
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
			Engine.objects.Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0).Select(g => g.GetComponent<Collider2D>()).FirstOrDefault(c => {
				if (!c) return false;
				// Colliders other than boxes count as points here, and box size ignores scale,
				// unlike Unity.
				var size = c is BoxCollider2D box ? box.size : new Vector2(0, 0);
				float dx = System.Math.Max(Mathf.Abs(point.x - c.transform.position.x) - size.x / 2, 0);
				float dy = System.Math.Max(Mathf.Abs(point.y - c.transform.position.y) - size.y / 2, 0);
				return dx * dx + dy * dy <= radius * radius;
			});
	}

	public class AudioClip : Object {
		public AudioClip(string name) => this.name = name;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) {
			if (clip) Engine.sounds.Add(clip.name);
		}
	}

	public class Animator : Behaviour {
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void SetTrigger(string name) => parameters[name] = true;
		public void SetBool(string name, bool value) => parameters[name] = value;
		public void SetFloat(string name, float value) => parameters[name] = value;
	}

	public class SpriteRenderer : Behaviour { }

	public class Camera : Behaviour {
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c);
	}
}

namespace UnityEngine.UI {
	public class Slider : Behaviour {
		public float value;
	}

	public class Text : Behaviour {
		public string text = "";
	}
}
