/*
 * Drives the hero round the loaded level with click, wait, orbit and scroll commands, then checks
 * the agent, animations, camera, door hinge, fading wall and greeting balloon that result. The
 * base class reloads the level before each test, so the hero starts at the origin.
 */
using UnityEngine;
using Xunit;

public class ExploringTests : Play {
	[Fact]
	public void A_click_walks_near_runs_far_and_a_wall_water_or_near_click_moves_nothing() {
		NavMeshAgent agent = Get<NavMeshAgent>("Hero");
		Run("click 3 4");
		Assert.Equal(1.8f, agent.speed);
		Assert.True(Get<Animation>("Hero").IsPlaying("_walk"));
		Run("wait 3");
		Assert.InRange(Vector3.Distance(At("Hero"), new Vector3(3, 0, 4)), 0, 0.25f);
		Vector3 stop = At("Hero");
		// Per the test's name, these clicks hit a wall, water and a point 0.7 from where he
		// stands, and none may move him at all.
		Run("click 3 16", "click -10 10", "click 3 3.3", "wait 1");
		Assert.Equal(stop, At("Hero"));
		// Fourteen units off, this click should switch the hero to running at 3.6.
		Run("click 3 -10");
		Assert.Equal(3.6f, agent.speed);
		Assert.True(Get<Animation>("Hero").IsPlaying("_jog"));
		Run("wait 5");
		Assert.InRange(Vector3.Distance(At("Hero"), new Vector3(3, 0, -10)), 0, 0.25f);
	}

	[Fact]
	public void The_camera_orbits_and_zooms_within_its_clamps_and_keeps_to_the_hero() {
		Transform camera = GameObject.Find("Main Camera").transform;
		MouseOrbit orbit = camera.GetComponent<MouseOrbit>();
		Run("orbit 2 0");
		Assert.Equal(10, camera.eulerAngles.y, 2);
		Run("orbit 0 -100");
		Assert.Equal(80, camera.eulerAngles.x, 2);
		Run("orbit 0 100");
		Assert.Equal(35, camera.eulerAngles.x, 2);
		// Scrolling sets the distance to 25, then stops at the clamp of 10 and, after the -10
		// step, at 40.
		Run("scroll 0.5");
		Assert.Equal(25, orbit.distance, 3);
		Run("scroll 5");
		Assert.Equal(10, orbit.distance);
		Run("scroll -10", "click 3 4", "wait 3");
		Assert.Equal(40, orbit.distance);
		// Once the hero has walked, the camera must sit exactly 40 units behind him along its own
		// rotation.
		Assert.Equal(At("Hero") + camera.rotation * new Vector3(0, 0, -40), camera.position);
	}

	[Fact]
	public void A_creature_patrols_round_its_cradle_and_the_satellite_keeps_to_the_hero() {
		Vector3 cradle = At("Raider");
		bool moved = false;
		// The raider must leave its start at least once, yet never stray more than one unit from
		// it.
		for (int i = 0; i < 12; i++) {
			Run("wait 1");
			moved |= At("Raider") != cradle;
			Assert.InRange(Vector3.Distance(At("Raider"), cradle), 0, 1);
		}
		Assert.True(moved);
		Run("click 6 -6", "wait 35");
		Assert.InRange(Vector3.Distance(At("Buddy"), At("Hero")), 0, 1.25f);
	}

	[Fact]
	public void A_door_opens_away_from_the_walker_slows_a_runner_and_closes_behind() {
		Transform hinge = GameObject.Find("hinge").transform;
		Run("click 0 -12", "wait 2.2");
		// Twelve units would be a run, so a walking speed here means the door has slowed him.
		Assert.Equal(1.8f, Get<NavMeshAgent>("Hero").speed);
		Run("wait 0.5");
		Assert.Equal(90, hinge.eulerAngles.y, 1);
		Run("wait 3");
		Assert.Equal(0, hinge.eulerAngles.y, 1);
		Run("click 0 -3", "wait 2.5");
		Assert.Equal(270, hinge.eulerAngles.y, 1);
	}

	[Fact]
	public void A_wall_by_the_hero_fades_lets_clicks_through_and_comes_back() {
		GameObject wall = GameObject.Find("Wall");
		Run("click 0 13.4", "wait 5");
		// Layer 2 is Unity's Ignore Raycast layer, which lets the later click at 0 16 pass the
		// wall and become the destination.
		Assert.Equal(2, wall.layer);
		Assert.Equal(0.05f, wall.renderer.material.color.a, 3);
		Assert.Equal("Transparent/Diffuse with Shadow", wall.renderer.material.shader.name);
		Run("click 0 16");
		Assert.Equal(new Vector3(0, 0, 16), Get<NavMeshAgent>("Hero").destination);
		// Out of reach and back in while the wall is still coming back: it fades again, and stays so.
		Run("click 0 11", "wait 0.1", "click 2 13.4", "wait 3");
		Assert.Equal(2, wall.layer);
		Assert.Equal("Transparent/Diffuse with Shadow", wall.renderer.material.shader.name);
		Run("click 0 10", "wait 3");
		Assert.Equal(0, wall.layer);
		Assert.InRange(wall.renderer.material.color.a, 0.99f, 1.01f);
		Assert.Equal("Bumped Diffuse", wall.renderer.material.shader.name);
	}

	[Fact]
	public void A_click_on_a_friend_greets_it_and_moves_nothing() {
		Run("click -3 0");
		Assert.Equal("Hi!", hero.say.txt);
		Assert.True(hero.say.displayBaloon);
		Run("wait 1");
		Assert.Equal(Vector3.zero, At("Hero"));
	}
}
