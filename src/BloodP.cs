/*
 * Grows the attached Projector's orthographic size from 0.2 by 0.001 each frame until it reaches
 * Settings.bloodLevel.
 */
using UnityEngine;

[System.Serializable]
public class BloodP : MonoBehaviour {
	
	private Projector proj;
	
	public void Start () 
	{
		proj = (Projector)GetComponent(typeof(Projector));
		proj.orthographicSize = 0.2f;
	}
	
	public void Update () 
	{
		if(proj.orthographicSize < Settings.bloodLevel)
			proj.orthographicSize += 0.001f;
	}
}
