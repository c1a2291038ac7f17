using UnityEngine;

[System.Serializable]
public class GUI_Cursor : MonoBehaviour {
		
	public bool displayCursor			= false;
	public Texture2D Cursor				= null;
	public Texture2D cNormal			= null;
	public Texture2D cBattle			= null;
	public Texture2D cWait				= null;
	public int cursorSizeX				= 32;
	public int cursorSizeY				= 32;	
		
	public GameObject battleObj;
	private Battle battleScript;
	
	public void Start()
	{
		if( displayCursor )
			Screen.showCursor = false; // Just in case we miss it and activate it							
		battleObj 		= GameObject.Find("BATTLE");
		battleScript 	= battleObj.GetComponent("Battle") as Battle;
	}
	
	public void OnGUI()
	{
		if( displayCursor )
			ShowCursor();
	}
	
	/// <summary>
	/// Shows the wait cursor, at double size, whenever it is the enemy phase. Otherwise it shows
	/// the battle cursor over non-clan-0 creatures and the normal cursor elsewhere.
	/// </summary>
	public void ShowCursor()
	{
		if( battleScript.battle && !battleScript.my_turn )
		{
			Cursor = cWait;	// YOU SHALL WAIT
			GUI.DrawTexture(new Rect(Event.current.mousePosition.x - 29, Event.current.mousePosition.y - 22, 2 * cursorSizeX, 2 * cursorSizeY), Cursor);
		}
		else
		{
		    RaycastHit hit;
		    var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		    Cursor = cNormal;	// THANK YOU SIR
		    if (Physics.Raycast (ray, out hit) ) // TOP MANAGEMENT! DO GOOD OR DIE YOUNG!
		    {
			    if( hit.collider.transform.tag == "Creature" ) // oO WHO'S THIS GUY?
			    {
			    	Clan cS = hit.collider.GetComponent("Clan") as Clan;
			    	// When a Creature has no Clan, nothing is drawn this frame.
			    	if( !cS ) return;	// Scared that something bad may happen? Better be safe.
			    	
				    if( cS.clan != 0 ) Cursor = cBattle;	// YOU DIE, BITCH!
			    }
		    }
			// The offsets line up the texture's hotspot with the mouse position.
			GUI.DrawTexture(new Rect(Event.current.mousePosition.x - 9, Event.current.mousePosition.y - 2, cursorSizeX, cursorSizeY), Cursor);
		}
	}
}
