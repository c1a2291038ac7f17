// Stand-in for Unity's engine (UnityEngine): Transform. A pose is kept local to the parent, so
// children follow it; scale is not modelled.
using System.Collections.Generic;

namespace UnityEngine {

public class Transform : Component {
	internal readonly List<Transform> children = new List<Transform>();
	Transform parentTransform;
	public Vector3 localPosition;
	public Quaternion localRotation = Quaternion.identity;

	public Transform parent {
		get { return parentTransform; }
		set {
			Vector3 p = position;
			Quaternion r = rotation;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
			position = p;
			rotation = r;
		}
	}

	public Vector3 position {
		get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
		set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
	}

	public Quaternion rotation {
		get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
		set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
	}

	public Vector3 eulerAngles {
		get { return rotation.eulerAngles; }
		set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
	}

	public Vector3 localEulerAngles {
		get { return localRotation.eulerAngles; }
		set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
	}

	public Vector3 forward { get { return rotation * Vector3.forward; } }
	public Vector3 right { get { return rotation * Vector3.right; } }
	public Vector3 up { get { return rotation * Vector3.up; } }

	public Vector3 TransformPoint(Vector3 p) { return position + rotation * p; }

	public void LookAt(Vector3 point) {
		if (point != position) rotation = Quaternion.LookRotation(point - position);
	}

	public void Rotate(float x, float y, float z) { rotation = rotation * Quaternion.Euler(x, y, z); }
	public void Rotate(Vector3 axis, float angle) { rotation = rotation * Quaternion.AngleAxis(angle, axis); }

	public void RotateAround(Vector3 point, Vector3 axis, float angle) {
		Quaternion q = Quaternion.AngleAxis(angle, axis);
		position = point + q * (position - point);
		rotation = q * rotation;
	}

	public void Translate(Vector3 v) { position += rotation * v; }
}
}
