/*
 * Maps keyboard input to scene settings. D swaps between day (sun, grey ambient) and night (moon,
 * lamps, black ambient), F toggles the flashlight object, = and - step the quality level, keys 1–6
 * pick a weapon on the Hero and R reloads it. Start finds the hero, lights, lamps and flashlight
 * by name or tag, and Update polls key releases each frame.
 */
using UnityEngine;

public class LightSettings : MonoBehaviour {
	/// <summary>
	/// The D branch flips day_mode only after switching the objects, so inside that branch it still
	/// holds the old mode.
	/// </summary>
	private bool day_mode = true;
	private bool flash_mode = false;
	private GameObject sun;
	private GameObject moon;
	private GameObject[] lamps;
	private GameObject[] waters;
	private GameObject flash;
	private Color ambientDayColor = new Color(0.42f, 0.42f, 0.42f);
	private Color ambientNightColor = new Color(0f, 0f, 0f);
	private bool toggleAA = false;
	public GameObject hero;
	public Equip es;
	public Hero hs;
	public Water waterScript;
	
	public void Start()
	{
		hero = GameObject.Find("Hero");
		es = hero.GetComponent("Equip") as Equip;
		hs = hero.GetComponent("Hero") as Hero;
		sun = GameObject.Find("_SUN");
		moon = GameObject.Find("_MOON");
		lamps = GameObject.FindGameObjectsWithTag("Lamp");
		waters = GameObject.FindGameObjectsWithTag("Blue");
		flash = GameObject.Find("_FLASH");
		// Sun, moon and flash are optional and are skipped if not found; lamps may be empty.
		if (sun) sun.SetActive(day_mode);
		if (moon) moon.SetActive(!day_mode);
		foreach (GameObject ua in lamps)
			ua.SetActive(!day_mode);
		if (flash) flash.SetActive(flash_mode);
		RenderSettings.ambientLight = ambientDayColor;
		
	}
	
	public void Update()
	{
		//change day to night:
		if (Input.GetKeyUp(KeyCode.D))
		{
			if (sun) sun.SetActive(!day_mode);
			if (moon) moon.SetActive(day_mode);
			foreach (GameObject ua in lamps)
				ua.SetActive(day_mode);
			if (day_mode) RenderSettings.ambientLight = ambientNightColor;
			else {
				RenderSettings.ambientLight = ambientDayColor;
				if (flash)
				{
					// Going back to day also turns the flashlight off.
					flash_mode = false;
					flash.SetActive(flash_mode);
				}
			}
			day_mode = !day_mode;
		}
		

		if (Input.GetKeyUp(KeyCode.F))
		{ 
			if (flash)
			{
				flash_mode = !flash_mode;
				flash.SetActive(flash_mode);
			}
		}
	

		//shadows quality:
		
		
		
		if (Input.GetKeyUp(KeyCode.Equals))  {
			int quality =  QualitySettings.GetQualityLevel();
			// Steps one level up, stopping at 5; from 5 or above nothing changes.
			if(quality == 0) QualitySettings.SetQualityLevel(1);
			else if(quality == 1) QualitySettings.SetQualityLevel(2);
			else if(quality == 2) QualitySettings.SetQualityLevel(3);
			else if(quality == 3) QualitySettings.SetQualityLevel(4);
			else if(quality == 4) QualitySettings.SetQualityLevel(5);
		}
		
		if (Input.GetKeyUp(KeyCode.Minus))  {
			int quality =  QualitySettings.GetQualityLevel();
			// Steps one level down, stopping at 0.
			if(quality == 1) QualitySettings.SetQualityLevel(0);
			else if(quality == 2) QualitySettings.SetQualityLevel(1);
			else if(quality == 3) QualitySettings.SetQualityLevel(2);
			else if(quality == 4) QualitySettings.SetQualityLevel(3);
			else if(quality == 5) QualitySettings.SetQualityLevel(4);				
		}
		
		
		if ( Input.GetKeyUp (KeyCode.Alpha1) ){
			{
				// Weapons are chosen by string name on the Hero component.
				hs.changeWeapon("fist");
			}
		}
		if ( Input.GetKeyUp (KeyCode.Alpha2) ){
			{
				hs.changeWeapon("machete");
			}	
		}
		if ( Input.GetKeyUp (KeyCode.Alpha3) ){
			{
				hs.changeWeapon("pistolCall");
			}	
		}
		if ( Input.GetKeyUp (KeyCode.Alpha4) ){
			{
				hs.changeWeapon("droboGun");
			}	
		}
		if ( Input.GetKeyUp (KeyCode.Alpha5) ){
			{
				hs.changeWeapon("colaColada");
			}	
		}
		if ( Input.GetKeyUp (KeyCode.Alpha6) ){
			{
				hs.changeWeapon("lBeaver");
			}	
		}
		
		if ( Input.GetKeyUp (KeyCode.R) ){
			{
				hs.reloadWeapon();
			}	
		}
		
	}
}
