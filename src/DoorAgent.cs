using UnityEngine;

/// <summary>
/// Marks a creature that doors open for; Door turns its hinge at this creature's speed.
/// </summary>
public class DoorAgent : MonoBehaviour {

	public float mySpeed() {
		return GetComponent<NavMeshAgent>().speed;
	}
}
