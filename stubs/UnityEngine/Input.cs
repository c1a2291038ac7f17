// Stand-in for Unity's engine (UnityEngine): input, time, screen, levels and resources. The host
// sets input and runs frames through Host.cs.
using System.Collections.Generic;

namespace UnityEngine {

/// <summary>
/// Only these keys exist, numbered from 0 in this order, unlike Unity's far larger KeyCode with
/// other values.
/// </summary>
public enum KeyCode { None, D, F, R, Space, Equals, Minus, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6 }

public static class Input {
	internal static readonly bool[] held = new bool[3], released = new bool[3];
	internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
	internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

	public static Vector3 mousePosition { get; internal set; }
	public static bool GetMouseButton(int button) { return held[button]; }
	public static bool GetMouseButtonUp(int button) { return released[button]; }
	public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
	public static float GetAxis(string axisName) {
		float v;
		return axes.TryGetValue(axisName, out v) ? v : 0;
	}
}

public sealed class Event {
	public static readonly Event current = new Event();
	public Vector2 mousePosition { get { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); } }
}

public static class Screen {
	/// <summary>
	/// Fixed at 1024 by 768, unlike Unity, which reports the window's size.
	/// </summary>
	public static int width { get { return 1024; } }
	public static int height { get { return 768; } }
	public static bool showCursor = true;
}

public static class Time {
	public static float deltaTime { get; internal set; }
	public static float time { get; internal set; }
	public static int frameCount { get; internal set; }
	public static float timeScale = 1;
}

public static class Application {
	public static int loadedLevel { get; internal set; }
	public static void LoadLevel(int index) { Host.levelToLoad = index; }
}

public static class Resources {
	internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
	public static Object Load(string path) {
		Object asset;
		return assets.TryGetValue(path, out asset) ? asset : null;
	}
}
}
