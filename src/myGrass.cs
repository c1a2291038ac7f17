using UnityEngine;

public class myGrass : MonoBehaviour {
public float grassSpeed;
	// Use this for initialization
	void Start () {
	// Writes the active terrain's shared data, affecting all its grass, not just this object.
	Terrain.activeTerrain.terrainData.wavingGrassSpeed=grassSpeed;
	Terrain.activeTerrain.terrainData.wavingGrassAmount=0.1f;
	Terrain.activeTerrain.terrainData.wavingGrassStrength=0.5f;
	Terrain.activeTerrain.terrainData.wavingGrassTint=Color.white;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
