using UnityEngine;

[System.Serializable]
public class Combat : MonoBehaviour {

	[System.NonSerialized]
	public static float APstep			= 0.25f;		// In seconds, To convert CP (combat points) to Seconds
	[System.NonSerialized]
	public static int APinventory		= 7;			// Inventory access for 7 CP cost in combat
	[System.NonSerialized]
	public static float distantAttack	= 20.0f; 		// Distance of total weapon range

	/// <summary>
	/// The division is integer division before Floor, so AG 5 gives 12 + 2 = 14 AP.
	/// </summary>
	public static float getAP(GameObject user)
	{
		Clan uScript = user.GetComponent("Clan") as Clan;	
		return 12 + Mathf.Floor( (uScript.AG / 2)  );
	}
	
	/// <summary>
	/// With default stats (HT 5, ST 5, lvl 0) this is 15 + 10 + 5 = 30. Each level adds 2 + HT/2,
	/// using integer division, so 4 per level here.
	/// </summary>
	public static int getHP(GameObject user)
	{
		Clan uScript = user.GetComponent("Clan") as Clan;		
		return 15 + 2 * (uScript.HT) + uScript.ST + uScript.lvl * (2 + (uScript.HT / 2));
	}	
	
	public static int getDamage(GameObject attacker, GameObject defender, string weapon) // Final number returned is the real life damage	
	{
		Clan aScript = attacker.GetComponent("Clan") as Clan;
		
		int strBonus = aScript.ST - 5;		// Subtract 5 to Building SPECIAL strength points
		if( ( strBonus ) < 1 ) strBonus = 1;		// If dude is a weakling = no bonus //////// DOES NOT TAKE ACCOUNT PENALTIES
		
		// Weapons whose range entry is above distantAttack count as ranged and get no strength
		// bonus, as a weakling.
		if( WeaponStat.getWeapon( weapon )[0] > distantAttack ) strBonus = 1; // Not a real close vs close attack = no bonus
		
		// The integer Random.Range excludes its upper bound, so the top of the range is dmax +
		// strBonus - 1.
		int dmg = Random.Range( WeaponStat.getWeapon( weapon )[2], WeaponStat.getWeapon( weapon )[3] + strBonus ); // From WeaponClip.js 0 = distance 1 = acc 2 = dmin 3 = dmax // strength points = damage bonus
		// Luck impact
		float critical = ( (Random.Range(0, 10) >= 1) ? 1 : (Random.Range(1.5f, 3.0f))) ; // CRITICAL HIT depends on LUCK
		int armor	= 0;
		Equip dScript = defender.GetComponent("Equip") as Equip;
		if( !string.IsNullOrEmpty( dScript.currentArmor ) )
			armor	+= ArmorStat.getArmor( dScript.currentArmor )[0]; // Body Armor
		if( !string.IsNullOrEmpty( dScript.currentArmorR ) )
			armor	+= ArmorStat.getArmor( dScript.currentArmorR )[0]; // Right Armor
		if( !string.IsNullOrEmpty( dScript.currentArmorL ) )
			armor 	+= ArmorStat.getArmor( dScript.currentArmorL )[0]; // Left Armor
		if( !string.IsNullOrEmpty( dScript.currentHelmet ) )
			armor 	+= ArmorStat.getArmor( dScript.currentHelmet )[0]; // Helmet
			
		// Armor values add up as percentage points. For example, 10 damage against 30 armor gives
		// 7; armor of 100 or more gives 0 or less.
		return (int)Mathf.Round( dmg * critical * (100 - armor) / 100);	// Sum armors as a % .... so if you are full naked dmg = dmg :)
	}	

	public static bool evade( GameObject attacker, GameObject defender ) 
	{
		Clan aScript = attacker.GetComponent("Clan") as Clan;	// Attcker
		Clan uScript = defender.GetComponent("Clan") as Clan;		// Defender
		
		bool evade 	= false;
		// A flat 1-in-4 chance; the attributes read above do not affect it.
		if( Random.Range(0, 4) < 1 )
			evade = true;
			
		return evade;
	}
	
	public static bool miss( GameObject attacker, GameObject defender, string weapon ) 
	{
		bool miss 	= false;
		// The roll runs 0..99 and misses at or above the chance, so a chance of 0 always misses and
		// 95 misses on 95 to 99.
		if( Random.Range(0, 100) >= getChance( attacker, defender, weapon ) ) 
			miss = true;
		return miss;		
	}
	
	public static int getChance( GameObject attacker, GameObject defender, string weapon ) // Get % chance to hit
	{
		Clan aScript = attacker.GetComponent("Clan") as Clan;	// Attcker
		Clan uScript = defender.GetComponent("Clan") as Clan;		// Defender
		
		int chance;
		float dstAttacker = Vector3.Distance(attacker.transform.position, defender.transform.position);
		// The max distance is weapon range / 5. For example, range 50 gives 10 units.
		float dstMax		= 2 * WeaponStat.getWeapon(weapon)[0] / 10f;
		if( dstAttacker > dstMax )  return 0; 		//Not even in range
			
			// PE 5 at half the max distance gives 2 * 10 * 2 = 40%. Values at point-blank are
			// capped below.
			chance	= (int)Mathf.Round( 2 * (aScript.PE + 5) * ( dstMax ) / dstAttacker );	// ChanceToHit formula ( (Perception + 5) * WeaponRange ) / TargetDistance
			chance 	= Mathf.Clamp( chance, 0, 95 );	// Hit chance cannot be superior to 95% or less than 0%

		return chance;
	}
	
}
