/*
 * Shows a text label above the object while displayBaloon is set; Word sets the text, shows it for
 * delay seconds, then hides it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GUI_Balloon : MonoBehaviour {

	public bool displayBaloon			= false;
	public string txt;
	public GUIStyle style					= null;	// Drag the GUI Skin
	
	public Color c1						= Color.green;
	public Color c2						= Color.white;
	public Color c3						= Color.red;
	
	public void Start()
	{
		
	}
	
	public void OnGUI() 
	{
		if(displayBaloon)
		{
		    Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.position + Vector3.up * 0.75f);
		    // GUI coordinates start at the top of the screen, so the screen y from
		    // WorldToScreenPoint is flipped.
		    GUI.Label(new Rect(screenPos.x, Screen.height - screenPos.y, 20, 20), txt, style);
		}		
	}
	
	public IEnumerator Word(string t, float delay) 
	{
		txt = t; // Text
		displayBaloon = true;
		// Duration	
        yield return new WaitForSeconds (delay);
		displayBaloon = false;
    }	
}
