/*
 * Swings the object's local yaw sinusoidally around the value it had at Start.
 */
using UnityEngine;

public class BodyRotate : MonoBehaviour {
	
	public float amplitude = 0.04f;
	public float speed = 2;
	private float index;    
	private float origin;
	
	public void Start(){
		origin = transform.localEulerAngles.y;
	}	
	
	public void Update() {
		index += Time.deltaTime;
		// With the defaults the yaw swings ±0.04 degrees, and a full cycle takes 2π/2 ≈ 3.14
		// seconds.
		float bottomAmplitude = amplitude * Mathf.Sin(index * speed);
		float newVal = origin + bottomAmplitude;
		transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, newVal,
		                                          transform.localEulerAngles.z);
	}
	
	
}
