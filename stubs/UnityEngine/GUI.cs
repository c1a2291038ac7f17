// Stand-in for Unity's engine (UnityEngine): immediate-mode GUI. Nothing is drawn: each call is
// recorded in Host.drawn for the last OnGUI pass.

namespace UnityEngine {

public sealed class GUIStyleState {
	public Color textColor;
}

public sealed class GUIStyle {
	public GUIStyleState normal = new GUIStyleState();
	internal GUIStyle Copy() { return new GUIStyle { normal = new GUIStyleState { textColor = normal.textColor } }; }
}

public static class GUI {
	public static string TextField(Rect position, string text, GUIStyle style) { Host.Draw(text, position); return text; }
	public static void Label(Rect position, string text, GUIStyle style) { Host.Draw(text, position); }
	public static void DrawTexture(Rect position, Texture image) { Host.Draw(image ? image.name : "", position); }

	public static bool Button(Rect position, string text) {
		Host.Draw(text, position);
		return Input.GetMouseButtonUp(0) && position.Contains(Event.current.mousePosition);
	}
}
}
