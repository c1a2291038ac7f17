using UnityEngine;

public class RndRotate : MonoBehaviour {
	public float wind = 1;
	
	// Update is called once per frame
	void Update () {
		wind+=Random.Range(-0.1f,0.1f);
		wind=Mathf.Clamp(wind, 0.3f, 2.3f);
		// Wind random-walks within 0.3–2.3, spinning that many degrees per frame about the right
		// axis.
		transform.RotateAround(transform.position,transform.right,wind);
		
		
	}
}
