/*
 * Checks the enemy side of a battle: EnemyPhase ends the player's turn with Space, then waits in
 * 0.05-second steps and calls a watcher after each until the turn comes back. The raider tests
 * give the hero the saw with FaceTheRaider and strike with StrikeUntilTheRaiderFalls until it
 * falls. Tests that change the static Settings reset them in a finally block, so a failed
 * assertion cannot leave them set for later tests.
 */
using System;
using UnityEngine;
using Xunit;

public class EnemyPhaseTests : Play {

	// The player ends his turn; each step of the enemy phase is watched until the turn comes back.
	void EnemyPhase(Action watch) {
		Run("key Space");
		// At most 400 waits of 0.05 s, 20 s in all, if the turn never comes back.
		for (int i = 0; i < 400 && !battle.my_turn; i++) {
			Run("wait 0.05");
			watch();
		}
		Run("wait 0.5");
	}

	int Acting() {
		int n = 0;
		// A destroyed AI compares false under Unity's null rule, so a creature that has fallen is
		// not counted.
		foreach (AI ai in new[] { Get<AI>("Raider"), Get<AI>("Buddy") }) if (ai && ai.myTurn) n++;
		return n;
	}

	// The hero takes the saw and comes near the raider, which sees him.
	static void FaceTheRaider() { Run("key Alpha6", "click 12 0", "wait 4", "click 17.5 0"); }

	// Each turn the hero strikes at the raider, until it falls.
	string StrikeUntilTheRaiderFalls() {
		AI raider = Get<AI>("Raider");
		string heard = "";
		for (int turn = 0; turn < 8 && raider; turn++) {
			Until(() => battle.my_turn, 20);
			heard += At("click", "Raider") + Run("wait 2");
			// Space only if the raider still stands and the strike left the turn open; otherwise
			// the next loop waits for the turn.
			if (raider && battle.my_turn) Run("key Space");
		}
		return heard;
	}

	[Fact]
	public void The_enemy_phase_runs_at_combatSpeed_closes_in_shoots_and_gives_the_turn_back() {
		Settings.combatSpeed = 2;
		try {
			MeetTheGunner();
			float fastest = 0, start = At("Gunner").z;
			string said = "";
			for (int phase = 0; phase < 8 && hero.HP == 30; phase++)
				EnemyPhase(() => {
					fastest = Math.Max(fastest, Time.timeScale);
					if (hero.say.displayBaloon) said = hero.say.txt;
				});
			Assert.Equal(2, fastest);
			Assert.Equal(1, Time.timeScale);
			Assert.True(battle.my_turn);
			// The gunner closed in at least one unit but stayed at or beyond the hero's z.
			Assert.InRange(At("Gunner").z, At("Hero").z, start - 1);
			Assert.Equal("-" + (30 - hero.HP), said);
		} finally {
			Settings.combatSpeed = 1;
		}
	}

	[Fact]
	public void In_FalloutMode_the_creatures_of_a_battle_act_one_at_a_time() {
		try {
			Run("click 6 0", "wait 12", "click 12 0", "wait 4");
			At("press", "Raider");
			Until(() => battle.my_turn && battle.members.Count == 2, 60);
			int most = 0;
			EnemyPhase(() => most = Math.Max(most, Acting()));
			Assert.Equal(2, most);
			Settings.FalloutMode = true;
			most = 0;
			int acted = 0;
			EnemyPhase(() => {
				most = Math.Max(most, Acting());
				// Bit 1 marks the buddy acting alone and bit 2 the raider; 3 means each took its
				// turn by itself.
				if (Acting() == 1 && Get<AI>("Buddy").myTurn) acted |= 1;
				if (Acting() == 1 && Get<AI>("Raider").myTurn) acted |= 2;
			});
			Assert.Equal(1, most);
			Assert.Equal(3, acted);
		} finally {
			Settings.FalloutMode = false;
		}
	}

