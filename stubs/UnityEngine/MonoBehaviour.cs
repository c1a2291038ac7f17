// Stand-in for Unity's engine (UnityEngine): MonoBehaviour and coroutines. The frame loop that
// drives them is in Host.cs.
using System;
using System.Collections;

namespace UnityEngine {

public class MonoBehaviour : Component {
	internal bool awoken, started;

	public Coroutine StartCoroutine(IEnumerator routine) {
		var c = new Coroutine(this, routine);
		Host.coroutines.Add(c);
		c.Step();
		return c;
	}

	// Stops this behaviour's coroutine that runs the given routine.
	public void StopCoroutine(IEnumerator routine) {
		foreach (Coroutine c in Host.coroutines) if (c.owner == this && c.routine == routine) c.done = true;
	}

	/// <summary>
	/// Writes to the console, unlike Unity's print, which logs through Debug.Log.
	/// </summary>
	public static void print(object message) { Console.WriteLine(message); }
}

public sealed class Coroutine {
	internal readonly MonoBehaviour owner;
	internal readonly IEnumerator routine;
	internal bool done;
	int resumeFrame;
	float resumeTime;
	Coroutine inner;

	internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

	internal bool Ready {
		get { return Time.frameCount >= resumeFrame && Time.time >= resumeTime && (inner == null || inner.done); }
	}

	internal bool OwnerLive { get { return owner && owner.gameObject.live; } }

	internal void Step() {
		try {
			done = !routine.MoveNext();
		} catch (Exception e) {
			done = true;
			Host.Report(e);
		}
		if (done) return;
		object y = routine.Current;
		resumeFrame = Time.frameCount + 1;
		resumeTime = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : 0;
		inner = y as Coroutine;
	}
}

public sealed class WaitForSeconds {
	internal readonly float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

[AttributeUsage(AttributeTargets.Class)]
public sealed class AddComponentMenu : Attribute {
	/// <summary>
	/// Ignores the menu name, which Unity uses to list the script in the Add Component menu.
	/// </summary>
	public AddComponentMenu(string menuName) { }
}
}
