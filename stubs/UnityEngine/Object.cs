// Stands in for Unity's engine: its objects, components and transforms, written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => a ? b && ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other && this == other;
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object o) {
			if (o) Engine.doomed.Add(o);
		}

		public static void DontDestroyOnLoad(Object o) {
			Engine.Root(o as GameObject ?? ((Component)o).gameObject).kept = true;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			var source = original as GameObject ?? (original as Component).gameObject;
			var clone = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
			clone.transform.localScale = source.transform.localScale;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			// Components are copied shallowly and children not at all, so references to the
			// original's own objects stay on the original; Unity clones the children and points
			// such references at the copies.
			foreach (var c in source.components.Skip(1)) clone.components.Add(c.CopyTo(clone));
			return original is GameObject ? clone as T : clone.components[source.components.IndexOf(original as Component)] as T;
		}

		public static Object[] FindObjectsOfType(Type type) =>
			Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform => (Transform)components[0];
		public GameObject(string name) {
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only the flag changes: no OnEnable or OnDisable, and Awake waits for the next frame or
		/// load; Unity calls these at once.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public void SendMessage(string method, object value = null) {
			bool heard = false;
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) heard |= Engine.Send(b, method, value);
			if (!heard) Console.Error.WriteLine("SendMessage " + method + " has no receiver!");
		}

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal Component CopyTo(GameObject clone) {
			var c = (Component)MemberwiseClone();
			c.gameObject = clone;
			c.awoken = c.started = false;
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour { }

	public class Transform : Component {
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position {
			// Rotation is ignored in these conversions, unlike Unity.
			get => parent ? parent.position + Scale(localPosition, parent.localScale) : localPosition;
			set => localPosition = parent ? Scale(value - parent.position, new Vector3(1 / parent.localScale.x, 1 / parent.localScale.y, 1)) : value;
		}

		public Transform parent {
			get => parentTransform;
			set {
				var p = position;
				parentTransform = value;
				position = p;
			}
		}

		public void Translate(Vector3 translation) => position = position + translation;

		static Vector3 Scale(Vector3 v, Vector3 s) => new Vector3(v.x * s.x, v.y * s.y, v.z * s.z);
	}
}
