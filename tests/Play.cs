// Each test starts the level afresh, as the example does, and plays it with the example's commands.
using System;
using System.Globalization;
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

	protected static Battle battle { get { return Get<Battle>("BATTLE"); } }
	protected static Hero hero { get { return Get<Hero>("Hero"); } }

	// The volumes of the swamp and the raid music.
	protected static float[] Music() {
		Component[] sources = battle.GetComponentsInChildren(typeof(AudioSource));
		return new[] { ((AudioSource)sources[0]).volume, ((AudioSource)sources[1]).volume };
	}

	protected static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	protected static Vector3 At(string name) { return GameObject.Find(name).transform.position; }

	// The player's command at an object's feet, as where he sees it.
	protected static string At(string command, string name) {
		Vector3 p = At(name);
		return Run(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", command, p.x, p.z));
	}

	// Waits in steps of 0.1 s until done or the time is out; returns what was heard.
	protected static string Until(Func<bool> done, float seconds) {
		string output = "";
		for (float t = 0; t < seconds && !done(); t += 0.1f) output += Run("wait 0.1");
		return output;
	}

	// The hero walks to the wall, then through it into the gunner's sight, and the battle begins.
	protected static void MeetTheGunner() {
		Run("click 0 13.4", "wait 5", "click 0 16");
		Until(() => battle.my_turn, 5);
	}
}
