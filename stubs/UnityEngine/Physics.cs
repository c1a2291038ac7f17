// Stand-in for Unity's engine (UnityEngine): colliders, rigidbodies, rays and trigger messages.
// A ray meets each shape as it is turned; triggers and OverlapSphere use bounds, the world-space box
// around it; nothing is simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public struct Bounds {
	public Vector3 center, extents;
	/// <summary>
	/// Takes half-extents as the second argument, unlike Unity's Bounds constructor, which takes
	/// the full size.
	/// </summary>
	public Bounds(Vector3 center, Vector3 extents) { this.center = center; this.extents = extents; }
	public Vector3 min { get { return center - extents; } }
	public Vector3 max { get { return center + extents; } }

	internal bool Intersects(Bounds b) {
		return Math.Abs(center.x - b.center.x) <= extents.x + b.extents.x
			&& Math.Abs(center.y - b.center.y) <= extents.y + b.extents.y
			&& Math.Abs(center.z - b.center.z) <= extents.z + b.extents.z;
	}

	// The distance along the ray to where it enters the box; no hit from inside the box.
	internal bool Enter(Ray ray, out float distance) {
		float near = float.NegativeInfinity, far = float.PositiveInfinity;
		distance = 0;
		for (int i = 0; i < 3; i++) {
			float o = Axis(ray.origin, i), d = Axis(ray.direction, i), lo = Axis(min, i), hi = Axis(max, i);
			if (Math.Abs(d) < 1e-8f) {
				if (o < lo || o > hi) return false;
				continue;
			}
			float t1 = (lo - o) / d, t2 = (hi - o) / d;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
		}
		distance = near;
		return near <= far && near >= 0;
	}

	static float Axis(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
}

public struct Ray {
	public Vector3 origin, direction;
	public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
}

public struct RaycastHit {
	public Collider collider { get; internal set; }
	public Vector3 point { get; set; }
	public float distance { get; internal set; }
}

public abstract class Collider : Component {
	public bool isTrigger;
	public Vector3 center;
	protected abstract Vector3 HalfSize { get; }

	// The distance along the ray to where it enters the shape; no hit from inside it.
	internal abstract bool Meet(Ray ray, out float distance);

	// A sphere, or a capsule when the ends differ: every point within radius of the segment.
	protected static bool Round(Ray ray, Vector3 a, Vector3 b, float radius, out float distance) {
		Vector3 axis = b - a, u = axis.normalized, o = ray.origin - a, d = ray.direction;
		float length = axis.magnitude, along = Vector3.Dot(o, u);
		distance = float.PositiveInfinity;
		if (Vector3.Distance(o, u * Mathf.Clamp(along, 0, length)) <= radius) return false;
		Enter(ray, a, radius, ref distance);
		Enter(ray, b, radius, ref distance);
		Vector3 oSide = o - u * along, dSide = d - u * Vector3.Dot(d, u);
		float qa = Vector3.Dot(dSide, dSide), qb = Vector3.Dot(oSide, dSide), h = qb * qb - qa * (Vector3.Dot(oSide, oSide) - radius * radius);
		if (qa > 1e-8f && h >= 0) {
			float t = (-qb - (float)Math.Sqrt(h)) / qa, s = Vector3.Dot(o + d * t, u);
			if (t >= 0 && s >= 0 && s <= length) distance = Math.Min(distance, t);
		}
		return !float.IsPositiveInfinity(distance);
	}

	static void Enter(Ray ray, Vector3 centre, float radius, ref float distance) {
		Vector3 o = ray.origin - centre;
		float b = Vector3.Dot(o, ray.direction), h = b * b - (Vector3.Dot(o, o) - radius * radius);
		float t = h < 0 ? -1 : -b - (float)Math.Sqrt(h);
		if (t >= 0) distance = Math.Min(distance, t);
	}

	public Bounds bounds {
		get {
			Quaternion r = transform.rotation;
			Vector3 h = HalfSize, x = r * new Vector3(h.x, 0, 0), y = r * new Vector3(0, h.y, 0), z = r * new Vector3(0, 0, h.z);
			return new Bounds(transform.TransformPoint(center), new Vector3(
				Math.Abs(x.x) + Math.Abs(y.x) + Math.Abs(z.x),
				Math.Abs(x.y) + Math.Abs(y.y) + Math.Abs(z.y),
				Math.Abs(x.z) + Math.Abs(y.z) + Math.Abs(z.z)));
		}
	}
}

