/*
 * Checks the player's side of a turn-based battle: each test drives the scene with scripted
 * clicks, hovers, key presses and waits through Run, At and Until, then reads the battle flags,
 * the hero's action points, the weapon and its rounds, the hint text and the text those calls
 * return. The numbers tie together: the hero has 14 AP on a turn, each 0.25 units walked costs
 * one, and a shot or a weapon change in battle costs 7.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class BattleTests : Play {
	Equip equip { get { return Get<Equip>("Hero"); } }
	GUI_Hint hint { get { return Get<GUI_Hint>("HGUI"); } }

	[Fact]
	public void Walking_into_a_hostiles_sight_starts_the_battle_but_not_behind_the_wall() {
		// At a slant to the gunner, so that a sight line passes the hero's turned colliders obliquely.
		Run("click 1 13.4", "wait 5");
		Assert.False(battle.battle);
		// Run's text and Until's are joined so that the alarm sound counts whether it comes during
		// the click or during the wait.
		string heard = Run("click 2.5 16") + Until(() => battle.battle, 3);
		Assert.Contains("Gunner_found", heard);
		Assert.True(battle.alarm);
		Assert.Equal("!", Get<AI>("Gunner").say.txt);
		Assert.Equal(4, equip.holder);
		Assert.Equal(116, equip.bullets);
		Run("wait 1.1");
		Assert.False(battle.alarm);
		Assert.True(battle.my_turn);
		Run("wait 6");
		// Music() gives two values; here {0, 1}, the reverse of the {1, 0} checked once a battle
		// has ended.
		Assert.Equal(new float[] { 0, 1 }, Music());
	}

	[Fact]
	public void Pressing_a_hostile_within_15_units_starts_the_battle_and_farther_off_nothing() {
		At("press", "Raider");
		Run("wait 1");
		Assert.False(battle.battle);
		Run("click 8 0", "wait 3");
		At("press", "Raider");
		Assert.True(battle.battle);
		Assert.Equal("!", Get<AI>("Raider").say.txt);
	}

	[Fact]
	public void On_the_players_turn_a_hover_shows_the_cost_a_click_pays_the_walk_and_Space_or_low_AP_ends_it() {
		MeetTheGunner();
		Projector ring = Get<Projector>("AP_Range");
		Run("hover 0 13");
		// The hint shows the walk's AP cost, the distance over 0.25 rounded: a walk of 3.1 units
		// shows 12.
		Assert.Equal(Mathf.Round(Vector3.Distance(At("Hero"), new Vector3(0, 0, 13)) / 0.25f).ToString(), hint.txt);
		Assert.True(hint.displayPath);
		Assert.Equal(2, Get<LineRenderer>("HGUI").vertexCount);
		Assert.True(ring.enabled);
		// With 14 AP the ring spans 1.05 × (14 + 1) × 0.25 = 3.9375 units, the same formula
		// checked after the walk.
		Assert.Equal(1.05f * 15 * 0.25f, ring.orthographicSize, 3);
		Vector3 from = At("Hero");
		Run("click 0 13", "wait 2");
		Assert.Equal(14 - (int)Mathf.Round(Vector3.Distance(from, At("Hero")) / 0.25f), hero.curAP);
		Assert.Equal(1.05f * (hero.curAP + 1) * 0.25f, ring.orthographicSize, 3);
		Run("key Space");
		Assert.False(battle.my_turn);
		Until(() => battle.my_turn, 20);
		from = At("Hero");
		Run("click 0 8");
		Until(() => !battle.my_turn, 5);
		Assert.False(battle.my_turn);
		// 3 to 3.5 units is 12 to 14 AP, so the walk uses up the turn and ends it without Space.
		Assert.InRange(Vector3.Distance(from, At("Hero")), 3, 3.5f);
	}

	[Fact]
	public void A_shot_takes_a_round_and_its_AP_and_an_empty_holder_refuses_it() {
		MeetTheGunner();
		AI gunner = Get<AI>("Gunner");
		At("hover", "Raider");
		Assert.Equal("H: 30 / 30\n0 %", hint.txt);
		Run("hover 0 20");
		Assert.Equal("H: 30 / 30\n" + Combat.getChance(hero.gameObject, gunner.gameObject, "pistolCall") + " %", hint.txt);
		string heard = Run("click 0 20", "wait 1");
		Assert.Equal(3, equip.holder);
		// One shot: the holder drops from 4 to 3 and the AP from 14 to 7.
		Assert.Equal(7, hero.curAP);
		Assert.True(heard.Contains("bullet_miss") || gunner.say.txt == "-" + (30 - gunner.HP));
		for (int shots = 1; shots < 4; shots++) {
			Until(() => battle.my_turn && !hero.attacking, 20);
			Run("click 0 20", "wait 1");
		}
		Until(() => battle.my_turn, 20);
		Assert.Equal(0, equip.holder);
		Run("hover 0 20");
		Assert.EndsWith("No Ammo", hint.txt);
		Run("click 0 20", "wait 1");
		Assert.False(hero.attacking);
		// The refused shot cost nothing: the AP stay at the turn's full 14.
		Assert.Equal(14, hero.curAP);
	}

	[Fact]
	public void A_melee_strike_walks_into_range_and_hits_or_is_evaded() {
		AI raider = Get<AI>("Raider");
		Run("key Alpha2", "click 12 0", "wait 4", "click 17.5 0");
		Until(() => battle.my_turn, 10);
		string heard = At("click", "Raider") + Until(() => raider.HP < 30 || raider.say.txt == "Aha!", 5);
		Assert.InRange(Vector3.Distance(At("Hero"), At("Raider")), 0, 0.9f);
		if (raider.say.txt == "Aha!") Assert.Contains("miss", heard);
		else Assert.Equal("-" + (30 - raider.HP), raider.say.txt);
	}

	[Fact]
	public void Keys_take_the_six_weapons_R_reloads_a_gun_and_in_battle_each_costs_7_AP() {
		string[] weapons = { "fist", "machete", "pistolCall", "droboGun", "colaColada", "lBeaver" };
		for (int i = 0; i < 6; i++) {
			Run("key Alpha" + (i + 1));
			Assert.Equal(weapons[i], equip.currentWeapon);
		}
		Run("key Alpha2", "key R");
		Assert.Equal(0, equip.holder);
		Assert.Contains("reload", Run("key Alpha3", "key R"));
		Assert.Equal(4, equip.holder);
		Assert.Equal(116, equip.bullets);
		MeetTheGunner();
		Run("key Alpha4", "wait 0.1");
		Assert.Equal(7, hero.curAP);
		Assert.Equal(2, equip.holder);
		// Formatted with the invariant culture so the z value is written with a decimal point; the
		// short walk leaves fewer than the 7 AP a change costs, so Alpha1 and R are refused.
		Run(string.Format(CultureInfo.InvariantCulture, "click 0 {0}", At("Hero").z - 1.2f), "wait 1.5", "key Alpha1", "key R");
		Assert.Equal("droboGun", equip.currentWeapon);
		Assert.Equal(3, hero.curAP);
	}
}