	[Fact]
	public void A_fallen_creature_turns_ragdoll_leaves_the_battle_bleeds_and_is_stripped_a_minute_later() {
		GameObject raider = GameObject.Find("Raider");
		// An invisible trigger volume that the raider carries gets a solid copy, also unseen.
		GameObject zone = new GameObject("Zone");
		zone.transform.position = raider.transform.position + Vector3.up;
		zone.transform.parent = raider.transform;
		zone.AddComponent<SphereCollider>().isTrigger = true;
		Rigidbody head = null;
		foreach (Rigidbody body in raider.transform.GetComponentsInChildren(typeof(Rigidbody)))
			if (body.name == "Bip01 Head") head = body;
		FaceTheRaider();
		Assert.Contains("Raider_death", StrikeUntilTheRaiderFalls());
		Assert.False(Get<AI>("Raider"));
		Assert.Equal("Untagged", raider.tag);
		Assert.DoesNotContain(raider, battle.members);
		Assert.False(head.isKinematic);
		Assert.False(GameObject.Find("Zone(Clone)").collider.isTrigger);
		// The ragdoll's head was pushed away from the hero: the force has a positive component
		// along the line from hero to raider.
		Assert.True(Vector3.Dot(head.force, raider.transform.position - At("Hero")) > 0);
		Until(() => GameObject.Find("BloodProjector(Clone)"), 5);
		Projector blood = Get<Projector>("BloodProjector(Clone)");
		Run("wait 12");
		// Twelve seconds on, the blood has grown to Settings.bloodLevel, within 0.002.
		Assert.InRange(blood.orthographicSize, Settings.bloodLevel, Settings.bloodLevel + 0.002f);
		Run("wait 55");
		Assert.Empty(raider.transform.GetComponentsInChildren(typeof(Rigidbody)));
	}

	[Fact]
	public void A_creature_that_starts_over_ten_units_up_loses_its_joints_and_still_dies_and_is_stripped() {
		GameObject raider = GameObject.Find("Raider");
		GameObject high = (GameObject)UnityEngine.Object.Instantiate(raider, raider.transform.position + Vector3.up * 12, raider.transform.rotation);
		Run("wait 0.1");
		Assert.Empty(high.transform.GetComponentsInChildren(typeof(Rigidbody)));
		// 99 damage is more than the 30 HP a creature starts with here, so this one blow kills it.
		high.GetComponent<AI>().Damage(99, hero.gameObject, "pistolCall");
		Assert.Equal("Untagged", high.tag);
		Run("wait 70");
	}

	[Fact]
	public void The_heros_death_reloads_the_level_six_seconds_after_the_blood() {
		MeetTheGunner();
		Hero dying = hero;
		string heard = "";
		for (int phase = 0; phase < 20 && !dying.dead; phase++)
			heard += Run("key Space", "wait 0.1") + Until(() => dying.dead || battle.my_turn, 10);
		Assert.Contains("hero_death", heard);
		Assert.Equal("Untagged", dying.tag);
		Assert.DoesNotContain(dying.gameObject, battle.members);
		Until(() => GameObject.Find("BloodProjector(Clone)"), 5);
		Run("wait 5.8");
		// 5.8 s after the blood the old hero is still in place; by 6.2 s the level has been
		// reloaded with a new hero at full 30 HP.
		Assert.Same(dying, hero);
		Run("wait 0.4");
		Assert.NotSame(dying, hero);
		Assert.Equal(30, hero.HP);
		Assert.False(battle.battle);
	}

	[Fact]
	public void The_battle_ends_with_the_turn_in_which_the_last_hostile_fell() {
		FaceTheRaider();
		Until(() => battle.my_turn, 20);
		Run("key Space", "wait 0.1");
		Assert.True(battle.battle);
		StrikeUntilTheRaiderFalls();
		// The last strike may already have ended the turn; if not, Space ends it, and the battle
		// must be over then.
		if (battle.my_turn) Run("key Space");
		Assert.False(battle.battle);
		Assert.False(GameObject.Find("lBeaver(Clone)"));
		Run("wait 6");
		Assert.Equal(new float[] { 1, 0 }, Music());
		At("click", "Raider");
		Run("wait 3");
		Assert.Equal(0, At("Hero").y);
	}
}
