/*
 * Orbits the camera around the target: dragging with the right button turns it, the scroll wheel
 * zooms, and LateUpdate rebuilds rotation and position from the stored angles after all Update
 * calls.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Orbit")]
public class MouseOrbit : MonoBehaviour {
	
	public Transform target; // player
	public float distance = 30.0f; // distance to player
	private float xSpeed = 250.0f;
	private float ySpeed = 120.0f;
	public float min_distance = 10f;
	public float max_distance = 40f;
	public int zoom_step = 10;
	
	private int yMinLimit = 35;
	private int yMaxLimit = 80;
	float x = 0.0f;
	float y = 0.0f;
	
	public void Start() {
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
		
		if (rigidbody)
			rigidbody.freezeRotation = true;
	}
	
	public void LateUpdate() {
		
		if (target) {
			// rotation only with right mouse button pressed
			if (Input.GetMouseButton(1)) {
				x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
				y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
			}
			
			y = ClampAngle(y, yMinLimit, yMaxLimit);
			
			//zoom by mouse wheel -- controls distance between target & camera
			if (Input.GetAxis("Mouse ScrollWheel") != 0 )
			{
				distance -= (Input.GetAxis("Mouse ScrollWheel") * zoom_step);
				//range
				if (distance < min_distance) distance = min_distance;
				if (distance > max_distance) distance = max_distance;
			}
			
			Quaternion rotation = Quaternion.Euler(y, x, 0);
			// The camera sits distance units behind the target along the rotated forward axis.
			Vector3 position = rotation * new Vector3(0, 0, -distance) + target.position;
			
			transform.rotation = rotation;
			transform.position = position;
		}
	}
	
	public static float ClampAngle(float angle, float min, float max) {
		// Wraps by one turn only, then clamps; with limits 35–80, an angle of 400 becomes 40.
		if (angle < -360) angle += 360;
		if (angle > 360) angle -= 360;
		return Mathf.Clamp(angle, min, max);
	}
}
