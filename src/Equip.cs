/*
 * Builds a creature's visible equipment by loading prefabs by name from Resources and parenting
 * each copy to its mount transform, and tracks ammunition for the current weapon. Awake equips
 * body, right and left armor and the helmet; the weapon only appears when WeaponOn is called, and
 * WeaponOn also reloads. WeaponStat entry 0 decides the weapon kind: above Combat.distantAttack it
 * is ranged and uses holder and bullets, otherwise it is melee and ignores ammo. Entry 5 is the
 * holder capacity used by reloadWeapon.
 */
using UnityEngine;

[System.Serializable]
public class Equip : MonoBehaviour {

	public Transform mount;
	private GameObject weapon;
	public string currentWeapon;
	
	public Transform mountArmor;
	private GameObject armor;
	public string currentArmor;
	public Transform mountArmorR;
	private GameObject armorR;
	public string currentArmorR;
	public Transform mountArmorL;
	private GameObject armorL;
	public string currentArmorL;
	
	public Transform mountHelmet;
	private GameObject helmet;
	public string currentHelmet;
	
	public int bullets = 120;	// Total ammos
	public int holder	= 0;	// Ammo in holder
	
	public void Awake()
	{
		ArmorOn();
		ArmorROn();
		ArmorLOn();
		HelmetOn();
	}
	
	public bool ammoInHolder()
	{
		bool inHolder = false;

		// At or below distantAttack the weapon is melee, so it reports ready even with an empty
		// holder.
		if( WeaponStat.getWeapon( currentWeapon )[0] <= Combat.distantAttack ) // Close Melee Weapons are not effected by ammo count
			inHolder = true;
		else if( holder > 0)
			inHolder = true;
		
		return inHolder;
	}
	
	public void ammoDeduct()
	{
		// Takes one round from the holder only; the bullets reserve is not touched here.
		holder--;
	}
	
	public bool reloadWeapon()
	{
		int r;
		// Runs only for ranged weapons with a reserve left, so melee or empty-reserve calls return
		// false and leave holder as it was.
		if( WeaponStat.getWeapon( currentWeapon )[0] > Combat.distantAttack && bullets > 0) // No need to reload close melee attacks
		{
			// With capacity 12 and 120 bullets, holder becomes 12 and bullets 108; with 5 bullets
			// left, holder becomes 5 and bullets 0.
			if( bullets >= WeaponStat.getWeapon( currentWeapon )[5] ) // Fully 
				holder = WeaponStat.getWeapon( currentWeapon )[5];
			else // PARTIALLY reload
				holder = bullets;
		
			bullets -= holder;
			r = 1;
		}
		else
			r = 0; 
		return r != 0;
	}
	
	public void WeaponOn()
	{
		if( string.IsNullOrEmpty( currentWeapon ) ) return; // SKIP
		// The old instance is destroyed first, so calling WeaponOn again replaces the model
		// instead of stacking a second one.
		WeaponOff();
		GameObject obj = Resources.Load("Weapons/"+ currentWeapon) as GameObject;
		// The copy spawns at the mount's pose and is then parented so it moves with the mount.
		weapon = (GameObject)Instantiate (obj, mount.transform.position, mount.transform.rotation);
		weapon.transform.parent = mount;
		// Each time the weapon is drawn the holder is refilled from the bullets reserve.
		reloadWeapon(); //Load bullets
	}	
	public void WeaponOff()
	{
		if (weapon) Destroy (weapon);	
	}
	
	public void ArmorOn()
	{
		if( string.IsNullOrEmpty( currentArmor ) ) return; // SKIP
		// Same pattern as the weapon: skip when the name is empty, remove the old copy, then spawn
		// and parent a new one.
		ArmorOff();
		GameObject obj 	= Resources.Load("Armor/"+ currentArmor) as GameObject;
		armor		= (GameObject)Instantiate (obj, mountArmor.transform.position, mountArmor.transform.rotation);
		armor.transform.parent = mountArmor;
	}	
	public void ArmorOff()
	{
		if (armor) Destroy (armor);		
	}	
	
	public void ArmorROn()
	{
		if( string.IsNullOrEmpty( currentArmorR ) ) return; // SKIP
		ArmorROff();
		GameObject obj = Resources.Load("Armor/"+ currentArmorR) as GameObject;
		armorR = (GameObject)Instantiate (obj, mountArmorR.transform.position, mountArmorR.transform.rotation);
		armorR.transform.parent = mountArmorR;
	}	
	
	public void ArmorLOff()
	{
		if (armorL) Destroy (armorL);	
	}	
	public void ArmorLOn()
	{
		if( string.IsNullOrEmpty( currentArmorL ) ) return; // SKIP
		ArmorLOff();
		GameObject obj = Resources.Load("Armor/"+ currentArmorL) as GameObject;
		armorL = (GameObject)Instantiate (obj, mountArmorL.transform.position, mountArmorL.transform.rotation);
		armorL.transform.parent = mountArmorL;
	}		
	public void ArmorROff()
	{
		if (armorR) Destroy (armorR);	
	}	
	
	public void HelmetOn()		
	{
		if( string.IsNullOrEmpty( currentHelmet ) ) return; // SKIP
		HelmetOff();
		// Helmet prefabs come from the Helmets folder, while all armor pieces load from Armor.
		GameObject obj = Resources.Load("Helmets/"+ currentHelmet) as GameObject;
		helmet 		= (GameObject)Instantiate (obj, mountHelmet.transform.position, mountHelmet.transform.rotation);		
		helmet.transform.parent = mountHelmet;
	}	
	public void HelmetOff()
	{
		if (helmet) Destroy (helmet);	
	}	
	
	public void Smoke() // Muzzle Smoke for Flamethrower
	{
		GameObject obj = Resources.Load("Weapons/smokeSaw") as GameObject;
		// Needs a weapon instance; the smoke is parented to it and placed 0.3 forward along its
		// local z.
		GameObject go = (GameObject)Instantiate (obj, weapon.transform.position, weapon.transform.rotation);
		go.transform.parent = weapon.transform;
		go.transform.localPosition = new Vector3(0, 0, 0.3f);	// Back of the weapon
	}	
			
	public void SmokeShot()	// Projectile and Tracer Smokes for all weapons
	{
		// The smoke prefab name ends with entry 2 of the current weapon's clip data.
		GameObject obj = Resources.Load("Weapons/smoke_" + WeaponStat.getWeaponClip( currentWeapon )[2]) as GameObject;
		GameObject go = (GameObject)Instantiate (obj, transform.position, transform.rotation);
		// Translate uses the smoke's own axes, so it moves 1 up and 0.6 forward relative to its
		// rotation.
		go.transform.Translate( new Vector3(0, 1.0f, 0.6f) ); // Go up a little
	}	
	
	public void BloodSplat()
	{
		GameObject obj = Resources.Load("BloodSplat") as GameObject;
		// The splat spawns at the helmet mount but is not parented, so it stays where it was
		// created.
		GameObject go = (GameObject)Instantiate (obj, mountHelmet.transform.position, mountHelmet.transform.rotation);
	}	
}
