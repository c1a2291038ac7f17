/*
 * Checks what the player sees beyond walking: the text, cursors and balloons drawn on the HUD, the
 * keys for day and night, flashlight and quality, and the animated scenery and smoke prefabs.
 * Screen output comes from the screen command and the draw log Host.drawn.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HudAndSceneryTests : Play {
	/// <summary>
	/// GameObject.Find returns only active objects, so objects that the D and F keys switch off are
	/// found by name in Host.Objects instead; it returns null when none matches.
	/// </summary>
	static GameObject Any(string name) {
		foreach (GameObject g in Host.Objects) if (g.name == name) return g;
		return null;
	}

	[Fact]
	public void The_HUD_follows_the_game_its_button_reloads_and_the_cursors_and_balloons_show() {
		string screen = Run("screen");
		foreach (string text in new[] { "\"30 / 30\"", "\"14 / 14\"", "\"0 / 120\"", "\"cursor_normal\"" }) Assert.Contains(text, screen);
		MeetTheGunner();
		screen = Run("hover 0 20", "screen");
		foreach (string text in new[] { "\"4 / 116\"", "\"cursor_battle\"", "\"!\"" }) Assert.Contains(text, screen);
		Transform balloon = Get<AI>("Gunner").bal;
		Vector3 over = Camera.main.WorldToScreenPoint(balloon.position + Vector3.up * 0.75f);
		// The balloon's text is drawn 0.75 above it in screen space, with y flipped because GUI
		// rects count from the top of the screen.
		Assert.Contains(new KeyValuePair<string, Rect>("!", new Rect(over.x, Screen.height - over.y, 20, 20)), Host.drawn);
		Assert.Equal((Camera.main.transform.position - balloon.position).normalized, balloon.forward);
		Run("key Space", "wait 0.1");
		Assert.Contains(Host.drawn, d => d.Key == "cursor_wait" && d.Value.width == 64);
		Hero before = hero;
		// Clicking the HUD button at 20 70 must swap in a new hero and leave battle mode.
		Run("gui 20 70", "wait 0.1");
		Assert.NotSame(before, hero);
		Assert.False(battle.battle);
	}

	[Fact]
	public void D_turns_day_and_night_F_the_flashlight_and_equals_and_minus_step_the_quality_within_0_to_5() {
		GameObject sun = Any("_SUN"), moon = Any("_MOON"), lamp = Any("Lamp"), flash = Any("_FLASH");
		Run("key D");
		Assert.Equal(new[] { false, true, true }, new[] { sun.activeSelf, moon.activeSelf, lamp.activeSelf });
		Assert.Equal(new Color(0, 0, 0), RenderSettings.ambientLight);
		Run("key F");
		Assert.True(flash.activeSelf);
		Run("key D");
		Assert.Equal(new[] { true, false, false, false }, new[] { sun.activeSelf, moon.activeSelf, lamp.activeSelf, flash.activeSelf });
		Assert.Equal(new Color(0.42f, 0.42f, 0.42f), RenderSettings.ambientLight);
		Run("key F", "key F");
		Assert.False(flash.activeSelf);
		// Three Equals steps reach the top level of 5, and six Minus steps, one more than 5 needs,
		// show the floor at 0.
		Run("key Equals", "key Equals", "key Equals");
		Assert.Equal(5, QualitySettings.GetQualityLevel());
		for (int i = 0; i < 6; i++) Run("key Minus");
		Assert.Equal(0, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void The_scenery_flickers_bobs_sways_spins_waves_warms_up_smokes_and_idles() {
		Run("wait 1.5");
		Assert.True(Get<Animation>("Idler").IsPlaying("_idle"));
		Run("key D");
		var intensities = new HashSet<float>();
		Transform buoy = GameObject.Find("Buoy").transform, body = GameObject.Find("Body").transform, fan = GameObject.Find("Fan").transform;
		Quaternion fanAt = fan.rotation;
		// Thirty 0.1 s steps at night sample the lamp's flicker, while the buoy and body must stay
		// within 0.04 of their rest.
		for (int i = 0; i < 30; i++) {
			Run("wait 0.1");
			intensities.Add(GameObject.Find("Lamp").light.intensity);
			Assert.InRange(buoy.position.y, -0.04f, 0.04f);
			Assert.InRange(body.eulerAngles.y, 89.96f, 90.04f);
		}
		Assert.True(intensities.Count > 5);
		foreach (float intensity in intensities) Assert.InRange(intensity, 0.55f, 1);
		Assert.NotEqual(0, buoy.position.y);
		Assert.NotEqual(90, body.eulerAngles.y);
		Assert.NotEqual(fanAt, fan.rotation);
		TerrainData grass = Terrain.activeTerrain.terrainData;
		Assert.Equal(new[] { 0.5f, 0.1f, 0.5f }, new[] { grass.wavingGrassSpeed, grass.wavingGrassAmount, grass.wavingGrassStrength });
		Assert.Equal(Color.white, grass.wavingGrassTint);
		Assert.Equal(10, Get<ParticleEmitter>("Fire").simulatedTime);
		GameObject smoke = (GameObject)Object.Instantiate(Resources.Load("Weapons/smokeSaw"), Vector3.zero, Quaternion.identity);
		GameObject pistolSmoke = (GameObject)Object.Instantiate(Resources.Load("Weapons/smoke_pistol"), Vector3.zero, Quaternion.identity);
		// Timings from the spawn: the pistol smoke emits at 0.5 s, and the saw smoke still emits
		// at 0.9 s but stops by 1.1 s. At 3.4 s only the pistol smoke is destroyed, and the saw
		// smoke is gone by 3.6 s.
		Run("wait 0.5");
		Assert.True(pistolSmoke.GetComponent<ParticleEmitter>().emit);
		Run("wait 0.4");
		Assert.True(smoke.GetComponent<ParticleEmitter>().emit);
		Run("wait 0.2");
		Assert.False(smoke.GetComponent<ParticleEmitter>().emit);
		Run("wait 2.3");
		Assert.False(pistolSmoke);
		Assert.True(smoke);
		Run("wait 0.2");
		Assert.False(smoke);
	}
}
