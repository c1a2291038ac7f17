/*
 * Bobs the object up and down in world space along a sine wave around the height it had at Start,
 * by amplitude units.
 */
using UnityEngine;

public class Float : MonoBehaviour {
	
	public float amplitude = 0.04f;
	public float speed = 2;
	private float index;    
	private float origin;
	
	public void Start(){
		origin = transform.position.y;
	}	
	
	public void Update() {
		index += Time.deltaTime;
		float bottomAmplitude = amplitude * Mathf.Sin(index * speed);
		float newVal = origin + bottomAmplitude;
		transform.position = new Vector3 (transform.position.x, newVal,
		                                          transform.position.z);
	}
	
	
}
