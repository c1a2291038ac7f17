// Stand-in for Unity's engine (UnityEngine): navigation agents. A navigation mesh is engine data,
// so a path is a straight line with no obstacles, at the agent's own height as on a flat mesh.

namespace UnityEngine {

public sealed class NavMeshPath {
	public Vector3[] corners = new Vector3[0];
}

public class NavMeshAgent : Component {
	public float speed = 3.5f;
	public int avoidancePriority = 50;
	public bool updatePosition = true;
	public bool hasPath { get; private set; }
	public bool pathPending { get { return false; } }
	public Vector3 destination { get; private set; }
	public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, destination) : 0; } }

	public bool SetDestination(Vector3 target) {
		destination = Ground(target);
		hasPath = true;
		return true;
	}

	public bool CalculatePath(Vector3 target, NavMeshPath path) {
		path.corners = new[] { transform.position, Ground(target) };
		return true;
	}

	Vector3 Ground(Vector3 target) { return new Vector3(target.x, transform.position.y, target.z); }

	public void ResetPath() { hasPath = false; }

	// Walks straight toward the destination, never past it, facing the way it goes.
	internal void Move() {
		if (!hasPath || !updatePosition) return;
		Vector3 from = transform.position;
		transform.position = Vector3.MoveTowards(from, destination, speed * Time.deltaTime);
		Vector3 way = transform.position - from;
		way.y = 0;
		if (way != Vector3.zero) transform.rotation = Quaternion.LookRotation(way);
	}
}
}
