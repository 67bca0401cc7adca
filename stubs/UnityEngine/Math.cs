// Stands in for Unity's engine: the vector and math types that the game's scripts use.
namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
		public override string ToString() => "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ")";
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 right => new Vector3(1, 0);
		public static Vector3 left => new Vector3(-1, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object o) => o is Vector3 v && this == v;
		public override int GetHashCode() => (x, y, z).GetHashCode();
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public float sqrMagnitude => x * x + y * y + z * z;

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			var d = target - current;
			float length = Mathf.Sqrt(d.sqrMagnitude);
			return length <= maxDistanceDelta || length == 0 ? target : current + d * (maxDistanceDelta / length);
		}
		public override string ToString() => "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")";
	}

	public struct Quaternion {
		/// <summary>
		/// This Quaternion has no components, so identity is just its empty default value, unlike
		/// Unity's, whose identity is (0, 0, 0, 1) and whose default is all zeros.
		/// </summary>
		public static Quaternion identity => new Quaternion();
	}

	public static class Mathf {
		public static float Abs(float f) => System.Math.Abs(f);
		public static float Sqrt(float f) => (float)System.Math.Sqrt(f);
	}
}