public class BoxCollider : Collider {
	public Vector3 size = new Vector3(1, 1, 1);
	protected override Vector3 HalfSize { get { return size / 2; } }

	internal override bool Meet(Ray ray, out float distance) {
		Quaternion back = Quaternion.Inverse(transform.rotation);
		return new Bounds(Vector3.zero, size / 2).Enter(new Ray(back * (ray.origin - transform.TransformPoint(center)), back * ray.direction), out distance);
	}
}

public class SphereCollider : Collider {
	public float radius = 0.5f;
	protected override Vector3 HalfSize { get { return new Vector3(radius, radius, radius); } }

	internal override bool Meet(Ray ray, out float distance) {
		Vector3 c = transform.TransformPoint(center);
		return Round(ray, c, c, radius, out distance);
	}
}

public class CapsuleCollider : Collider {
	public float radius = 0.5f, height = 2;
	protected override Vector3 HalfSize { get { return new Vector3(radius, Math.Max(radius, height / 2), radius); } }

	// Upright in its object: the two ends' centres lie on the local y axis.
	internal override bool Meet(Ray ray, out float distance) {
		Vector3 end = Vector3.up * Math.Max(0, height / 2 - radius);
		return Round(ray, transform.TransformPoint(center - end), transform.TransformPoint(center + end), radius, out distance);
	}
}

public class Rigidbody : Component {
	public bool isKinematic, detectCollisions = true, freezeRotation;
	public Vector3 force { get; private set; }
	/// <summary>
	/// Only adds up the force and ignores the position, unlike Unity, which pushes and turns the
	/// body; nothing moves here.
	/// </summary>
	public void AddForceAtPosition(Vector3 force, Vector3 position) { this.force += force; }
}

public static class Physics {
	static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

	public static bool Raycast(Ray ray, out RaycastHit hit) { return Cast(ray, float.PositiveInfinity, ~(1 << 2), out hit); }

	public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask) {
		return Cast(new Ray(start, end - start), Vector3.Distance(start, end), layerMask, out hit);
	}

	static bool Cast(Ray ray, float maxDistance, int layerMask, out RaycastHit hit) {
		hit = new RaycastHit();
		float nearest = maxDistance, d;
		foreach (Collider c in Host.Components<Collider>())
			if ((layerMask & 1 << c.gameObject.layer) != 0 && c.Meet(ray, out d) && d <= nearest) {
				nearest = d;
				hit = new RaycastHit { collider = c, point = ray.origin + ray.direction * d, distance = d };
			}
		return hit.collider != null;
	}

	public static Collider[] OverlapSphere(Vector3 position, float radius) {
		return Host.Components<Collider>().FindAll(c => {
			Bounds b = c.bounds;
			Vector3 p = new Vector3(Mathf.Clamp(position.x, b.min.x, b.max.x), Mathf.Clamp(position.y, b.min.y, b.max.y), Mathf.Clamp(position.z, b.min.z, b.max.z));
			return Vector3.Distance(p, position) <= radius;
		}).ToArray();
	}

	// Sends OnTriggerEnter and OnTriggerExit to both sides of each pair, a trigger among them,
	// whose overlap began or ended since the last frame.
	internal static void Triggers() {
		// Pairs need no Rigidbody here, unlike Unity, which sends trigger messages only when one
		// of the two colliders has one.
		List<Collider> live = Host.Components<Collider>();
		var now = new HashSet<KeyValuePair<Collider, Collider>>();
		for (int i = 0; i < live.Count; i++)
			for (int j = i + 1; j < live.Count; j++)
				if ((live[i].isTrigger || live[j].isTrigger) && live[i].bounds.Intersects(live[j].bounds))
					now.Add(new KeyValuePair<Collider, Collider>(live[i], live[j]));
		foreach (var pair in now)
			if (!touching.Contains(pair)) Touch(pair, "OnTriggerEnter");
		foreach (var pair in touching)
			if (!now.Contains(pair) && pair.Key && pair.Value && pair.Key.gameObject.live && pair.Value.gameObject.live) Touch(pair, "OnTriggerExit");
		touching = now;
	}

	static void Touch(KeyValuePair<Collider, Collider> pair, string message) {
		Host.Send(pair.Key.gameObject, message, pair.Value);
		Host.Send(pair.Value.gameObject, message, pair.Key);
	}
}
}
