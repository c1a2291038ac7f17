/*
 * Drives the player character with the mouse. Clicking ground moves it through a NavMeshAgent, and
 * clicking a creature starts a battle, shows a hint or begins an attack. Update sends each frame
 * to PeaceMode, or to BattleMode while Battle.battle is set. BattleMode charges action points by
 * distance walked and ends the turn when fewer than 2 remain. GetDestiny is the shared raycast
 * step: it turns the mouse position into a ground point and fills creatureHint for a hovered
 * creature. Attack and Damage resolve hits through Combat and WeaponStat, and a coroutine nudges
 * the hero whenever it stalls while walking.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Hero : MonoBehaviour {
public Transform Balloon ;
public float     min_distance  =   1  ;
private NavMeshAgent agent ;
	
public bool       walk     ;
public bool       run      ;

public AudioClip mp3Death ;
public AudioClip mp3Hit ;

public GameObject battleObj;
private Battle    battleScript ;
public  GameObject GUI_hint ;
private GUI_Hint  GUI_hint_script;
private  string   creatureHint ;
public GUI_Balloon     say ;
public Transform bal ;

public int       AP;
public int       curAP;
public int       preAP ;
public float     APath ;
public Vector3   startPoint;
/// <summary>
/// Distance walked this turn, plus AP spent on actions converted to distance (AP times
/// Combat.APstep); curAP is recomputed from it as AP minus passed/APstep, rounded.
/// </summary>
public float     passed;

public GameObject myEnemy;
public float      attack_distance;   
public int       attack_AP; 
public bool       attacking;
public string     attackClip ;


public int   	HP;
         	        
public Ragdoll2      body;
public bool          dead;
private Equip           equipScript;
public  bool        evade ;
 public  List<GameObject>     walls ; 
/// <summary>
/// Layer mask for the line of sight test in isVisible.
/// </summary>
public  LayerMask  allButCreatures = -1073741825 ;
public AudioClip mp3Reload ;

/// <summary>
/// Order matters: BATTLE and HGUI must exist and Equip must be fetched before the weapon stats are
/// read, and SetStat must run before curAP is set from AP.
/// </summary>
public void Start (){
agent       =   this. GetComponent < NavMeshAgent >() ;
battleObj    =   GameObject. Find  ("BATTLE" );
battleScript    =      battleObj.GetComponent( "Battle") as Battle;  
walls   =   new List<GameObject>(GameObject .FindGameObjectsWithTag("Nopasaran"));  
GUI_hint    =   GameObject .  Find ("HGUI" ); 
GUI_hint_script   =  GUI_hint.GetComponent("GUI_Hint") as GUI_Hint;
body    =   gameObject .   GetComponent("Ragdoll2") as Ragdoll2 ; 
bal    =      Instantiate (Balloon ,  this.transform.TransformPoint(Vector3.up*1.5f) , transform.rotation) as Transform  ;
say    =   (GUI_Balloon) bal .   GetComponent(typeof(GUI_Balloon)) ;
say.style.normal.textColor   =   say.c1 ;
equipScript   =  gameObject.GetComponent("Equip") as Equip;
startPoint      =  transform . position ;
SetStat () ;
// Element 0 of the weapon array is divided by 10 to get the attack distance (150 gives 15 units)
// and is also compared with Combat.distantAttack to tell firearms from melee; element 1 is the AP
// cost.
attack_distance   =  WeaponStat.getWeapon(equipScript.currentWeapon)[0]/ 10f  ;
attack_AP         =  WeaponStat . getWeapon(equipScript.currentWeapon)[1] ;
attackClip        =  WeaponStat . getWeaponClip(equipScript.currentWeapon)[1] ; 
// The clip with a trailing "0" is the battle stance that Stop and Attack cross-fade back to; it
// plays at half speed.
animation[attackClip+"0"] .   speed      =   0.5f ;
animation.CrossFade (  "_idle" )  ;
curAP  =  AP;
StartCoroutine(CheckStalling() ) ;
}

/// <summary>
/// Switching needs at least Combat.APinventory AP left. The cost goes into passed only during
/// battle, so curAP drops on a later BattleMode recompute.
/// </summary>
public void changeWeapon(string weapon) {                            
if (curAP >= Combat.APinventory ) {                                
         equipScript.currentWeapon   =   weapon ;
         attack_AP   =  WeaponStat . getWeapon(equipScript.currentWeapon)[1] ;
         attackClip  =  WeaponStat . getWeaponClip(equipScript.currentWeapon)[1] ; 
         attack_distance   =  WeaponStat.getWeapon(equipScript.currentWeapon)[0] / 10f  ; 
		    if (battleScript.battle) {
		    	equipScript.WeaponOn();                
		    	animation.CrossFade ( attackClip+"0") ;
		    	passed+= Combat.APinventory* Combat.APstep;
		       }
                 
                 }
}

public void reloadWeapon() {                            
if (curAP >= Combat.APinventory ) {                                
		    // If Equip refuses the reload, no AP is charged and no sound plays.
		    if (!equipScript.reloadWeapon()) return ; 
		    if (battleScript.battle) passed+= Combat.APinventory* Combat.APstep;
		    AudioSource.PlayClipAtPoint(mp3Reload,transform.position);
		    }
}

public void SetStat () {
AP    =   (int) Combat.getAP(this.gameObject)  ;
HP    =   Combat.getHP(this.gameObject)  ;
}

public void Say (string txt, float delay) {
bal.position  =  transform.TransformPoint(Vector3.up*1.2f);
StartCoroutine( say.Word(txt , delay) );
}



public void Update () {
// Releasing the left button clears evade before the dead check. While evade holds and no attack
// runs, the evade animation replaces both modes.
if ( Input. GetMouseButtonUp(0)) evade=false;	
if  (dead) return ;
if (evade  && !attacking )
   animation .   CrossFade ( "_evade") ; else 
if  (battleScript.battle)
      BattleMode() ;
    else 
      PeaceMode() ;
}

public void SetPower (int power) {
// Unity treats lower avoidance priorities as more important; the hero uses 99 while moving in its
// turn and 49 after EndTurn.
agent.avoidancePriority = power  ;
}

public void BattleMode() {
Vector3          destiny ;
Vector3[]        corners_a =  null ;
NavMeshPath path ;
float l ;
int  s = 0 ;

if ( !battleScript.my_turn ) {
   Stop () ;
   // Resetting startPoint keeps movement made outside the hero's turn from being charged to
   // passed.
   startPoint   =   this.transform.position ;
   return ;
   }

if (attacking ) {
   transform.LookAt( new  Vector3(myEnemy.transform.position.x,
                                  this.gameObject.transform.position.y,
                                  myEnemy.transform.position.z) );
   animation.CrossFade ( attackClip ) ;
   // Once the attack clip passes 0.5 s, attacking is cleared, so Attack fires once per attack.
   if (animation[attackClip].time > 0.5f)  {
   		attacking = false  ; 
		Attack(myEnemy) ; 
   }
 return ;
 }
   if (Input.GetKeyUp(KeyCode.Space)) {
   EndTurn() ;
   return ;
   }
   
  destiny      =	 GetDestiny(false) ;
 // A locked enemy overrides the mouse point, so the hero paths straight toward it.
 if (  myEnemy  ) destiny  =  myEnemy.transform.position ;
if (!walk && destiny !=  this.transform.position) {                 
	    path    =   new  NavMeshPath() ;	    
		agent.CalculatePath(destiny ,   path) ;
		corners_a     =   path.corners ;                           
		l    =   PathDistance(corners_a) ;					
		// The AP cost of the planned route: a path 7.4 long with APstep 2 gives 3.7, rounded to 4.
		// A cost of 0 returns early and skips the AP update below.
		s   =   (int) Mathf.Round(l /Combat.APstep) ;
		if (s == 0) return ;
}
		
// Hovering a creature shows its text. Otherwise a route shows the path and its cost, coloured c2
// when it exceeds curAP.
if  ( creatureHint != string.Empty ) {
GUI_hint_script.displayHint  =  true ; 
GUI_hint_script.displayPath  =  false ; 
GUI_hint_script.txt     =  creatureHint ;
} else 
  if (!walk  && destiny != this.transform.position) {
      GUI_hint_script.displayHint  =  true ; 
      GUI_hint_script.displayPath  =  true ; 
 	  GUI_hint_script.pathCorners  =  corners_a  ; 
      if (s  >  curAP   )
      	  GUI_hint_script.APrestStyle.normal.textColor =  GUI_hint_script.c2 ;  else
      	  GUI_hint_script.APrestStyle.normal.textColor =  GUI_hint_script.c1 ;  
  	  GUI_hint_script.txt     =  s.ToString() ;
	  } else {
	  GUI_hint_script.displayHint  =  false ; 
      GUI_hint_script.displayPath  =  false ; 
	  }

// Hovering a creature with an empty holder only refreshes AP and may end the turn; nothing else is
// taken from this frame.
if  ( !equipScript.ammoInHolder()  &&  creatureHint.Length > 0   ) {
    curAP   =    (int)(AP   -   Mathf.Round(passed/Combat.APstep)) ;
    if (curAP<2) EndTurn();
    return ;
	}
	
if (Input.GetMouseButtonUp(0) )  {
    // Clicks are ignored while an attack plays, while a path is still being computed, or while
    // already walking.
    if  (animation.IsPlaying(attackClip) ) return ;
 	SetPower(99) ;
 	if (agent.pathPending) return ;
	if (walk ) return ;
		
	if  (destiny  != this.transform.position) { 		
		agent.SetDestination(destiny) ;
		startPoint	   =     transform.position ;
		// The predicted AP left after the move, clamped at 0.
		preAP         =     Mathf.Clamp(curAP - s, 0 , curAP)  ;
	  }	 
	}

if  (agent.hasPath) {                                
     Walk () ;
     walk = true ;
	 }

// The frame's movement is added and startPoint advanced. For example, AP 10, passed 7.4 and APstep
// 1 give 10 - 7 = 3.
passed       +=    Vector3.Distance(startPoint , transform.position) ;
startPoint   =     transform.position ;
curAP         =    (int)(AP   -   Mathf.Round(passed/Combat.APstep)) ;	

if (curAP <2) {
    EndTurn() ;
    return ;
    }

// Arriving within a quarter of min_distance counts as done, and AP worth that quarter is added
// back; min_distance 1 with APstep 0.125 gives 2 AP.
if (!agent.pathPending && agent.hasPath && (agent.remainingDistance < min_distance/4) )  {
     curAP+=    (int) Mathf.Round(min_distance/4/Combat.APstep) ; 
     Stop () ;
      return ;
      }

       
// Melee attacks start here, because processEnemy only locks the target for melee. The hero stops
// once in range, attacking only if enough AP is left.
if (myEnemy && agent.hasPath  &&  (Vector3.Distance(myEnemy.transform.position,transform.position)<=attack_distance) ) {
  if (curAP >= attack_AP) {
  string   melee   =   WeaponStat.getWeaponClip(equipScript.currentWeapon)[2];
   if (melee  ==      "saw") {
   	   equipScript.Smoke() ;
   	   battleScript.Sound(melee,1) ;
   	   }
    attacking = true ; 
    
      
     // On a successful Combat.evade roll the enemy's AI evade flag is set.
     if  ( Combat. evade(this.gameObject, myEnemy) ) {   // Evade
     	AI  enemyAI = myEnemy.GetComponent("AI") as AI; 
     	if (enemyAI)  enemyAI.evade = true ;
         }
    }  // if (curAP >= attack_AP)
    Stop () ;    
  }         			
}

public void Attack (GameObject enemy) {

// The attack cost is charged as distance, so the next recompute lowers curAP by attack_AP.
passed+= attack_AP * Combat.APstep ;

AI  enemyAI = enemy.GetComponent("AI") as AI; 
bool useGun ;
useGun =    false ;
if   (WeaponStat.getWeapon(equipScript.currentWeapon)[0] > Combat.distantAttack ) {  // uses firearm
   equipScript.ammoDeduct() ;
   // useGun is true when the shot misses, either from Combat.miss or because isVisible finds the
   // target blocked; each firearm attack spends ammo either way.
   useGun =   Combat.miss(this.gameObject, myEnemy,equipScript.currentWeapon) ;  
   
   if (!useGun && !isVisible(enemy)) useGun = true;
   if (!useGun)  equipScript.SmokeShot() ;
   }   // uses firearm
   
if (useGun) battleScript.Sound("bullet_miss",1) ; else {
    int   hit  =  Combat.getDamage(this.gameObject, myEnemy,equipScript.currentWeapon) ;	
	enemyAI.Damage(hit , gameObject ,equipScript.currentWeapon) ;			
	
	}
 // Clearing the target ends the attack; the hero returns to the battle stance over 1 s.
 myEnemy = null ;
 animation.CrossFade ( attackClip+"0",  1) ; 
}

public   bool isVisible (GameObject enemy) {
bool res	=	false ;
   // Walls on layer 2 sit on layer 5 only for this linecast and are moved back right after it.
   MakeWallsOpaque(2 , 5);
     float   h   =   1 ;
   Vector3 p1  =   gameObject.transform.TransformPoint(Vector3.up*h) ;
   Vector3 enemy1  =   enemy.transform.TransformPoint(Vector3.up*h) ;
   // The line ends 0.5 units short of the enemy, 1 unit above both figures. The target counts as
   // visible when nothing in allButCreatures lies on it.
   Vector3 enemy0  =   Vector3.MoveTowards(enemy1, gameObject.transform.TransformPoint(Vector3.up*h),0.5f) ;   
   RaycastHit     hit = new RaycastHit();
   if (!Physics.Linecast(p1,enemy0, out hit,allButCreatures))   res	=	true;
	
   MakeWallsOpaque(5 , 2);
return res ;	
}

/// <summary>
/// Only walls found by tag at Start and currently on layer from are moved; all others keep their
/// layer.
/// </summary>
public void MakeWallsOpaque(int from, int to) {
GameObject  w1;
 foreach(GameObject w in walls) {
 	w1   =   w as  GameObject ;
 	if (w1.layer == from) {
		 w1.layer = to;
		 }	}	
}

/// <summary>
/// Returns the hero's own position when there is nothing to move to; callers compare with
/// transform.position to detect that. Starting a battle, or clicking a hostile farther than 15
/// units away outside battle, returns the zero vector.
/// </summary>
public Vector3 GetDestiny (bool click) {
Vector3 result      =   this . transform . position ;
RaycastHit    hit   =   new RaycastHit()                           ;
Ray           ray   =   Camera . main . ScreenPointToRay(Input . mousePosition);

if  (  Physics.Raycast(  ray, out hit)) {
     GameObject       enemy   =      hit.collider.gameObject ;
   
     if  (  enemy.tag ==     "Creature"  ) {
                   
        if (enemy.name!="Hero") {
        AI  enemyAI  =   enemy.GetComponent("AI") as AI ; 
        // The hint reads like "H: 12 / 20", current AI HP over Combat's HP for that creature.
        creatureHint    =   "H: " + enemyAI.HP.ToString() + " / " + Combat.getHP(enemy) ; 
        }
     	Clan    enemyClan    =   enemy.GetComponent("Clan") as Clan ;
     	// A clan other than 0 is hostile; holding the left button outside battle within 15 units
     	// makes that creature's AI start the encounter.
     	if (enemyClan.clan  !=  0) {      	        
 	             if   (   Input.GetMouseButton(0)  &&  !battleScript.battle   ) {   // BEGIN BATTLE  
 	             	if  ( Vector3.Distance(this.gameObject.transform.position,enemy.transform.position)>15 )   	            
     	              return   default(Vector3) ;
     	              
     	             AI targetAI  = enemy.GetComponent("AI") as AI;	              
     	              StartCoroutine(
     	              targetAI.EnemyFound(this.gameObject)) ;    
     	              return   default(Vector3) ;             
     	                        }  else    {  // ENEMY 
		 	         GUI_hint_script.APrestStyle.normal.textColor   = new Color(1.0f , 0.2f , 0 , 1.0f ) ;
				     if    (   WeaponStat.getWeapon(equipScript.currentWeapon)[0]     >    Combat.distantAttack   )          {											// uses firearm
                         if   (   !equipScript.ammoInHolder()  )        
     	                  { creatureHint    +=    "\nNo Ammo" ;    }  else    {				// take chance to shoot
                            int    chance =   Combat.getChance( this.gameObject  ,  enemy , equipScript.currentWeapon )    ;    
                      // The shot chance is forced to 0 when the line of sight test fails.
                      if  (  !isVisible(enemy)  )	chance =  0 ;
                          creatureHint    +=     "\n"  +   chance +    " %" ;
                          }   // take chance to shoot
         
                          }     // uses firearm
 
               // Holding the button in range with ammo, and not mid-attack, locks this enemy.
               if  (  Input.GetMouseButton(0)	&&    !animation.IsPlaying(attackClip)  && equipScript.ammoInHolder()  )
	             processEnemy(enemy) ;      
                } // ENEMY                                 
         }   else     { // found friends
	  // Clan 0 creatures are friends: the hint turns green, a PeaceMode click greets them, and the
	  // hero does not move.
	  GUI_hint_script.APrestStyle.normal.textColor   = new Color(0.4f , 1.0f , 0 , 1.0f ) ;
	              if   ( click ) processNPC () ;
	              return  result ; 
	              }
                }	 else
	             creatureHint = string.Empty;

// Clicks on Nopasaran or Water return the current position, so no move happens.
if (enemy.tag ==      "Nopasaran" ||
   enemy.tag ==      "Water" 		)     return  result ;
   
if (enemy.tag ==      "Door" )  {
   float H  = enemy.transform.position.y ;
   Vector3 H1  = hit.point ; 
   // For doors the target height is snapped to the door object's y.
   H1.y  =  H ;
   hit.point = H1 ;
   }

// Points within min_distance are ignored.
if  (   Vector3.Distance(hit.point ,  this.transform.position)   >  min_distance   )	            
      result     =      hit.point ;
}   // if     (Physics.Raycast)
return result ;           
} // GetDest

public   void processEnemy (GameObject enemy) {
  myEnemy = enemy ;
 // Melee only locks the target; BattleMode starts the swing once the hero is in range. Firearms
 // start at once if enough AP remains.
 if  (WeaponStat.getWeapon(equipScript.currentWeapon)[0]  <=   Combat.distantAttack ) {   // uses melee
      return ;
       }
 
 if ( curAP  >=  attack_AP   )
      attacking   = true ;
} // processEnemy


public   void Stop () {
   evade  =   false ;
   walk       =       false ;
   Battle.player_run      =       false ;
   run       =       false ;
    agent.ResetPath();
    // The target is kept while attacking so BattleMode can finish the swing.
    if  (!attacking) myEnemy	=	null;
     if  (battleScript.battle) 
		animation.CrossFade (  attackClip+"0",  0.87f) ; 
		  else animation.CrossFade ( "_idle" ); 
}

public void EndTurn () {

// Stop runs before my_turn is cleared. AP and passed are reset here, so the next turn starts full.
Stop () ;
battleScript.my_turn      =       false	;
curAP     =       AP ;
passed     =        0 ;
SetPower(49);

 GUI_hint_script.displayHint  =  false ; 
 GUI_hint_script.displayPath  =  false ;
 myEnemy       =        null	;
 battleScript.CheckEnemies();    
 attacking     =        false ;
}



public  void Damage(int hit ,  GameObject attacker , string currentWeapon) {
// An active evade absorbs one whole hit and is then cleared.
if (evade) {
evade = false;
Say("Aha!",2);
battleScript.Sound("miss",1) ;
} else {

if  (animation) animation.CrossFade ( "_hit" , 0) ;
Say( "-" +  hit.ToString() , 2) ;
HP    -=    hit ;
string sound  = WeaponStat.getWeaponClip(currentWeapon)[2]; 

if (sound !=  "saw") 
battleScript.Sound(WeaponStat.getWeaponClip(currentWeapon)[2] , 1) ;  // weapon sound
if  ( sound != "blow")
equipScript.BloodSplat() ;
 
// The hurt sound plays when the hero survives a hit above a quarter of full HP, for example a hit
// of 11 against 40 HP.
if (HP>0 && hit > Combat.getHP(this.gameObject)/4)
      AudioSource.PlayClipAtPoint(mp3Hit , this.transform.position);

// dead guards the death block so it runs once. Untagging takes the body out of Creature raycasts,
// and Update returns early from then on.
if (  !dead && HP <= 0  ) {
AudioSource.PlayClipAtPoint(mp3Death , this.transform.position);
 equipScript.WeaponOff ();
 body.On(attacker) ;                      
 battleScript.RemoveMember(gameObject);  
 gameObject.tag = "Untagged";
 curAP     =        0 ;
 dead   =   true ;
 Destroy ( gameObject.GetComponent("Animation") );
 Destroy ( gameObject.GetComponent("CharacterController") );
 Destroy ( gameObject.GetComponent("Clan") );
 Destroy ( gameObject.GetComponent("NavMeshAgent") );
 }
}

}

/// <summary>
/// Every 0.3 s, if the hero was walking at both checks yet moved under 0.1 units, it stops and is
/// pushed 0.1 units along world back. It is then turned by a random whole-degree yaw from -45 to
/// 44.
/// </summary>
public IEnumerator CheckStalling () {  // TROUBLESHOOTER
Vector3 oldPosition     =     transform.position ;
bool    oldState     =     walk ;
while ( true ) {

if ( walk  &&  	oldState   ==  walk  && 
     Vector3.Distance(  oldPosition ,     transform.position      ) < 0.1f  ) {
    Stop () ;
    transform.position     =     transform.position     +    Vector3.back  *    0.1f ; 
    transform.Rotate(0, Random.Range(-45,45),0) ;
}
oldPosition     =     transform.position ;
oldState     =     walk ;
yield return new WaitForSeconds(0.3f);
} //WHILE
} //CheckStalling


/// <summary>
/// Sums segment lengths from the current position through each corner; an empty array gives 0. From
/// (0,0,0) through (0,0,3) and (4,0,3) the result is 3 + 4 = 7.
/// </summary>
public float PathDistance (Vector3[] corners) {
float  distance = 0 ;
Vector3		start     =     transform.position;
for (var i =0 ; i <corners.Length;i++ ) {
  distance  +=     Vector3.Distance(start, corners[i]);
 start		= 	corners[i] ;
}
return distance ;
}

public void PeaceMode () {
Vector3  destiny = Vector3.zero ;

// Holding the button retargets every frame unless a creature is hovered.
if (Input.GetMouseButton(0) ) {
 if (agent.pathPending) return ;
 destiny  =      GetDestiny (true);
 if  ( !battleScript.battle  &&  (destiny !=   this.transform.position)   &&    creatureHint == string.Empty ) 
   agent.SetDestination(destiny);    // PeaceMode
 }
 
// Walk or run is chosen once, when a path begins: with min_distance 1, 8 units away walks and 12
// runs.
if  (agent.hasPath &&  !walk ) {
     var l  = Vector3.Distance(transform.position,agent.destination) ;
     if (l < min_distance*9 ) 
          Walk () ; 
          else
          Run () ;     
     walk = true ;
	 }
	 
	 if  (agent.hasPath  &&  (agent.remainingDistance < min_distance/4) ) 
     Stop () ;  
 
} // PeaceMode

public void myStats () {
}

public void processNPC () {
Say ("Hi!" , 2) ;
}

public void Walk () {
// In battle the automatic rifle clip uses its own walk animation.
if  (attackClip  ==  "_arifle"  && battleScript.battle)
 	animation.CrossFade("_arifleWalk") ; else
 	animation.CrossFade("_walk") ; 
agent.speed   =   1.8f ;
Battle. player_run      =       false ;
run       =       false ;
} // Walk

public void Run () {
animation . CrossFade ( "_jog" ) ;
agent. speed     =     3.6f ;
animation[ "_jog" ] . speed     =     1.4f ;
Battle  . player_run      =       true ;
run       =       true ;
} // Run

public void OnTriggerEnter (Collider other) {
// Running into a door trigger drops the hero to walking speed.
if   ( other. transform . gameObject . tag   ==   "Door"   &&  run) {
   Walk () ;
	}
   }


}
