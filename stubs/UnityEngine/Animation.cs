// Stand-in for Unity's engine (UnityEngine): animation by clip name. Clips are art, so each is a
// blank clip one second long; only the playing clip's time moves.
using System.Collections.Generic;

namespace UnityEngine {

public class AnimationClip : Object {
}

public sealed class AnimationState {
	public string name { get; internal set; }
	public float speed = 1, time;
	public float length { get { return 1; } }
}

public class Animation : Component {
	readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
	AnimationState playing;

	public AnimationState this[string name] {
		get {
			AnimationState s;
			if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
			return s;
		}
	}

	public bool IsPlaying(string name) { return playing != null && playing.name == name && playing.time < playing.length; }

	public void Play(string name) {
		if (!IsPlaying(name)) this[name].time = 0;
		playing = this[name];
	}
	public void CrossFade(string name) { Play(name); }
	public void CrossFade(string name, float fadeLength) { Play(name); }

	internal void Advance() { if (playing != null) playing.time += Time.deltaTime * playing.speed; }
}
}
