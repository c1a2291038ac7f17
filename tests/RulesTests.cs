/*
 * Calls the static Combat methods and the hero's Equip component directly, without any commands.
 * It checks their numbers against the hero's stats, a fixed random seed and large sample counts.
 */
using UnityEngine;
using Xunit;

// The combat rules and the ammo rules that the battle jobs rest on, on the level's creatures.
public class RulesTests : Play {
	/// <summary>
	/// Hides the base property so the rules get the hero's GameObject rather than its Hero
	/// component.
	/// </summary>
	new GameObject hero { get { return GameObject.Find("Hero"); } }

	[Fact]
	public void AP_and_HP_come_from_agility_health_strength_and_level() {
		Assert.Equal(14, Combat.getAP(hero));
		Assert.Equal(30, Combat.getHP(hero));
		Clan clan = hero.GetComponent<Clan>();
		clan.AG = 9;
		clan.HT = 7;
		clan.ST = 6;
		clan.lvl = 2;
		Assert.Equal(16, Combat.getAP(hero));
		Assert.Equal(15 + 14 + 6 + 2 * (2 + 3), Combat.getHP(hero));
	}

	[Fact]
	public void Armor_takes_its_percentage_off_the_damage() {
		GameObject buddy = GameObject.Find("Buddy");
		Random.seed = 7;
		int bare = Combat.getDamage(hero, buddy, "lBeaver");
		Assert.InRange(bare, 25, 41 * 3);
		buddy.GetComponent<Equip>().currentArmor = "forteron";
		buddy.GetComponent<Equip>().currentHelmet = "hockey";
		// Reseeding to 7 repeats the same roll, so only the armor and helmet differ; they must
		// bring the damage to 87% of the bare hit, give or take one for rounding.
		Random.seed = 7;
		Assert.InRange(Combat.getDamage(hero, buddy, "lBeaver"), 0.87f * bare - 1, 0.87f * bare + 1);
	}

	[Fact]
	public void The_hit_chance_falls_with_distance_tops_at_95_and_out_of_range_every_shot_misses() {
		GameObject buddy = GameObject.Find("Buddy"), raider = GameObject.Find("Raider");
		Assert.Equal(37, Combat.getChance(hero, buddy, "pistolCall"));
		Assert.Equal(95, Combat.getChance(hero, buddy, "colaColada"));
		Assert.Equal(0, Combat.getChance(hero, raider, "pistolCall"));
		for (int i = 0; i < 1000; i++) Assert.True(Combat.miss(hero, raider, "pistolCall"));
	}

	[Fact]
	public void A_quarter_of_the_strikes_are_evaded() {
		GameObject raider = GameObject.Find("Raider");
		int evaded = 0;
		for (int i = 0; i < 4000; i++) if (Combat.evade(hero, raider)) evaded++;
		// A quarter of 4000 is 1000; the band of 100 either side allows for chance.
		Assert.InRange(evaded, 900, 1100);
	}

	[Fact]
	public void A_melee_weapon_is_always_loaded_and_a_reload_takes_what_the_bullets_allow() {
		Equip equip = hero.GetComponent<Equip>();
		equip.currentWeapon = "machete";
		Assert.True(equip.ammoInHolder());
		Assert.False(equip.reloadWeapon());
		equip.currentWeapon = "pistolCall";
		Assert.False(equip.ammoInHolder());
		equip.bullets = 3;
		Assert.True(equip.reloadWeapon());
		Assert.Equal(3, equip.holder);
		Assert.Equal(0, equip.bullets);
		// Three bullets filled the holder and left none, so a second reload has nothing to take.
		Assert.False(equip.reloadWeapon());
	}
}
