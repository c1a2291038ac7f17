// Stand-in for Unity's engine (UnityEngine): Object, GameObject and Component, with Unity's
// destroyed-equals-null rule, cloning by Instantiate and lookup of components and objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

public class Object {
	static int lastId;
	readonly int id = ++lastId;
	string objectName = "";
	internal bool destroyed;

	public virtual string name { get { return objectName; } set { objectName = value; } }
	public int GetInstanceID() { return id; }

	public static bool operator ==(Object a, Object b) {
		bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
		return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
	}
	public static bool operator !=(Object a, Object b) { return !(a == b); }
	public static implicit operator bool(Object o) { return o != null; }
	/// <summary>
	/// Compares references only, unlike Unity, whose Equals follows the == rule, so a destroyed
	/// object equals null there but not here.
	/// </summary>
	public override bool Equals(object o) { return ReferenceEquals(this, o); }
	public override int GetHashCode() { return id; }

	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		GameObject source = original as GameObject ?? ((Component)original).gameObject;
		var copies = new Dictionary<Object, Object>();
		GameObject copy = Clone(source, null, copies);
		copy.name = source.name + "(Clone)";
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		foreach (var pair in copies)
			if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, copies);
		Host.Wake(copy);
		return copies[original];
	}

	static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> copies) {
		var copy = new GameObject(source.name);
		copies[source] = copy;
		copies[source.transform] = copy.transform;
		copy.tag = source.tag;
		copy.layer = source.layer;
		copy.activeSelf = source.activeSelf;
		copy.transform.parent = parent;
		copy.transform.localPosition = source.transform.localPosition;
		copy.transform.localRotation = source.transform.localRotation;
		foreach (Component c in source.components)
			if (!(c is Transform)) copies[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
		foreach (Transform child in source.transform.children.ToArray())
			Clone(child.gameObject, copy.transform, copies);
		return copy;
	}

	// Field values are copied; references to the original's own parts point to the copy's, and a
	// GUIStyle gets its own copy.
	static void CopyFields(Object from, Object to, Dictionary<Object, Object> copies) {
		// Copies private and non-serialized fields too, and shares lists and arrays with the
		// original, unlike Unity's Instantiate, which clones only serialized fields and gives the
		// copy its own lists and arrays.
		for (Type t = from.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				object v = f.GetValue(from);
				Object mine;
				if (v is Object && copies.TryGetValue((Object)v, out mine)) v = mine;
				else if (v is GUIStyle) v = ((GUIStyle)v).Copy();
				f.SetValue(to, v);
			}
	}

	public static void Destroy(Object obj) { Destroy(obj, 0); }
	public static void Destroy(Object obj, float t) {
		if (obj) Host.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
	}

	internal virtual void Die() { destroyed = true; }
}

public class GameObject : Object {
	internal readonly List<Component> components = new List<Component>();
	internal bool inScene;
	public string tag = "Untagged";
	public int layer;
	public bool activeSelf { get; internal set; }
	public Transform transform { get; private set; }

	public GameObject(string name) {
		this.name = name;
		activeSelf = true;
		transform = (Transform)Attach(new Transform());
		inScene = true;
		Host.scene.Add(this);
	}

	public GameObject gameObject { get { return this; } }
	internal bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
	internal bool live { get { return !destroyed && inScene && activeInHierarchy; } }

	public void SetActive(bool value) {
		activeSelf = value;
		if (value) Host.Wake(this);
	}

	internal Component Attach(Component c) {
		c.gameObject = this;
		components.Add(c);
		return c;
	}

	public Component AddComponent(Type type) {
		Component c = Attach((Component)Activator.CreateInstance(type));
		// What Unity's serializer does for a new script: empty lists, arrays and styles.
		if (c is MonoBehaviour)
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.GetValue(c) == null && (f.FieldType.IsArray || f.FieldType == typeof(GUIStyle) || typeof(IList).IsAssignableFrom(f.FieldType)))
					f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
		Host.Wake(this);
		return c;
	}
	public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

	public Component GetComponent(Type type) {
		foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
		return null;
	}
	public Component GetComponent(string type) {
		foreach (Component c in components) if (!c.destroyed && c.GetType().Name == type) return c;
		return null;
	}
	public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

	public Light light { get { return GetComponent<Light>(); } }
	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public Collider collider { get { return GetComponent<Collider>(); } }
	public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

	public static GameObject Find(string name) {
		// Matches the whole name only, unlike Unity, which reads a name with slashes as a path
		// through the hierarchy.
		foreach (GameObject g in Host.scene) if (g.live && g.name == name) return g;
		return null;
	}

	public static GameObject[] FindGameObjectsWithTag(string tag) {
		// An undefined tag gives an empty array in this stub, unlike Unity, which throws.
		return Host.scene.FindAll(g => g.live && g.tag == tag).ToArray();
	}

	internal override void Die() {
		base.Die();
		Host.scene.Remove(this);
		foreach (Component c in components) c.destroyed = true;
		foreach (Transform child in transform.children.ToArray()) child.gameObject.Die();
		if (transform.parent != null) transform.parent.children.Remove(transform);
	}
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform { get { return gameObject.transform; } }
	public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
	public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

	public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
	public Component GetComponent(string type) { return gameObject.GetComponent(type); }
	public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

	public Component[] GetComponentsInChildren(Type type) {
		var found = new List<Component>();
		// Collects from inactive children too, unlike Unity's GetComponentsInChildren without
		// includeInactive, which skips them.
		Collect(transform, type, found);
		return found.ToArray();
	}
	static void Collect(Transform t, Type type, List<Component> found) {
		foreach (Component c in t.gameObject.components) if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
		foreach (Transform child in t.children) Collect(child, type, found);
	}

	public Animation animation { get { return GetComponent<Animation>(); } }
	public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public Collider collider { get { return GetComponent<Collider>(); } }

	internal override void Die() {
		base.Die();
		gameObject.components.Remove(this);
	}
}
}
