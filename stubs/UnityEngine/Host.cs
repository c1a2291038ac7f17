// Stand-in for Unity's engine (UnityEngine): the host's side. The engine program would load the
// levels and run the frames; here the host registers levels and resources, loads a level, sets the
// input, runs frames, and reads what was heard and drawn. Only the host calls the public members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

public static class Host {
	internal static readonly List<GameObject> scene = new List<GameObject>();
	internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
	internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
	static readonly List<Action> levels = new List<Action>();
	static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
	internal static int levelToLoad = -1;
	internal static bool building = true;

	/// <summary>Clip names of the sounds played since the host last cleared it.</summary>
	public static readonly List<string> heard = new List<string>();
	/// <summary>Texts and texture names drawn by the last OnGUI pass, each with its rect.</summary>
	public static readonly List<KeyValuePair<string, Rect>> drawn = new List<KeyValuePair<string, Rect>>();
	/// <summary>Exceptions thrown by the scripts; as in Unity, each is logged and the frame goes on.</summary>
	public static readonly List<Exception> errors = new List<Exception>();

	/// <summary>Every object of the loaded level, inactive ones too.</summary>
	public static IEnumerable<GameObject> Objects { get { return scene.ToArray(); } }

	/// <summary>Registers a level: a builder that makes its objects and sets the values the scene would hold.</summary>
	public static void AddLevel(Action build) { levels.Add(build); }

	/// <summary>Registers an asset for Resources.Load; a GameObject becomes a prefab, kept out of the level.</summary>
	public static void AddResource(string path, Object asset) {
		if (asset is GameObject) LeaveScene(((GameObject)asset).transform);
		Resources.assets[path] = asset;
	}

	static void LeaveScene(Transform t) {
		t.gameObject.inScene = false;
		scene.Remove(t.gameObject);
		foreach (Transform child in t.children) LeaveScene(child);
	}

	/// <summary>Destroys every object of the level and builds the level anew; then every Awake runs.</summary>
	public static void LoadLevel(int index) {
		Unload();
		Application.loadedLevel = index;
		building = true;
		levels[index]();
		building = false;
		foreach (GameObject g in scene.ToArray()) Wake(g);
	}

	/// <summary>Starts afresh: no level, resources, time, input or records.</summary>
	public static void Reset() {
		Unload();
		levels.Clear();
		Resources.assets.Clear();
		heard.Clear();
		drawn.Clear();
		errors.Clear();
		building = true;
		Time.time = 0;
		Time.frameCount = 0;
		Time.timeScale = 1;
		Input.mousePosition = Vector3.zero;
		Array.Clear(Input.held, 0, 3);
		QualitySettings.SetQualityLevel(3);
	}

	static void Unload() {
		foreach (GameObject g in scene.ToArray()) g.Die();
		coroutines.Clear();
		destroys.Clear();
		levelToLoad = -1;
	}

	/// <summary>Puts the mouse at a screen point (pixels, origin bottom left).</summary>
	public static void SetMouse(Vector3 screenPosition) { Input.mousePosition = screenPosition; }

	/// <summary>Holds a mouse button down, or lets it go without an up event.</summary>
	public static void SetButton(int button, bool down) { Input.held[button] = down; }

	/// <summary>A mouse button that goes up in the next frame.</summary>
	public static void ButtonUp(int button) { Input.released[button] = true; }

	/// <summary>A key that goes up in the next frame.</summary>
	public static void KeyUp(KeyCode key) { Input.keysUp.Add(key); }

	/// <summary>An axis value for the next frame.</summary>
	public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }

	/// <summary>Runs one frame of the given time step.</summary>
	public static void Frame(float step) {
		Time.deltaTime = step * Time.timeScale;
		Time.time += Time.deltaTime;
		Time.frameCount++;
		Physics.Triggers();
		foreach (MonoBehaviour m in Behaviours())
			if (!m.started && Live(m)) {
				m.started = true;
				IEnumerator routine = Call(m, "Start") as IEnumerator;
				if (routine != null) m.StartCoroutine(routine);
			}
		Send("Update");
		foreach (Coroutine c in coroutines.ToArray()) {
			if (c.done) continue;
			if (!c.OwnerLive) c.done = true;
			else if (c.Ready) c.Step();
		}
		coroutines.RemoveAll(c => c.done);
		foreach (NavMeshAgent agent in Components<NavMeshAgent>()) agent.Move();
		foreach (Animation animation in Components<Animation>()) animation.Advance();
		Send("LateUpdate");
		drawn.Clear();
		Send("OnGUI");
		foreach (var d in destroys.ToArray())
			if (d.Value <= Time.time) {
				destroys.Remove(d);
				if (d.Key) d.Key.Die();
			}
		if (levelToLoad >= 0) LoadLevel(levelToLoad);
		Array.Clear(Input.released, 0, 3);
		Input.keysUp.Clear();
		Input.axes.Clear();
	}

	// The components of a kind on the live objects of the level, in the level's order.
	internal static List<T> Components<T>() where T : Component {
		var found = new List<T>();
		foreach (GameObject g in scene.ToArray())
			if (g.live) foreach (Component c in g.components) if (c is T && !c.destroyed) found.Add((T)c);
		return found;
	}

	static List<MonoBehaviour> Behaviours() { return Components<MonoBehaviour>().FindAll(m => m.awoken); }

	static bool Live(MonoBehaviour m) { return !m.destroyed && m.gameObject.live; }

	static void Send(string message) {
		foreach (MonoBehaviour m in Behaviours()) if (m.started && Live(m)) Call(m, message);
	}

	internal static void Send(GameObject g, string message, object arg) {
		foreach (Component c in g.components.ToArray())
			if (c is MonoBehaviour && Live((MonoBehaviour)c)) Call((MonoBehaviour)c, message, arg);
	}

	internal static void Wake(GameObject g) {
		if (building || !g.live) return;
		foreach (Component c in g.components.ToArray())
			if (c is MonoBehaviour && !c.destroyed && !((MonoBehaviour)c).awoken) {
				((MonoBehaviour)c).awoken = true;
				Call((MonoBehaviour)c, "Awake");
			}
		foreach (Transform child in g.transform.children.ToArray()) Wake(child.gameObject);
	}

	// Messages are found by name, public or not.
	static object Call(MonoBehaviour m, string message, params object[] args) {
		MethodInfo method;
		string key = m.GetType().FullName + "." + message;
		if (!messages.TryGetValue(key, out method))
			messages[key] = method = m.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (method == null || method.GetParameters().Length != args.Length) return null;
		try {
			return method.Invoke(m, BindingFlags.DoNotWrapExceptions, null, args, null);
		} catch (Exception e) {
			Report(e);
			return null;
		}
	}

	internal static void Report(Exception e) {
		errors.Add(e);
		Console.Error.WriteLine(e);
	}

	internal static void Hear(AudioClip clip) { if (clip) heard.Add(clip.name); }
	internal static void Draw(string text, Rect rect) { drawn.Add(new KeyValuePair<string, Rect>(text, rect)); }
}
}
