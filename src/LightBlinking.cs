/*
 * Flickers the light, setting its intensity to 0.55–1.0 at random 0.01–0.1 second intervals;
 * longer intervals give brighter values.
 */
using UnityEngine;

public class LightBlinking : MonoBehaviour {
	private float period;
	private float randomTime = 0.2f;
	
	public void Start() {
		period = 0;
	}
	
	public void Update() {
		period += Time.deltaTime;
		if (period > randomTime)
		{
			randomTime = Random.Range(0.01f,0.1f);
			period = 0;
			gameObject.light.intensity = 0.5f + randomTime * 5;
		}
	}
	
	
}
