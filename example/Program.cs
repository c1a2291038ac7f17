// The example: the host's part and no more. It loads the level of Level.cs and runs frames of
// 1/60 s while it reads commands from standard input, one a line (see the README).
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program {
	/// <summary>
	/// One frame is 1/60 s; Level.Load's first frame and the wait command use it too.
	/// </summary>
	public const float Step = 1 / 60f;

	public static void Main() {
		// Seed 1 makes the same input give the same output on every run.
		Level.Load(1);
		string line;
		while ((line = Console.ReadLine()) != null) Console.Write(Run(line));
	}

	/// <summary>Carries out one command and returns what it prints.</summary>
	public static string Run(string line) {
		// Null separators split on any whitespace, and dropping empty entries turns a blank line
		// into no words.
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		// Blank and # lines print nothing and leave Host.heard as it was.
		if (w.Length == 0 || w[0].StartsWith("#")) return "";
		var output = new StringBuilder();
		// Cleared here so that the heard line lists only the sounds of this command.
		Host.heard.Clear();
		try {
			switch (w[0]) {
				case "click": Aim(w); Click(); break;
				case "hover": Aim(w); Frame(); break;
				// The button is let go without an up event, so GetMouseButtonUp never reports this
				// press.
				case "press":
					Aim(w);
					Host.SetButton(0, true);
					Frame();
					Host.SetButton(0, false);
					break;
				case "gui":
					// Takes GUI coordinates, with the origin at the top left. "gui 100 50" puts
					// the mouse at (100, 718), and Event.mousePosition turns that back into (100,
					// 50) for GUI.Button's test.
					Host.SetMouse(new Vector3(Number(w[1]), Screen.height - Number(w[2]), 0));
					Click();
					break;
				case "key":
					KeyCode key;
					// Between two frames, so the key-up shows in exactly one frame: Frame clears
					// keysUp at the end of the second.
					if (!Enum.TryParse(w[1], out key)) return "unknown key: " + w[1] + "\n";
					Frame();
					Host.KeyUp(key);
					Frame();
					break;
				case "orbit":
					Host.SetButton(1, true);
					Host.SetAxis("Mouse X", Number(w[1]));
					Host.SetAxis("Mouse Y", Number(w[2]));
					Frame();
					Host.SetButton(1, false);
					break;
				case "scroll": Host.SetAxis("Mouse ScrollWheel", Number(w[1])); Frame(); break;
				// Seconds are rounded to whole frames: 0.5 gives 30 frames, and anything under
				// half a frame gives none.
				case "wait": for (int i = (int)Math.Round(Number(w[1]) / Step); i > 0; i--) Frame(); break;
				// Everything after "show" is the name, so names with spaces such as "Main Camera"
				// work.
				case "show": Show(line.Substring(line.IndexOf("show") + 4).Trim(), output); break;
				case "screen":
					foreach (var d in Host.drawn)
						output.AppendLine(string.Format("\"{0}\" at ({1}, {2}, {3}, {4})", Text(d.Key), Text(d.Value.x), Text(d.Value.y), Text(d.Value.width), Text(d.Value.height)));
					break;
				default: return "unknown command: " + w[0] + "\n";
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
			return "bad arguments: " + line.Trim() + "\n";
		}
		if (Host.heard.Count > 0) output.AppendLine("heard: " + string.Join(", ", Host.heard));
		return output.ToString();
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same in every locale.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Frame() { Host.Frame(Step); }

	// Points the mouse at the ground point (X, 0, Z).
	static void Aim(string[] w) {
		Host.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(Number(w[1]), 0, Number(w[2]))));
	}

	/// <summary>
	/// The up event that ButtonUp sets lasts through the second frame only, while the button
	/// already reads as not held.
	/// </summary>
	static void Click() {
		Host.SetButton(0, true);
		Frame();
		Host.SetButton(0, false);
		Host.ButtonUp(0);
		Frame();
	}

	/// <summary>
	/// Only the first object with that name is shown. Its public instance fields and unindexed
	/// properties are listed, except those declared on Component, Object or MonoBehaviour, and only
	/// values that Text can print appear.
	/// </summary>
	static void Show(string name, StringBuilder output) {
		foreach (GameObject g in Host.Objects)
			if (g.name == name) {
				output.AppendLine(name + " at " + Text(g.transform.position) + " turned " + Text(g.transform.eulerAngles) + (g.activeSelf ? "" : " (inactive)"));
				foreach (Component c in g.transform.GetComponentsInChildren(typeof(Component))) {
					// GetComponentsInChildren also returns the children's components, so this
					// check keeps the object's own components.
					if (c.gameObject != g || c is Transform) continue;
					var line = new StringBuilder("  " + c.GetType().Name + ":");
					foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public)) {
						if (m.DeclaringType == typeof(Component) || m.DeclaringType == typeof(UnityEngine.Object) || m.DeclaringType == typeof(MonoBehaviour)) continue;
						// Indexed properties and methods give null, which Text turns into null, so
						// they are left out.
						object v = m is FieldInfo ? ((FieldInfo)m).GetValue(c) : m is PropertyInfo && ((PropertyInfo)m).GetIndexParameters().Length == 0 ? ((PropertyInfo)m).GetValue(c) : null;
						string s = Text(v);
						if (s != null) line.Append(" " + m.Name + "=" + s);
					}
					output.AppendLine(line.ToString());
				}
				return;
			}
		output.AppendLine("no object named " + name);
	}

	// Numbers, text, flags, vectors and colours; null for anything else.
	static string Text(object v) {
		if (v is float) {
			string n = ((float)v).ToString("0.###", CultureInfo.InvariantCulture);
			// Three decimals at most: -0.0001 formats as "-0", which is printed as "0".
			return n == "-0" ? "0" : n;
		}
		if (v is int || v is bool) return v.ToString();
		// Newlines are escaped so that each component stays on one output line.
		if (v is string) return ((string)v).Replace("\n", "\\n");
		if (v is Vector3) { Vector3 p = (Vector3)v; return "(" + Text(p.x) + ", " + Text(p.y) + ", " + Text(p.z) + ")"; }
		if (v is Vector2) { Vector2 p = (Vector2)v; return "(" + Text(p.x) + ", " + Text(p.y) + ")"; }
		if (v is Color) { Color c = (Color)v; return "(" + Text(c.r) + ", " + Text(c.g) + ", " + Text(c.b) + ", " + Text(c.a) + ")"; }
		return null;
	}
}
