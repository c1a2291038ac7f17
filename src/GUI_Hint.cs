/*
 * Draws a text hint beside the mouse and, while displayPath is set, a line through pathCorners
 * with a LineRenderer that Start adds.
 */
using UnityEngine;

[System.Serializable]
public class GUI_Hint : MonoBehaviour {

	public bool displayHint				= false;
	public bool displayPath						= false;
	public Vector3[] pathCorners		= null;
	public string txt;
	public GUIStyle APrestStyle			= null; // Drag the GUI Skin
	
	public Color c1						= Color.green;
	public Color c2						= Color.white;
	public Color c3						= Color.white;
	public Color c4 					= new Color(0, 1, 1, 0.1f);
	
	public LineRenderer lineRenderer;
	public Material lrmat;
	
	public void Start()
	{
		lineRenderer = (LineRenderer)this.gameObject.AddComponent(typeof(LineRenderer));
		lineRenderer.material = lrmat;
		float a = 0.75f;
		// Color is a struct, so it is copied, given alpha 0.75 and written back.
		var color = lineRenderer.material.color;
		color.a = a;
		lineRenderer.material.color = color;
		lineRenderer.SetWidth(0.03f,0.03f);
	}
	
	public void OnGUI()
	{
		if( displayHint )
			ShowHint();
			
		if( displayPath )
			ShowPath();
		else
			lineRenderer.SetVertexCount(0);			// SHUT YOU UP!
	}
		
	public void ShowHint()
	{
		var posX = Event.current.mousePosition.x;
		var posY = Event.current.mousePosition.y;	
		
		// The hint box sits 16 pixels right and 3 below the pointer.
		GUI.TextField(new Rect(posX + 16, posY + 3, 20, 20), txt, APrestStyle);		
	}
	
	public void ShowPath()	// Show user selected move path for 1 second
	{
		int pathSize		= pathCorners.Length;
		// The vertex count is set before the loop, so positions 0 to pathSize-1 are valid.
		lineRenderer.SetVertexCount( pathSize );
	
		lineRenderer = (LineRenderer)GetComponent(typeof(LineRenderer));
		Vector3 i = new Vector3();
		for (var j = 0; j < pathSize ; j++) 
		{		
			i = pathCorners[j];	// not a pointer, disconnected from the state
			// Each point is drawn 0.05 above its path corner.
			i.y += 0.05f;
			lineRenderer.SetPosition(j, i);
		}
	}
}
