// Stand-in for Unity's engine (UnityEngine): cameras, lights, renderers and the other drawing parts.
// Nothing is drawn: each is a plain holder of the values the scripts set.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public class Texture : Object {
}

public class Texture2D : Texture {
}

public class Shader : Object {
	/// <summary>
	/// Always gives a new shader with the asked name, unlike Unity, which returns null for a shader
	/// it cannot find.
	/// </summary>
	public static Shader Find(string name) { return new Shader { name = name }; }
}

public class Material : Object {
	public Color color = Color.white;
	public Shader shader;
	public Material(Shader shader) { this.shader = shader; }
}

public class Renderer : Component {
	public bool enabled = true;
	public Material material;
}

public class LineRenderer : Renderer {
	readonly List<Vector3> positions = new List<Vector3>();
	public float startWidth, endWidth;
	public int vertexCount { get { return positions.Count; } }
	public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	public void SetVertexCount(int count) {
		while (positions.Count < count) positions.Add(Vector3.zero);
		positions.RemoveRange(count, positions.Count - count);
	}
	public void SetPosition(int index, Vector3 position) { positions[index] = position; }
}

public class Light : Component {
	public float intensity = 1;
}

public class Projector : Component {
	public bool enabled = true;
	public float orthographicSize = 10;
}

public class ParticleEmitter : Component {
	public bool emit = true;
	public float simulatedTime;
	public void Simulate(float deltaTime) { simulatedTime += deltaTime; }
}

public class TerrainData : Object {
	public float wavingGrassSpeed, wavingGrassAmount, wavingGrassStrength;
	public Color wavingGrassTint;
}

public class Terrain : Component {
	public TerrainData terrainData;
	public static Terrain activeTerrain {
		get { List<Terrain> terrains = Host.Components<Terrain>(); return terrains.Count > 0 ? terrains[0] : null; }
	}
}

public static class RenderSettings {
	public static Color ambientLight;
}

public static class QualitySettings {
	static int level = 3;
	public static int GetQualityLevel() { return level; }
	public static void SetQualityLevel(int index) { level = Mathf.Clamp(index, 0, 5); }
}

// A perspective camera at its transform, looking along its forward axis, over the whole screen.
public class Camera : Component {
	public float fieldOfView = 60;

	public static Camera main {
		get { return Host.Components<Camera>().Find(c => c.tag == "MainCamera"); }
	}

	float TanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
	float Aspect { get { return (float)Screen.width / Screen.height; } }

	public Ray ScreenPointToRay(Vector3 position) {
		Vector3 local = new Vector3((2 * position.x / Screen.width - 1) * TanHalf * Aspect, (2 * position.y / Screen.height - 1) * TanHalf, 1);
		return new Ray(transform.position, transform.rotation * local);
	}

	public Vector3 WorldToScreenPoint(Vector3 position) {
		Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
		return new Vector3((p.x / (p.z * TanHalf * Aspect) + 1) * Screen.width / 2, (p.y / (p.z * TanHalf) + 1) * Screen.height / 2, p.z);
	}
}
}
