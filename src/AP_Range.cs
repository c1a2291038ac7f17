/*
 * Shows a projector circle of the Hero's remaining walking range, only while the player has the
 * turn in battle and the Hero is standing.
 */
using UnityEngine;

[System.Serializable]
public class AP_Range : MonoBehaviour {
	
	public GameObject battleObj;
	private Battle battleScript;

	//Who am I?
	public GameObject hero;
	private Hero heroScript;

	private Projector proj;
 
 	public void Start ()
 	{
		//What combat?
		battleObj = GameObject.Find("BATTLE");
		battleScript = battleObj.GetComponent("Battle") as Battle;
		
		//Am I someone?
		
		hero = GameObject.Find("Hero");
		heroScript = hero.GetComponent("Hero") as Hero;
		
		proj = (Projector) GetComponent(typeof(Projector));
	
		proj.enabled = false;
 		
 	}
 	
 	public void Update ()
 	{
 		if (battleScript.battle && battleScript.my_turn && !heroScript.walk) 
 		{
 			proj.enabled = true;
 			// The radius is (curAP + 1) steps with a 5% margin.
 			proj.orthographicSize = 1.05f*(heroScript.curAP + 1) * Combat.APstep;
 		
 		}
 		  else proj.enabled = false;
 	}
 }
