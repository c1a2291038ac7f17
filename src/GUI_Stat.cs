/*
 * Draws the hero's status line with Unity's immediate-mode GUI: current over starting HP, current
 * over total AP, and Equip's holder over bullets, plus a button that reloads the current level.
 * Start finds the object named Hero once and caches its Hero and Equip components. OnGUI then
 * reads their live fields through ShowHint on every GUI event.
 */
using UnityEngine;

[System.Serializable]
public class GUI_Stat : MonoBehaviour {
public string HP0;
public GameObject hero;
public Hero heroScript;
public Equip equipScript;
public  GUIStyle HPrestStyle ;
 public  GUIStyle AmmoStyle ;
public  Color c1  =   Color.green ;
public  Color c2  =   Color.white ;
public  Color c3  =   Color.white ;
 public Color c4     =  new Color(0, 1, 1, 0.1f) ;


public void Start (){
hero    =   GameObject. Find ("Hero") ;
if ( hero ){
heroScript	=	hero.GetComponent("Hero") as Hero;
equipScript	=	hero.GetComponent("Equip") as Equip;
// Read only here, so the label's second number stays at the HP Combat reported at Start.
HP0    =   Combat. getHP(hero). ToString() ;
}
HPrestStyle.normal.textColor  =   c3 ;
AmmoStyle.normal.textColor  =   c1 ;
}

public void OnGUI () {
 	   ShowHint () ;
	   if (  GUI. Button ( new Rect ( 10 ,  60 ,  120 ,  20 ),  "reload level" ))
  Application . LoadLevel (Application . loadedLevel) ;	
}

public void ShowHint () {
int    X   =   12  ;
int    Y   =   12 ;
// With no Hero object found at Start, only the reload button is drawn.
if ( hero ){
 GUI.  TextField ( new Rect ( X , Y ,  20 ,  20 ),  heroScript . HP . ToString () +" / " + HP0 , HPrestStyle) ;
 GUI.  TextField ( new Rect ( X + 100 , Y ,  20 ,  20 ),  heroScript.curAP . ToString () +" / " + heroScript.AP , HPrestStyle) ;
 GUI.  TextField ( new Rect ( X + 200 , Y ,  20 ,  20 ),  equipScript.holder. ToString () +" / " + equipScript.bullets , AmmoStyle) ;
}
}

public void Main (){
}
}
