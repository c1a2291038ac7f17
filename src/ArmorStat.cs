/*
 * Keeps a static table from armor name to a pair of integers, filled in Awake and read through
 * getArmor. The table is shared by every instance, and a repeated Awake overwrites the same keys
 * rather than adding duplicates.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ArmorStat : MonoBehaviour
{	
	[System.NonSerialized]
	public static Dictionary<string, int[]> a = new Dictionary<string, int[]>();
	public virtual void Awake ()
	{
		a["forteron"] = new int[2]{10, 90};
		a["forteronR"] = new int[2]{2, 10};
		a["forteronL"] = new int[2]{2, 10};
		a["hoodie"] = new int[2]{0, 2};
		a["scapuR"] = new int[2]{1, 6};
		a["XL"] = new int[2]{9, 16};
		a["fashist"] = new int[2]{7, 13};
		a["Bob"] = new int[2]{4, 5};
		a["moto"] = new int[2]{4, 10};
		a["hoodieO"] = new int[2]{1, 1};
		a["hoodieO2"] = new int[2]{1, 1};
		a["cowboy"] = new int[2]{1, 1};
		a["cap1"] = new int[2]{1, 1};
		a["cap2"] = new int[2]{1, 1};
		a["cap3"] = new int[2]{1, 1};
		a["hockey"] = new int[2]{3, 10};
		a["hockeyBlue"] = new int[2]{3, 7};
		a["gas1"] = new int[2]{1, 3};
		a["gas2"] = new int[2]{2, 3};
		
		
	}

	/// <summary>
	/// Throws KeyNotFoundException for an unknown name, or for any name before some instance has
	/// run Awake.
	/// </summary>
	public static int[] getArmor(string armor)
	{
		return a[armor];
	}
}
