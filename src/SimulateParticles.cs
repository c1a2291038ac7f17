/*
 * Pre-runs each assigned emitter in one-second steps when the object starts.
 */
using UnityEngine;

[System.Serializable]
public class SimulateParticles : MonoBehaviour
{
	public float warmupTime = 10.0f;
	public ParticleEmitter[] emitters;
	public virtual void Start ()
	{
		// The step count rounds up for fractional values: a warmupTime of 2.5 gives steps at i =
		// 0, 1 and 2.
		for (int i = 0; i < warmupTime; i++) {
			for (int j = 0; j < emitters.Length; j++) {
				emitters[j].Simulate(1.0f);
			}
		}
	}
}
