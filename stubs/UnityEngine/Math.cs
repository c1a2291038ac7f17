// Stand-in for Unity's engine (UnityEngine): vectors, rotations, colours, rects, layer masks,
// Mathf and Random, with Unity's conventions (left-handed axes, Euler order z, x, y).
using System;

namespace UnityEngine {

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 up { get { return new Vector3(0, 1, 0); } }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
	public static Vector3 back { get { return new Vector3(0, 0, -1); } }
	public static Vector3 right { get { return new Vector3(1, 0, 0); } }
	public static Vector3 left { get { return new Vector3(-1, 0, 0); } }

	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
	public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator *(float d, Vector3 a) { return a * d; }
	public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	// As in Unity, vectors closer than 1e-5 count as equal.
	public static bool operator ==(Vector3 a, Vector3 b) { Vector3 d = a - b; return Dot(d, d) < 9.99999944E-11f; }
	public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
	public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
	public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }

	public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
	public static Vector3 Cross(Vector3 a, Vector3 b) {
		return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}
	public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
	public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
		Vector3 d = target - current;
		float m = d.magnitude;
		if (m <= maxDistanceDelta || m == 0) return target;
		return current + d / m * maxDistanceDelta;
	}
	public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
}

public struct Vector4 {
	public float x, y, z, w;
	public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static implicit operator Vector4(Vector3 v) { return new Vector4(v.x, v.y, v.z, 0); }
	public static implicit operator Vector3(Vector4 v) { return new Vector3(v.x, v.y, v.z); }
}

public struct Quaternion {
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

	public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

	public static Quaternion operator *(Quaternion a, Quaternion b) {
		return new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}

	public static Vector3 operator *(Quaternion q, Vector3 v) {
		Vector3 u = new Vector3(q.x, q.y, q.z);
		Vector3 t = Vector3.Cross(u, v) * 2;
		return v + t * q.w + Vector3.Cross(u, t);
	}

	/// <summary>
	/// AngleAxis, Inverse and Angle are internal here, so scripts cannot call them, unlike Unity,
	/// where they are public.
	/// </summary>
	internal static Quaternion AngleAxis(float angle, Vector3 axis) {
		float h = angle * Mathf.Deg2Rad / 2;
		Vector3 a = axis.normalized * (float)Math.Sin(h);
		return new Quaternion(a.x, a.y, a.z, (float)Math.Cos(h));
	}

	internal static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

	public static Quaternion Euler(float x, float y, float z) {
		return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
	}

	public Vector3 eulerAngles {
		get {
			float r12 = 2 * (y * z - w * x);
			float ex, ey, ez;
			if (Math.Abs(r12) > 0.99999f) {
				ex = r12 > 0 ? -90 : 90;
				ey = (float)Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z)) * Mathf.Rad2Deg;
				ez = 0;
			} else {
				ex = (float)Math.Asin(-r12) * Mathf.Rad2Deg;
				ey = (float)Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y)) * Mathf.Rad2Deg;
				ez = (float)Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z)) * Mathf.Rad2Deg;
			}
			return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
		}
	}

	static float Wrap(float a) { a %= 360; if (a < 0) a += 360; return a >= 359.9995f ? 0 : a; }

	internal static float Angle(Quaternion a, Quaternion b) {
		float d = Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w);
		return d >= 0.999999f ? 0 : (float)Math.Acos(d) * 2 * Mathf.Rad2Deg;
	}

	public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta) {
		float angle = Angle(from, to);
		if (angle <= maxDegreesDelta) return to;
		float t = maxDegreesDelta / angle;
		float d = from.x * to.x + from.y * to.y + from.z * to.z + from.w * to.w;
		if (d < 0) { to = new Quaternion(-to.x, -to.y, -to.z, -to.w); d = -d; }
		double theta = Math.Acos(Math.Min(d, 1));
		float s0 = (float)(Math.Sin((1 - t) * theta) / Math.Sin(theta)), s1 = (float)(Math.Sin(t * theta) / Math.Sin(theta));
		return new Quaternion(from.x * s0 + to.x * s1, from.y * s0 + to.y * s1, from.z * s0 + to.z * s1, from.w * s0 + to.w * s1);
	}

	public static Quaternion LookRotation(Vector3 forward) {
		Vector3 f = forward.normalized;
		if (f == Vector3.zero) return identity;
		Vector3 r = Vector3.Cross(Vector3.up, f).normalized;
		if (r == Vector3.zero) r = Vector3.right;
		Vector3 u = Vector3.Cross(f, r);
		// The rotation whose columns are r, u and f.
		float m00 = r.x, m11 = u.y, m22 = f.z, trace = m00 + m11 + m22;
		if (trace > 0) {
			float s = (float)Math.Sqrt(trace + 1) * 2;
			return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
		}
		if (m00 > m11 && m00 > m22) {
			float s = (float)Math.Sqrt(1 + m00 - m11 - m22) * 2;
			return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
		}
		if (m11 > m22) {
			float s = (float)Math.Sqrt(1 + m11 - m00 - m22) * 2;
			return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
		}
		float s2 = (float)Math.Sqrt(1 + m22 - m00 - m11) * 2;
		return new Quaternion((f.x + r.z) / s2, (f.y + u.z) / s2, s2 / 4, (r.y - u.x) / s2);
	}
}

public static class Mathf {
	public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);
	public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
	public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
	public static float Clamp01(float v) { return Clamp(v, 0, 1); }
	public static float Round(float f) { return (float)Math.Round(f); }
	public static float Floor(float f) { return (float)Math.Floor(f); }
	public static float Sin(float f) { return (float)Math.Sin(f); }
	public static float Abs(float f) { return Math.Abs(f); }
	public static float Sign(float f) { return f >= 0 ? 1 : -1; }
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b) : this(r, g, b, 1) { }
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static Color green { get { return new Color(0, 1, 0); } }
	public static Color white { get { return new Color(1, 1, 1); } }
	public static Color red { get { return new Color(1, 0, 0); } }
}

public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
}

public struct LayerMask {
	int mask;
	public int value { get { return mask; } set { mask = value; } }
	public static implicit operator LayerMask(int v) { LayerMask m = new LayerMask(); m.mask = v; return m; }
	public static implicit operator int(LayerMask m) { return m.mask; }
}

public static class Random {
	static System.Random rng = new System.Random();
	/// <summary>
	/// The draws come from System.Random, so a seed gives a different sequence from Unity's
	/// generator; and unlike Unity's seed, this one can only be set.
	/// </summary>
	public static int seed { set { rng = new System.Random(value); } }
	public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
	// Both ends can come up, as in Unity.
	public static float Range(float min, float max) { return min + (float)(rng.Next() / (double)(int.MaxValue - 1)) * (max - min); }
	public static Vector2 insideUnitCircle {
		get {
			double a = rng.NextDouble() * 2 * Math.PI, r = Math.Sqrt(rng.NextDouble());
			return new Vector2((float)(r * Math.Cos(a)), (float)(r * Math.Sin(a)));
		}
	}
}
}
