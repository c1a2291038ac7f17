using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Battle : MonoBehaviour {
	
	public bool battle    								= false;	// Is a combat going?
	public bool my_turn								= false;	// Is it the player who's gotta play?
	public List<GameObject> members;									// Everyone is in battle gotta be in this list
	public Vector3 alarmPos;								// Position of alarm when fight starts
	public bool alarm									= false;	// Stops everything for 1 second when alarm goes on
	[System.NonSerialized]
	public static bool player_run					= false;	// Player gonna run
	
	public GameObject hero					 			= null;
	public Hero heroScript								= null;
	public Equip equipScript							= null;
	
	public AudioClip mp3_swamp;
	public AudioClip mp3_raid;
	private AudioSource audio1							= null;
	private AudioSource audio2							= null;
	private float audioTransTime							= 6.0f;	
			
	public void Awake()
	{
		audio1 = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		audio1.clip = mp3_swamp;	//swamp
		audio1.loop = true;

		audio2 = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		audio2.clip = mp3_raid;	//raid
		audio2.loop = true;
		
		audio1.Play();
	}
	
	/// <summary>
	/// Runs the battle loop: a player phase, a short pause, then an enemy phase at
	/// Settings.combatSpeed. The loop exits once battle goes false, so AddMember restarts this
	/// coroutine when a fight begins.
	/// </summary>
	public IEnumerator Start()
	{
		hero = GameObject.Find("Hero");
		heroScript = hero.GetComponent("Hero") as Hero;
		equipScript = hero.GetComponent("Equip") as Equip;
		
		while( battle )
		{
			yield return StartCoroutine( PlayerChoice() );
			yield return new WaitForSeconds (0.5f);
			// Time scale is raised only for the enemy phase and set back to 1 afterwards, so the
			// player phase always runs at normal speed.
			Time.timeScale = Settings.combatSpeed;
			yield return StartCoroutine( EnemyChoice() );
			Time.timeScale = 1.0f;
		}
	}	
	
	/// <summary>
	/// Fades a1 out and a2 in over duration seconds. a1 is forced to full volume first, so v0 is
	/// always 1; with a 6 second duration each source's volume moves about a sixth per second.
	/// </summary>
	public IEnumerator CrossFade(AudioSource a1, AudioSource a2, float duration) 
	{
         a1.volume = 1;
         var v0 = a1.volume;
		 a2.Play();
         for(float t = 0.0f; t < 1.0f;) 
         {
             // Clamp01 makes the last step land exactly on 1, which ends the loop with a1 silent
             // and a2 at full volume.
             t = Mathf.Clamp01(t + Time.deltaTime / duration);
             a1.volume = (1 - t)*v0;
             a2.volume = t*v0;
             yield return null;
         }
    }
	
	public void Sound(string file, float volume)
	{
		AudioClip audio_effect = Resources.Load("Weapons/"+ file) as AudioClip;	
		audio.PlayOneShot(audio_effect, volume);	
	}
	
	/// <summary>
	/// Registers both sides of a detection and arms the creature. The hero is never put in members;
	/// it is driven by the player phase instead.
	/// </summary>
	public IEnumerator AddMember(GameObject creature, GameObject prey)	//Called when creature detected a prey and pass its location
	{
		if( !members.Contains(creature)  && creature.name != "Hero" ) // If creature not already in the list = add it
			members.Add(creature);
		if( !members.Contains(prey)  && prey.name != "Hero") // If prey is not already in the list = add it
			members.Add(prey);
		
		alarmPos = prey.transform.position;
		
		var eS = creature.GetComponent("Equip") as Equip; //Equip any gun the culp may have LAST MINUTE HOW COOL IS THIS
		eS.WeaponOn();
		
		// The alarm pause, battle loop and music fade happen only for the first detection; later
		// detections just add members and arm weapons.
		if( battle ) yield break;
		equipScript.WeaponOn();
		battle = true;
		alarm = true;
		
		// Battle is already true when this wait starts, so further detections during it return
		// early at the check above.
		yield return new WaitForSeconds(1);
		
		alarm = false;
		StartCoroutine( Start() ); // Same as StartCorotine("Start") but safe !
		StartCoroutine( CrossFade(audio1, audio2, audioTransTime) );
	}
	
	public IEnumerator PlayerChoice() 
	{
		my_turn = true;	// Start the player phase.
		heroScript.startPoint = hero.transform.position; //We log the hero postion in case he's gonna run
		heroScript.evade = false;
		
		while( my_turn  )
				yield return null;	// Hold everything until player's ready.
	}
	
	public IEnumerator EnemyChoice() 
	{		 
		// Works on a copy because RemoveMember can change members during the loop.
		GameObject[] inBattle = members.ToArray(); // Creatures in battle
		foreach(GameObject obj in inBattle)
			if(obj)
			{
				AI cScript = obj.GetComponent("AI") as AI; // Get AI in battle, Remove from battle if no AI.
				if( cScript ) cScript.Fight();
				else this.RemoveMember( obj ); // If no more AI script means creature is dead or unconscious = remove from battle
				// In FalloutMode enemies act one at a time, each waiting for the previous one to
				// finish its turn.
				if( Settings.FalloutMode && cScript ) while( cScript.myTurn ) yield return null;
			}
		
		while( !my_turn ) // Hold everything until all combatants are ready.
		{
			bool allDone = true;
			// Polls every frame until no AI still has myTurn set, and drops members that have lost
			// their AI or are destroyed.
			foreach(GameObject obj in members.ToArray())
			{
				AI cS = obj ? obj.GetComponent("AI") as AI : null;
				if( cS ) // Get AI in battle, Remove from battle if no AI.
				{
					if( cS.myTurn ) allDone = false;
				}
				 else
					this.RemoveMember( obj ); // If no more AI script means creature is dead or unconscious = remove from battle
			}
			if( allDone ) my_turn = true;	// Fall out of the while loop and start a player phase.
			yield return null;
		}

		yield return new WaitForSeconds(0.3f);	// Delays new combat/player phase to let them watch the previous phase.
		
	}	
		
	public void RemoveMember(GameObject creature) // Remove dead or unconscious
	{
		if( members.Contains(creature)  ) // If creature in  list - remove it
		members.Remove(creature);
	}	
		
	/// <summary>
	/// The battle ends when no member with an AI has a clan other than 0. An empty members list
	/// also ends it.
	/// </summary>
	public void CheckEnemies() // Check if there still some enemies left
	{			
		var isOK 	= false;
		AI uScript;
		GameObject uO;
		foreach(GameObject obj in members.ToArray())
			if( obj )
			{
				 uScript = obj.GetComponent("AI") as AI;
				if( uScript ) // Get AI in battle, Remove from battle if no AI.
				{
					if( uScript.my_clan != 0 ) isOK = true;	// Clan 0 is player
				}
				 else
					this.RemoveMember( obj ); // If no script means creature is dead or unconscious = remove from battle
			}
		if( !isOK ) // No member left! End of battle
		{
			battle 		= false;
			my_turn 	= false;			
			equipScript.WeaponOff();
			heroScript.Stop();
			// Fades from the battle track back to the exploration track.
			StartCoroutine( CrossFade(audio2, audio1, audioTransTime) );
		}
	}
}
