// Stand-in for Unity's engine (UnityEngine): sound. There is no device: every play is recorded by
// clip name in Host.heard.

namespace UnityEngine {

public class AudioClip : Object {
}

public class AudioSource : Component {
	public AudioClip clip;
	public bool loop;
	public float volume = 1;
	public bool isPlaying { get; private set; }

	public void Play() {
		isPlaying = true;
		Host.Hear(clip);
	}

	public void PlayOneShot(AudioClip clip, float volumeScale) { Host.Hear(clip); }

	public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Host.Hear(clip); }
}
}
