/*
 * Holds two static tables filled in Awake and keyed by the same 21 weapon ids: w holds integer
 * stats, and a holds three strings per weapon, such as "Machete", "_ahand", "cut". getWeapon and
 * getWeaponClip only index these tables, so some instance must have run Awake first, and an
 * unknown id throws KeyNotFoundException. Both tables are shared by every instance and are
 * assigned by key, so a repeated Awake overwrites entries rather than duplicating them.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class WeaponStat : MonoBehaviour
{
	[System.NonSerialized]
	public static Dictionary<string,int[]> w = new Dictionary<string,int[]>();
	[System.NonSerialized]
	public static Dictionary<string,string[]> a = new Dictionary<string,string[]>();
	public virtual void Awake ()
	{{
		//MELEE
		w["fist"] = new int[5]{8,4,1,5,1};
		// Melee entries hold five integers and ranged entries hold six. A caller reading index 5
		// must know the weapon is ranged, or it gets an IndexOutOfRangeException.
		w["hammerSmall"] = new int[5]{9,5,3,6,15};
		w["machete"] = new int[5]{9,5,3,6,7};
		w["kukri"] = new int[5]{9,4,3,5,6};
		w["bat"] = new int[5]{9,5,5,8,10};
		w["hoe"] = new int[5]{10,6,4,9,30};
		w["axe"] = new int[5]{9,6,12,17,40};
		w["axeButcher"] = new int[5]{12,6,17,22,60};
		w["axeButcher0"] = new int[5]{12,5,17,22,60};
		w["aXL"] = new int[5]{12,5,17,22,60};
		w["masatoshi"] = new int[5]{14,5,23,28,40};
		w["wheel_club"] = new int[5]{14,8,15,30,90};
		w["hammer"] = new int[5]{14,7,20,25,75};
		w["littleBeaver"] = new int[5]{12,10,20,30,70};
		w["lBeaver"] = new int[5]{12,10,25,40,70};

		//RANGED
		w["pistolCall"] = new int[6]{28,7,4,8,15,4};
		w["droboGun"] = new int[6]{36,8,10,16,30,2};
		w["gecko"] = new int[6]{48,8,6,9,30,6};
		w["deathBreath"] = new int[6]{64,12,5,7,30,4};
		w["colaColada"] = new int[6]{75,12,7,9,30,5};
		w["moran"] = new int[6]{48,8,6,9,30,12};
		
		//name
		a["fist"] = new string[3]{"Fist","_apunch","blow"};
		a["hammerSmall"] = new string[3]{"Soviet Hammer","_ahand","blow"};
		a["machete"] = new string[3]{"Machete","_ahand","cut"};
		a["kukri"] = new string[3]{"Kukri","_ahand","cut"};
		a["bat"] = new string[3]{"Bat","_abat","blow"};
		a["hoe"] = new string[3]{"Hoe","_abat","blow"};
		a["axe"] = new string[3]{"Axe","_abat","cut"};
		a["axeButcher"] = new string[3]{"Bloody Mary","_abat","cut"};
		a["axeButcher0"] = new string[3]{"Fresh Meat0","_abat1","cut"};
		a["aXL"] = new string[3]{"Grim Brother","_abat1","cut"};
		a["masatoshi"] = new string[3]{"Katana Masatoshi","_abat","cut"};
		a["wheel_club"] = new string[3]{"Wheel club","_abat","blow"};
		a["hammer"] = new string[3]{"Big Hammer","_abat","blow"};
		a["littleBeaver"] = new string[3]{"Electric Saw","_abat","saw"};
		a["lBeaver"] = new string[3]{"Little Beaver","_abat","saw"};
		a["pistolCall"] = new string[3]{"Call of Wasteland","_apistol","pistol"};
		a["droboGun"] = new string[3]{"Drobo Gun","_arifle","rifle"};
		a["gecko"] = new string[3]{"Gecko","_arifle","rifle"};
		a["deathBreath"] = new string[3]{"Death Breath","_arifle","rifle"};
		a["colaColada"] = new string[3]{"Cola Colada","_arifle","rifle"};
		a["moran"] = new string[3]{"Moran","_arifle","rifle"};
		
		
	}}

	public static int[] getWeapon(string weapon)
	{
		return w[weapon];
	}
	
	/// <summary>
	/// Returns the string triple from a, not anything from w. Its third string sorts each weapon
	/// into blow, cut, saw, pistol or rifle.
	/// </summary>
	public static string[] getWeaponClip(string weapon)
	{
		return a[weapon];
	}
}
