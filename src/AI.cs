/*
 * Runs one computer-controlled creature, from idle patrol through enemy detection to turn-based
 * combat paid for with action points. Start caches components, clan and weapon stats, then starts
 * the Patrol and CheckStalling coroutines. Each frame, Update plays the evade pose, runs
 * BattleMode during this creature's turn, holds still in battle, or scans for enemies outside
 * battle. EnemyFound sets battle and joins Battle through AddMember. Fight starts a turn toward
 * the nearest enemy, BattleMode spends points by distance walked and attacks in range, and EndTurn
 * refills points.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class AI : MonoBehaviour {

	public Transform Balloon;

	public int my_clan;

	/// <summary>
	/// Patrol stops the creature once the agent's remaining distance drops below a quarter of
	/// min_distance.
	/// </summary>
	public float speed=1.2f, min_distance = 1;
	
	/// <summary>
	/// Range in seconds that Patrol waits before sending the creature to its next point.
	/// </summary>
	public float min_stay_time = 3, max_stay_time = 10;
	
	/// <summary>
	/// Centre of the patrol area: the spawn position from Start, or the Hero's position on each
	/// patrol step when satellite is set.
	/// </summary>
	public Vector3 craddle;

	/// <summary>
	/// Radius of the patrol disc around craddle; a satellite also stays put while within areal +
	/// 0.2 of the Hero.
	/// </summary>
	public int areal = 12;
	
	/// <summary>
	/// Set in Start as PE/3 + 5 (PE 9 gives 8). It is the sight radius, a third of the FindEnemy
	/// search range, a quarter of the alarm hearing range and the alarm scatter radius.
	/// </summary>
	private float perception;
	
	public AudioClip mp3Found,mp3Death,mp3Hit;
	
	/// <summary>
	/// Set once an enemy is spotted; it stops the Patrol loop and the LookForEnemy scans.
	/// </summary>
	public bool battle;
	
	private NavMeshAgent agent;
	
	/// <summary>
	/// Set by Walk and cleared by Stop; CheckStalling compares it between checks.
	/// </summary>
	public bool walk;

	public List<GameObject> creatures; 

	public List<GameObject>	enemies;
	
	private GameObject battleObj;
	private Battle battleScript;
	/// <summary>
	/// Frame counter that lets LookForEnemy scan only on every 60th call.
	/// </summary>
	private int lookDelay;
	
	/// <summary>
	/// Walls tagged "Nopasaran", whose layer isVisible switches around its linecast.
	/// </summary>
	public List<GameObject> walls;
	public LayerMask allButCreatures = -1073741825;
	public GUI_Balloon say;
	
	public Transform bal;
	
	//TURNS-----------
	public bool myTurn;
	
	/// <summary>
	/// Full action points per turn, read from Combat.getAP in Start.
	/// </summary>
	private int AP = 90;   
	/// <summary>
	/// Points left this turn, recomputed from distance walked in BattleMode and refilled by
	/// EndTurn.
	/// </summary>
	public int curAP;
	
	/// <summary>
	/// Position sampled on the previous BattleMode frame, so each frame adds only the new stretch
	/// to passed.
	/// </summary>
	public Vector3 startPoint;
	public float passed;
	
	public GameObject myEnemy;
	/// <summary>
	/// Weapon stat 0 divided by 10, e.g. 15 gives an attack range of 1.5 units.
	/// </summary>
	private float attack_distance;
	/// <summary>
	/// Point cost of one attack; the turn ends once fewer points than this remain.
	/// </summary>
	private int attack_AP;
	/// <summary>
	/// True from the start of an attack swing until the clip passes 0.5 seconds and the hit is
	/// applied.
	/// </summary>
	public bool attacking;
	
	public float attack_speed = 1.0f;
	public string attackClip;
	
	public int HP;

	//ragdoll
	public Ragdoll2 body;
	
	//Weapon
	private Equip equipScript;
	/// <summary>
	/// Weapon name read once in Start and passed to damage calls, while other lookups read
	/// equipScript.currentWeapon each time.
	/// </summary>
	private string currentWeapon;
	
	public bool satellite;
	/// <summary>
	/// Set by an attacker when Combat.evade succeeds; the next Damage call misses and clears it.
	/// </summary>
	public bool evade;
 
    // Use this for initialization
	public void Start () {

		agent = GetComponent<NavMeshAgent>();

		// The spawn point becomes the patrol centre.
		craddle= transform.position;


		// Every creature needs a Clan component; my_clan must be set before FindCreatures, which
		// filters enemies by it.
		Clan clanScript = gameObject.GetComponent("Clan") as Clan;


		my_clan = clanScript.clan;
		FindCreatures();
		
		// A scene object named BATTLE with a Battle component is required.
		battleObj = GameObject.Find("BATTLE");
		battleScript = battleObj.GetComponent("Battle") as Battle;
		
		walls = new List<GameObject>(GameObject.FindGameObjectsWithTag("Nopasaran"));

		//ragdoll
		body = gameObject.GetComponent("Ragdoll2") as Ragdoll2;

		//instantiate baloon
		bal =  Instantiate(Balloon, transform.position, transform.rotation) as Transform;
		// Parenting makes the message balloon follow the creature.
		bal.transform.parent = gameObject.transform; 
		
		//Parent the balloon to the victim so it moves
		
		//Access to GUI_Balloon Script
		//Great for making sounds, showing messages etc
		say = bal.GetComponent(typeof(GUI_Balloon)) as GUI_Balloon;
		
		
		// Color text, depending on clan
		if (my_clan != 0) say.style.normal.textColor = say.c3; else say.style.normal.textColor = say.c1;
		
		equipScript = gameObject.GetComponent("Equip") as Equip;


		//TURNS--------
		
		AP = (int) Combat.getAP(gameObject);
		
		HP = Combat.getHP(gameObject);
		perception = clanScript.PE/3 + 5;
		//Weapon
		currentWeapon = equipScript.currentWeapon;
		// Stat 1 is the attack point cost; clip entry 1 names the attack animation, whose "0"
		// variant is the weapon's rest pose.
		attack_distance = WeaponStat.getWeapon(currentWeapon)[0]/10f;
		attack_AP = WeaponStat.getWeapon(currentWeapon)[1];
		attackClip = WeaponStat.getWeaponClip(equipScript.currentWeapon)[1];
		
		//attack speed
		animation[attackClip + "0"].speed = 0.5f;
		animation[attackClip].speed = attack_speed;
		animation.CrossFade("_idle");
		
		//Our Points of Action
		curAP = AP;
		
		//Start command
		StartCoroutine(Patrol());
		// Both coroutines run for the life of the component.
		StartCoroutine(CheckStalling());
	}

	public void FindCreatures () {

		// The creature itself is in creatures but never in enemies, since its clan equals my_clan.
		// Each tagged Creature must carry a Clan component.
		creatures.Clear();
		enemies.Clear();
		creatures = new List<GameObject>(GameObject.FindGameObjectsWithTag("Creature"));
		foreach (GameObject other  in creatures)
		{
			Clan clanScript = other.GetComponent("Clan") as Clan;
			if (clanScript.clan != my_clan) enemies.Add(other);
		}
	}
	
	// make soldier step aside to allow other get through
	public IEnumerator CheckStalling () {
		Vector3 oldPosition = transform.position;
		bool oldState = walk;
		while (true)
		{
			// Every 0.3 seconds a creature that has a path, is not attacking, kept its walk state
			// and moved under 0.05 units counts as stuck. It ends its turn, steps 0.1 units back
			// and turns by a random yaw so others can pass.
			if (!animation.IsPlaying(attackClip) && agent.hasPath && oldState == walk && Vector3.Distance(oldPosition,transform.position) < 0.05f)
			{
			 	EndTurn();
			 	Stop();
				 transform.position += Vector3.back*0.1f;
				 transform.Rotate(0, Random.Range(-45,45), 0);
			}
			oldPosition = transform.position;
			oldState = walk;
			yield return new WaitForSeconds(0.3f);
			
		}
	}
	
	// Update is called once per frame
	public void Update () {
		
		// While flagged to evade and waiting out another's turn, only the evade pose plays.
		if (evade && !myTurn && battle && !attacking)
		{
			if (animation) animation.CrossFade("_evade");
		}
		else{
		
		
			// BattleMode runs only during this creature's turn; in battle otherwise the agent is
			// halted every frame.
			if (myTurn) BattleMode();
		
			if (battle)
			{
				if (!myTurn)
				{
					Stop();
				
				}
			}
			else
			{
				LookForEnemy();
			}
		}
	}
	
	
	public void Say( string txt, float delay ) //That's battle message
	{
		
			// The balloon is lifted 1.2 units above the creature before the text shows for delay
			// seconds.
			bal.position = transform.TransformPoint(Vector3.up*1.2f);
			StartCoroutine(say.Word(txt,delay));
			
		
		
	}
	
	
	//Damage
	public void Damage(int hit, GameObject attacker, string currentWeapon)
	{
		// update list of neighbours for my attacker
		FindCreatures();
		// Refreshes targets around the attacker; if no enemy is in range FindEnemy leaves battle.
		FindEnemy();
		
		// A pending evade absorbs the whole hit and is used up.
		if (evade) 
		{
			Say("Aha!", 2);
			
			evade = false;
			battleScript.Sound("miss",1);
			return;
		}
		if (animation) animation.CrossFade("_hit", 0);

		Say("-"+hit,2);

		HP-=hit;

		// Clip entry 2 is the weapon type: "saw" hits play no impact sound and "blow" hits leave
		// no blood.
		string weaponClip = WeaponStat.getWeaponClip(currentWeapon)[2];
		if (weaponClip !="saw") battleScript.Sound(WeaponStat.getWeaponClip(currentWeapon)[2],1);
		
		if (weaponClip !="blow") equipScript.BloodSplat();
		
		// The hurt sound plays only for hits above a quarter of full HP: with 40 full HP, hits of
		// 11 or more.
		if (HP > 0 && hit > Combat.getHP(gameObject)/4) AudioSource.PlayClipAtPoint(mp3Hit,transform.position);
		if (HP <= 0) 
		{
			AudioSource.PlayClipAtPoint(mp3Death,transform.position);
			if (bal.gameObject) Destroy(bal.gameObject, 2);
			equipScript.WeaponOff();
			body.On(attacker);
			battleScript.RemoveMember(gameObject);
			gameObject.tag = "Untagged";
			myTurn = false;
			Destroy(gameObject.GetComponent("AI"));
			Destroy(gameObject.GetComponent("Animation"));
			Destroy(gameObject.GetComponent("CharacterController"));
			Destroy(gameObject.GetComponent("Clan"));
			Destroy(gameObject.GetComponent("NavMeshAgent"));
			
		}
		
	}
	
		///FIGHT

	public void Fight()
	{
		// Starts this creature's turn after refreshing the enemy list and nearest target.
		evade = false;
		FindCreatures();
		FindEnemy();
		if (!myEnemy) 
		{
			// With no enemy in reach, FindEnemy has already cleared battle, so patrol resumes with
			// agent movement unfrozen.
			battleScript.RemoveMember(gameObject);
			equipScript.WeaponOff();
			agent.updatePosition = true;
			StartCoroutine(Patrol());
			return;
		}
		agent.SetDestination(myEnemy.transform.position);
		startPoint = transform.position;
		passed = 0;
		// In Unity a higher avoidancePriority is less important, so the acting creature gives way;
		// EndTurn sets 49 and patrol uses 55 to 75.
		agent.avoidancePriority=99;
		myTurn = true;
		Walk();		
	}
	
	
	public void FindEnemy()
	{
		// Keeps the closest enemy within three times perception, shrinking dist to each better
		// match.
		float dist = perception * 3;

		foreach (GameObject other  in enemies)
		{
			
			
			if (Vector3.Distance(transform.position,other.transform.position) < dist) {
				myEnemy = other;
				dist = Vector3.Distance(transform.position,other.transform.position);
			}
		}
		
		
		// With no target or an empty enemy list, the creature leaves battle and stops.
		if (myEnemy && enemies.Count != 0) return;
			myTurn = false;
			battle = false;
			Stop();
			return;
	}
	
	public void BattleMode()
	{
		// Attack clears myEnemy, so a target is found again on the next frame.
		if (!(bool) myEnemy) 
		{
			FindCreatures();
			FindEnemy();
		}
		
		//turn if moving
		if (agent.hasPath && !animation.IsPlaying(attackClip)) 
		{
			if (attackClip =="_arifle") animation.CrossFade("_arifleWalk"); else animation.CrossFade("_walk");
		}		
		//сoment route if opponent in sight
		if (animation.IsPlaying(attackClip) || attacking) 
		{
			// During a swing the agent stops moving the body, which turns to face the target on
			// the horizontal plane.
			agent.updatePosition = false;
			if (myEnemy) transform.LookAt( new Vector3( myEnemy.transform.position.x, gameObject.transform.position.y,myEnemy.transform.position.z));
		}		
		else agent.updatePosition = true;
		
		//Evading
		
		if (evade) 
		{
			if (animation) animation.CrossFade("_evade");
			agent.updatePosition = false;
			
		}
		if (attacking) //attack animation
		{
			animation.CrossFade(attackClip);
			// The hit lands once the attack clip has played for 0.5 seconds.
			if (animation[attackClip].time > 0.5f) 
			{
				attacking = false;
				
				if (myEnemy) Attack(myEnemy);
			}
			
			agent.updatePosition = false;
		}
		else
		{
			
			if (myEnemy) agent.SetDestination(myEnemy.transform.position);
			
			passed += Vector3.Distance(startPoint, transform.position);
			startPoint = transform.position;
			
			// Distance walked is turned into spent points: with APstep 0.5, walking 10 units from
			// 90 leaves 70.
			curAP = (int) (AP - Mathf.Round(passed/Combat.APstep));
			if (curAP< attack_AP) EndTurn();
			else
			{
				if (!animation.IsPlaying(attackClip) && myEnemy && agent.hasPath && Vector3.Distance(myEnemy.transform.position, transform.position) <= attack_distance)
				{
					// Without line of sight the creature keeps walking toward the target.
					if (!isVisible(myEnemy)) return;
					string weaponType = WeaponStat.getWeaponClip(equipScript.currentWeapon)[2];

					if (weaponType == "saw")
					{
						equipScript.Smoke();
						battleScript.Sound(weaponType,1);
					}	
					attacking = true;
				float dist = WeaponStat.getWeapon(equipScript.currentWeapon)[0];
					 // For weapons whose raw range is within Combat.distantAttack, a passed
					 // Combat.evade check flags the target so its next Damage misses.
					 if (dist <= Combat.distantAttack && Combat.evade(gameObject, myEnemy))
					 {
						 if (myEnemy.name == "Hero")
						 {
							 Hero heroScript = (myEnemy.GetComponent("Hero") as Hero);
							 if (heroScript) heroScript.evade = true;
						 } 
						 else 
						 {
							 AI aiScript = myEnemy.GetComponent("AI") as AI;
							if (aiScript) aiScript.evade = true;
						 }
					 }
					// Stop clears the path but keeps myEnemy because attacking is already set.
					Stop();
					
				}
			}
		}
		
	}
	
	
	
	public void Attack(GameObject enemy)
	{
		if (!enemy) return;
		// The attack's point cost is added as distance, so the next BattleMode subtracts exactly
		// attack_AP.
		passed += attack_AP * Combat.APstep;

		string weaponClip = WeaponStat.getWeaponClip(equipScript.currentWeapon)[2];
		bool shot = false;

		if (weaponClip=="pistol" || weaponClip=="rifle") 
		{
			// Only pistols and rifles can miss; Combat.miss returns true on a miss, and muzzle
			// smoke shows only on a hit.
			shot = Combat.miss(gameObject,myEnemy,equipScript.currentWeapon);  //shooting - calculate miss chance
			if (!shot) equipScript.SmokeShot(); //shooting effect
		}

		if (shot) battleScript.Sound("bullet_miss",1); //puffing to sounds
		else
		{
			int damage =  Combat.getDamage(gameObject,enemy,currentWeapon);

			if (enemy.name == "Hero") 
			{
			
				Hero heroScript = enemy.GetComponent("Hero") as Hero;
				heroScript.Damage(damage,gameObject,currentWeapon);
			}
			else
			{
				AI enemyScript= enemy.GetComponent("AI") as AI;
				if (enemyScript) enemyScript.Damage(damage,gameObject,currentWeapon);
			}
		}


		// Clearing the target makes BattleMode look for the nearest enemy again.
		myEnemy = null;
		
		
		animation.CrossFade(attackClip + "0",1);
	}
	
	//CHOICE-------------------
	

	
	public void Stop() //Stop!
	{
		
		evade = false;
		walk = false;
		agent.ResetPath();
		// In battle the resting pose is the weapon's "0" clip, otherwise the plain idle.
		if (battle) animation.CrossFade (attackClip+"0", 0.87f);
		else animation.CrossFade ("_idle");
		// Mid-attack the target is kept so BattleMode can still apply the hit.
		if (!attacking) myEnemy = null;
		
	}
	
	public void EndTurn()
	{
		Stop();
		myTurn = false;
		curAP = AP;
		passed = 0;
		agent.avoidancePriority=49;
		attacking = false;
	}
	
		//some time after BEHAVIOR ------------------firsr check
	public void LookForEnemy()
	{
		lookDelay++;
		// Scans only on every 60th call to save work.
		if (lookDelay < 60) return;
		
		lookDelay = 0;
		
		FindCreatures(); // delay for optimization
		
		foreach (GameObject enemy in enemies)
		{
			float multiplier = 1;
			// A running Hero and an active global battle each raise the range by 1.5, so together
			// 2.25 times perception.
			if (enemy.name == "Hero" && Battle.player_run) multiplier *=1.5f;
			if (battleScript.battle) multiplier *= 1.5f;
			if (!battle) ListenAlarm();
			// The sight circle is centred 0.7 times perception ahead: with perception 8 it reaches
			// 13.6 units forward but 2.4 behind.
			if (Vector3.Distance(transform.TransformPoint(Vector3.forward*perception*0.7f), enemy.transform.position) < perception*multiplier) if (isVisible(enemy))
			{	
				StartCoroutine(EnemyFound(enemy));
			}
		}
	}
	
	public bool isVisible(GameObject enemy)
	{
		bool result = false;
		// Listed walls on layer 2 are moved to layer 5 for the cast and moved back after it.
		MakeWallsOpaque(2,5);
		Vector3 gun = gameObject.transform.TransformPoint(Vector3.up*1); //raycast origin (gun level)
		// The end point is the enemy's point one unit up, moved 0.5 units toward this creature.
		Vector3 myposition = Vector3.MoveTowards(enemy.transform.TransformPoint(Vector3.up*1), gameObject.transform.TransformPoint(Vector3.up*1), 0.5f);
		
		RaycastHit hit = new RaycastHit();
		if (!Physics.Linecast(gun, myposition, out hit, allButCreatures.value)) result = true;
		
		MakeWallsOpaque(5,2);
		
		return result;
	}
	
	public void ListenAlarm()
	{
		// Only reacts during an active global battle with a raised alarm within four times
		// perception.
		if (!battleScript.battle || !battleScript.alarm || Vector3.Distance(transform.position, battleScript.alarmPos) >= perception*4) return;
		Vector2 newPosition = Random.insideUnitCircle*perception;
		Vector3 nextTarget = new Vector3();
		nextTarget.x = battleScript.alarmPos.x + newPosition.x;
		nextTarget.z = battleScript.alarmPos.z + newPosition.y;
		nextTarget.y = 0;
		Walk();
		agent.SetDestination(nextTarget);
		
	}
	
	//FIRST AGGRO
	public IEnumerator EnemyFound( GameObject enemy)
	{
		transform.LookAt(new Vector3(enemy.transform.position.x, gameObject.transform.position.y, enemy.transform.position.z));
		
		Say("!",3);

		
		
		// battle is set before Stop so Stop picks the weapon pose and the Patrol loop exits.
		battle = true;
		Stop();
		if (battleScript.battle) 
		{
			// If a battle is already running the creature reacts after a random delay, with a
			// one-in-five chance of the found sound.
			yield return new WaitForSeconds(Random.Range(0.5f,2));
			if (Random.Range(0f,5f) < 1)AudioSource.PlayClipAtPoint(mp3Found,transform.position);
		}
		else AudioSource.PlayClipAtPoint(mp3Found,transform.position);
		
		
		// The enemy may have been destroyed during the wait, so it is checked before joining the
		// battle.
		if (enemy)StartCoroutine(battleScript.AddMember(gameObject,enemy));

	}
	
	public void MakeWallsOpaque(int from, int to) 
	{
		foreach (GameObject wall in walls) 
		{
			if (wall.layer == from) wall.layer = to;
		}
	}
	
	
	//Patrol ------------------------------
	public IEnumerator Patrol()
	{
		
		while (!battle)
		{
			if (battle) print("no patrol in battle!!!");
			
			// When idle with no path, a point is picked, the creature waits, then the point is set
			// unless battle began, a path appeared, or a satellite is already near the Hero.
			if (!walk) if (!agent.hasPath)
			{
				
				
				// Non-satellites keep 100, which passes the check unless areal reaches 99.8.
				float distanceToHero = 100;
				if (satellite) 
				{
					GameObject hObj = GameObject.Find("Hero");
					craddle = hObj.transform.position;
					distanceToHero = Vector3.Distance(hObj.transform.position, gameObject.transform.position);
				}
				
				Vector2 newPosition = Random.insideUnitCircle* areal;
				Vector3 nextTarget = new Vector3();
				nextTarget.x = craddle.x + newPosition.x;
				nextTarget.z = craddle.z + newPosition.y;
				nextTarget.y = transform.position.y;
				Stop();
				yield return new WaitForSeconds(Random.Range(min_stay_time,max_stay_time));
				
				if (!battle && !agent.hasPath && distanceToHero > areal + 0.2f) agent.SetDestination(nextTarget);
			
			} 
			else 
			{
				// A path set while idle starts walking, with a random priority so patrollers avoid
				// each other unevenly.
				agent.avoidancePriority=Random.Range(55,60);
				Walk();
			}	
			else
			{
				// Arrival counts within a quarter of min_distance, e.g. 0.25 units for 1.
				if (agent.hasPath) if (agent.remainingDistance < min_distance/4) 
				{
					Stop();
					agent.avoidancePriority= Random.Range(65,75);
				}
			}			
			// Waits one frame between checks.
			yield return null;
		}	
	}
	
	
	//STAY-----------------------------
	public void Walk()
	{
		
		if (attackClip =="_arifle" && battle) animation.CrossFade("_arifleWalk"); else animation.CrossFade("_walk");
		
		animation["_walk"].speed =1;
	
		// Agent speed is fixed at 1.2 whatever the speed field holds.
		agent.speed = 1.2f;
		
		walk = true;
		
	}
}
