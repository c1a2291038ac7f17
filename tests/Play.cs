// Each test starts the level afresh, as the example does, and plays it with the example's commands.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable {
	protected Play() { Level.Load(1); }

	// No script may have thrown along the way.
	public void Dispose() { Assert.Empty(Host.errors); }

	protected static string Run(params string[] commands) {
		string output = "";
		foreach (string c in commands) output += Program.Run(c);
		return output;
	}

	protected static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	protected static Vector3 At(string name) { return GameObject.Find(name).transform.position; }
}
