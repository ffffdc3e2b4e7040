// Stand-in for the engine's math types (Unity 4 era UnityEngine), only the members that the
// scripts in src/ and the player call. Not the engine: a plain replacement so the scripts run.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = MathF.PI;
		public static float Abs (float f) => MathF.Abs (f);
		public static float Max (float a, float b) => MathF.Max (a, b);
		public static float Round (float f) => MathF.Round (f);
		public static float Clamp (float v, float min, float max) => v < min ? min : v > max ? max : v;

		public static float DeltaAngle (float current, float target)
		{
			float d = (target - current) % 360;
			if (d < 0) d += 360;
			return d > 180 ? d - 360 : d;
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public float magnitude => MathF.Sqrt (x * x + y * y);
		public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2 (a.x + b.x, a.y + b.y);
		public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2 (a.x - b.x, a.y - b.y);
		public static bool operator == (Vector2 a, Vector2 b) => (a - b).magnitude < 1e-5f;
		public static bool operator != (Vector2 a, Vector2 b) => !(a == b);
		public override bool Equals (object o) => o is Vector2 v && v == this;
		public override int GetHashCode () => x.GetHashCode () ^ y.GetHashCode ();
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		public static float Distance (Vector2 a, Vector2 b) => (a - b).magnitude;

		public static float Angle (Vector2 from, Vector2 to)
		{
			float d = (from.x * to.x + from.y * to.y) / (from.magnitude * to.magnitude);
			return MathF.Acos (Mathf.Clamp (d, -1, 1)) * 180 / MathF.PI;
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 one => new Vector3 (1, 1, 1);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => MathF.Sqrt (sqrMagnitude);
		/// <summary>
		/// A zero vector gives NaN parts here; Unity returns the zero vector when the length is
		/// near zero.
		/// </summary>
		public Vector3 normalized => this / magnitude;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float f) => new Vector3 (a.x * f, a.y * f, a.z * f);
		public static Vector3 operator * (float f, Vector3 a) => a * f;
		public static Vector3 operator / (Vector3 a, float f) => new Vector3 (a.x / f, a.y / f, a.z / f);
		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp (t, 0, 1);
		public override string ToString () => FormattableString.Invariant ($"({x:0.##}, {y:0.##}, {z:0.##})");

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDelta || m == 0 ? target : current + d / m * maxDelta;
		}

		// Turns the direction of current toward target by at most maxRadians; the length moves
		// toward the target's by at most maxMagnitude.
		public static Vector3 RotateTowards (Vector3 current, Vector3 target, float maxRadians, float maxMagnitude)
		{
			float m1 = current.magnitude, m2 = target.magnitude;
			float len = m1 + Mathf.Clamp (m2 - m1, -maxMagnitude, maxMagnitude);
			Vector3 a = current / m1, b = target / m2;
			float angle = MathF.Acos (Mathf.Clamp (Dot (a, b), -1, 1));
			if (angle <= maxRadians)
				return b * len;
			float t = maxRadians / angle;
			return (a * MathF.Sin ((1 - t) * angle) + b * MathF.Sin (t * angle)) / MathF.Sin (angle) * len;
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			return 2 * Vector3.Dot (u, v) * u + (q.w * q.w - Vector3.Dot (u, u)) * v + 2 * q.w * Vector3.Cross (u, v);
		}

		public static Quaternion Inverse (Quaternion q) => new Quaternion (-q.x, -q.y, -q.z, q.w);

		static Quaternion Axis (float deg, float ax, float ay, float az)
		{
			float h = deg * MathF.PI / 360, s = MathF.Sin (h);
			return new Quaternion (ax * s, ay * s, az * s, MathF.Cos (h));
		}

		// The engine's order: z first, then x, then y.
		public static Quaternion Euler (float x, float y, float z) => Axis (y, 0, 1, 0) * Axis (x, 1, 0, 0) * Axis (z, 0, 0, 1);
		public static Quaternion Euler (Vector3 e) => Euler (e.x, e.y, e.z);

		static float Deg (float rad)
		{
			float d = rad * 180 / MathF.PI % 360;
			if (d < 0) d += 360;
			return d >= 360 ? d - 360 : d;
		}

		public Vector3 eulerAngles => new Vector3 (
			Deg (MathF.Asin (Mathf.Clamp (2 * (w * x - y * z), -1, 1))),
			Deg (MathF.Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
			Deg (MathF.Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));

		/// <summary>
		/// A zero forward gives NaN here; Unity logs a message and returns the identity.
		/// </summary>
		public static Quaternion LookRotation (Vector3 forward)
		{
			Vector3 f = forward.normalized, r = Vector3.Cross (Vector3.up, f).normalized, u = Vector3.Cross (f, r);
			float t = r.x + u.y + f.z, s;
			if (t > 0) {
				s = MathF.Sqrt (t + 1) * 2;
				return new Quaternion ((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			if (r.x > u.y && r.x > f.z) {
				s = MathF.Sqrt (1 + r.x - u.y - f.z) * 2;
				return new Quaternion (s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z) {
				s = MathF.Sqrt (1 + u.y - r.x - f.z) * 2;
				return new Quaternion ((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			s = MathF.Sqrt (1 + f.z - r.x - u.y) * 2;
			return new Quaternion ((f.x + r.z) / s, (f.y + u.z) / s, s / 4, (r.y - u.x) / s);
		}
	}

	// Row-major 4x4 matrix: affine transforms only.
	public struct Matrix4x4
	{
		float[] m;

		public static Matrix4x4 operator * (Matrix4x4 a, Matrix4x4 b)
		{
			var r = new float[16];
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
					for (int k = 0; k < 4; k++)
						r[i * 4 + j] += a.m[i * 4 + k] * b.m[k * 4 + j];
			return new Matrix4x4 { m = r };
		}

		public Vector3 MultiplyPoint (Vector3 v) => new Vector3 (
			m[0] * v.x + m[1] * v.y + m[2] * v.z + m[3],
			m[4] * v.x + m[5] * v.y + m[6] * v.z + m[7],
			m[8] * v.x + m[9] * v.y + m[10] * v.z + m[11]);

		// Translation * rotation * scale, or with inverse set, its inverse.
		internal static Matrix4x4 TRS (Vector3 p, Quaternion q, Vector3 s, bool inverse)
		{
			Vector3[] axes = { q * new Vector3 (1, 0, 0), q * new Vector3 (0, 1, 0), q * new Vector3 (0, 0, 1) };
			float[] sc = { s.x, s.y, s.z }, pv = { p.x, p.y, p.z };
			var r = new float[16];
			r[15] = 1;
			for (int i = 0; i < 3; i++)
				for (int j = 0; j < 3; j++) {
					if (inverse)
						r[i * 4 + j] = (j == 0 ? axes[i].x : j == 1 ? axes[i].y : axes[i].z) / sc[i];
					else
						r[i * 4 + j] = (i == 0 ? axes[j].x : i == 1 ? axes[j].y : axes[j].z) * sc[j];
				}
			for (int i = 0; i < 3; i++)
				r[i * 4 + 3] = inverse ? -(r[i * 4] * pv[0] + r[i * 4 + 1] * pv[1] + r[i * 4 + 2] * pv[2]) : pv[i];
			return new Matrix4x4 { m = r };
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color (1, 0, 0, 1);
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random ();
		/// <summary>
		/// This stub never returns max; Unity's float version can return max.
		/// </summary>
		public static float Range (float min, float max) => min + (float)rng.NextDouble () * (max - min);
		public static int Range (int min, int max) => rng.Next (min, max);
	}
}
