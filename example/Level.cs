// The host's part of the level: what Unity would load from the scene (the objects, their
// components and the values the inspector holds), the prefabs and the resources the scripts load.
// The example and the tests both start the game from here.
using UnityEngine;

public static class Level {

	/// <summary>Builds the level afresh with a repeatable random seed and runs its first frame.</summary>
	public static void Load(int seed) {
		// Reset clears the registered levels and resources as well as the objects. Every load
		// therefore registers the prefabs and level 0 again, and a second Load gets the same scene
		// as the first.
		Host.Reset();
		// The generator is reseeded before anything is built, so all random draws made while the
		// level wakes and runs repeat from run to run for a given seed.
		Random.seed = seed;
		// Prefabs must come before the level is built, because Build hands the balloon prefab's
		// transform to the hero and the AIs.
		Prefabs();
		// Reset left the level list empty, so Build becomes level 0. LoadLevel runs it with
		// building set, so no Awake runs until every object exists; then it wakes them all.
		Host.AddLevel(Build);
		Host.LoadLevel(0);
		// The first frame runs every Start and the first Update, one Program.Step long.
		Host.Frame(Program.Step);
	}

	/// <summary>
	/// Transform of the balloon prefab that Prefabs registers. AddResource has taken it out of the
	/// scene, so the creatures hold a prefab, not a live object.
	/// </summary>
	static Transform balloon;

	static void Prefabs() {
		GameObject b = new GameObject("Balloon");
		b.AddComponent<GUI_Balloon>();
		b.AddComponent<LookAtCamera>();
		Host.AddResource("Balloon", b); // no script loads it: the creatures hold it, as a prefab
		balloon = b.transform;
		// Each weapon a creature gets in Build is one of these names.
		foreach (string weapon in new[] { "fist", "machete", "pistolCall", "droboGun", "colaColada", "lBeaver" })
			Host.AddResource("Weapons/" + weapon, new GameObject(weapon));
		Host.AddResource("Armor/Bob", new GameObject("Bob"));
		Host.AddResource("Helmets/cap1", new GameObject("cap1"));
		// Sounds share the Weapons/ folder with the weapon prefabs. Each is a blank clip, and its
		// name is what Host.heard records when it plays.
		foreach (string sound in new[] { "blow", "cut", "saw", "pistol", "rifle", "miss", "bullet_miss" })
			Host.AddResource("Weapons/" + sound, Clip(sound));
		foreach (string smoke in new[] { "smoke_pistol", "smoke_rifle", "smokeSaw" }) {
			GameObject s = new GameObject(smoke);
			s.AddComponent<ParticleEmitter>();
			s.AddComponent<stopParticle>();
			Host.AddResource("Weapons/" + smoke, s);
		}
		Host.AddResource("BloodSplat", new GameObject("BloodSplat"));
		GameObject blood = new GameObject("BloodProjector");
		blood.AddComponent<Projector>();
		blood.AddComponent<BloodP>();
		Host.AddResource("BloodProjector", blood);
	}

	/// <summary>
	/// Builds the scene of level 0; LoadLevel calls it with building set and wakes the objects
	/// afterwards.
	/// </summary>
	static void Build() {
		GameObject battle = new GameObject("BATTLE");
		Battle b = battle.AddComponent<Battle>();
		b.mp3_swamp = Clip("swamp");
		b.mp3_raid = Clip("raid");
		battle.AddComponent<WeaponStat>();
		battle.AddComponent<ArmorStat>();

		GameObject hud = new GameObject("HGUI");
		hud.AddComponent<GUI_Hint>().lrmat = new Material(Shader.Find("Particles/Additive"));
		hud.AddComponent<GUI_Stat>();
		GUI_Cursor cursor = hud.AddComponent<GUI_Cursor>();
		// GUI.DrawTexture records a texture by its name, so these names are what the screen
		// command lists for the cursor.
		cursor.displayCursor = true;
		cursor.cNormal = new Texture2D { name = "cursor_normal" };
		cursor.cBattle = new Texture2D { name = "cursor_battle" };
		cursor.cWait = new Texture2D { name = "cursor_wait" };

		GameObject lights = new GameObject("LIGHTS");
		lights.AddComponent<LightSettings>();
		foreach (string name in new[] { "_SUN", "_MOON", "_FLASH" })
			Make(name, Vector3.up * 10, 0).AddComponent<Light>();
		GameObject lamp = Make("Lamp", new Vector3(-6, 3, 6), 0);
		lamp.tag = "Lamp";
		lamp.AddComponent<Light>();
		lamp.AddComponent<LightBlinking>();

		// The box is 1 high and centred half a unit down, so it spans y from -1 to 0: its top is
		// the ground plane at y = 0 that Program.Aim points at.
		Box(Make("Ground", Vector3.zero, 0), new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200), false);
		GameObject terrain = Make("Terrain", Vector3.zero, 0);
		terrain.AddComponent<Terrain>().terrainData = new TerrainData();
		terrain.AddComponent<myGrass>().grassSpeed = 0.5f;

		GameObject wall = Make("Wall", new Vector3(0, 0, 14), 0);
		wall.tag = "Nopasaran";
		// Centred 1.5 up and 3 high, the trigger spans y from 0 to 3 and z from 13.5 to 14.5,
		// which puts it between the hero at the origin and the gunner at z = 20.
		Box(wall, new Vector3(0, 1.5f, 0), new Vector3(10, 3, 1), true);
		wall.AddComponent<Renderer>().material = new Material(Shader.Find("Bumped Diffuse"));

		GameObject water = Make("Water", new Vector3(-10, 0, 10), 0);
		water.tag = "Water";
		Box(water, Vector3.zero, new Vector3(6, 0.1f, 6), false);

		GameObject door = Make("Door", new Vector3(0, 0, -8), 0);
		door.tag = "Door";
		Box(door, new Vector3(0, 1.5f, 0), new Vector3(3, 3, 2), true);
		Door d = door.AddComponent<Door>();
		d.mp3Open = Clip("door_open");
		// The hinge is given in world space: (-1.5, 0, -8) is the door's position moved 1.5 along
		// x, the left end of its 3-wide box.
		d.hinge = Make("hinge", new Vector3(-1.5f, 0, -8), 0, door.transform).transform;

		// Clan 0, pistol and armour, no helmet; the buddy below shares clan 0, and the gunner and
		// raider have clan 1.
		GameObject hero = Creature("Hero", Vector3.zero, 0, 0, "pistolCall", "Bob", null);
		Hero h = hero.AddComponent<Hero>();
		h.Balloon = balloon;
		h.mp3Death = Clip("hero_death");
		h.mp3Hit = Clip("hero_hit");
		h.mp3Reload = Clip("reload");
		GameObject detector = Make("wall_detector", Vector3.zero, 0, hero.transform);
		// Layer 2 is Unity's Ignore Raycast layer.
		detector.layer = 2;
		// In Unity a trigger reports contacts only when one side has a Rigidbody, and the wall and
		// door triggers have none.
		detector.AddComponent<Rigidbody>();
		CapsuleCollider reach = detector.AddComponent<CapsuleCollider>();
		reach.center = Vector3.up;
		// Under the half unit that a creature's sight line stops short of the hero, so that it
		// never blocks that line.
		reach.radius = 0.45f;
		detector.AddComponent<HideWall>();
		GameObject range = Make("AP_Range", Vector3.up * 5, 0, hero.transform);
		range.AddComponent<Projector>();
		range.AddComponent<AP_Range>();

		// The gunner keeps its post behind the wall, facing it.
		AI guard = WithAI(Creature("Gunner", new Vector3(0, 0, 20), 180, 1, "droboGun", null, "cap1"));
		guard.min_stay_time = guard.max_stay_time = 1000;
		// Yaw 90 turns forward (0, 0, 1) into (1, 0, 0), so the raider starts 20 units along x,
		// facing away from the hero.
		WithAI(Creature("Raider", new Vector3(20, 0, 0), 90, 1, "machete", "Bob", null));
		WithAI(Creature("Buddy", new Vector3(-3, 0, 0), 0, 0, "fist", null, null)).satellite = true;

		GameObject camera = Make("Main Camera", Vector3.zero, 0);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<MouseOrbit>().target = hero.transform;
		camera.transform.rotation = Quaternion.Euler(50, 0, 0);
		// Euler(50, 0, 0) turns (0, 0, -30) into about (0, 22.98, -19.28): the camera sits 30
		// units out and looks down at 50 degrees towards the origin, where the hero starts.
		camera.transform.position = camera.transform.rotation * new Vector3(0, 0, -30);

		// The props stand in a row at x = -20, 3 units apart.
		Make("Buoy", new Vector3(-20, 0, 0), 0).AddComponent<Float>();
		Make("Body", new Vector3(-20, 0, 3), 90).AddComponent<BodyRotate>();
		Make("Fan", new Vector3(-20, 3, 6), 0).AddComponent<RndRotate>();
		GameObject fire = Make("Fire", new Vector3(-20, 0, 9), 0);
		// The emitter handed to SimulateParticles is the one added to the same object.
		fire.AddComponent<SimulateParticles>().emitters = new[] { fire.AddComponent<ParticleEmitter>() };
		GameObject idler = Make("Idler", new Vector3(-20, 0, 12), 0);
		idler.AddComponent<Animation>();
		zzz_Old___GUI_Cursor idle = idler.AddComponent<zzz_Old___GUI_Cursor>();
		idle.a_Idle = new AnimationClip { name = "_idle" };
		idle.a_IdleSpeed = 0.5f;
	}

	/// <summary>
	/// The mount and bone offsets are added to position in world axes and are not turned by yaw.
	/// For the raider at (20, 0, 0) the weapon mount lands at (20.3, 1.2, 0.3).
	/// </summary>
	static GameObject Creature(string name, Vector3 position, float yaw, int clan, string weapon, string armor, string helmet) {
		GameObject g = Make(name, position, yaw);
		g.tag = "Creature";
		g.layer = 30;
		g.AddComponent<CapsuleCollider>().center = Vector3.up;
		g.AddComponent<NavMeshAgent>();
		g.AddComponent<Animation>();
		Equip e = g.AddComponent<Equip>();
		e.currentWeapon = weapon;
		e.currentArmor = armor;
		e.currentHelmet = helmet;
		e.mount = Make("mount", position + new Vector3(0.3f, 1.2f, 0.3f), yaw, g.transform).transform;
		e.mountArmor = Make("mountArmor", position + Vector3.up * 1.3f, yaw, g.transform).transform;
		e.mountHelmet = Make("mountHelmet", position + Vector3.up * 1.8f, yaw, g.transform).transform;
		g.AddComponent<Clan>().clan = clan;
		g.AddComponent<Ragdoll2>();
		g.AddComponent<DoorAgent>();
		Make("Bip01 Head", position + Vector3.up * 1.7f, yaw, g.transform).AddComponent<Rigidbody>();
		Make("Bip01 Spine2", position + Vector3.up * 1.2f, yaw, g.transform).AddComponent<Rigidbody>();
		return g;
	}

	static AI WithAI(GameObject g) {
		AI ai = g.AddComponent<AI>();
		ai.Balloon = balloon;
		// Clip names come from the object's name, e.g. "Gunner_found", so the heard line tells
		// which creature made a sound.
		ai.mp3Found = Clip(g.name + "_found");
		ai.mp3Death = Clip(g.name + "_death");
		ai.mp3Hit = Clip(g.name + "_hit");
		ai.areal = 1;
		return ai;
	}

	/// <summary>
	/// The position and the yaw about the vertical axis are set before the parent, so both are
	/// world values; a null parent leaves the object at the root.
	/// </summary>
	static GameObject Make(string name, Vector3 position, float yaw, Transform parent = null) {
		GameObject g = new GameObject(name);
		g.transform.position = position;
		g.transform.rotation = Quaternion.Euler(0, yaw, 0);
		g.transform.parent = parent;
		return g;
	}

	static void Box(GameObject g, Vector3 center, Vector3 size, bool trigger) {
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		box.isTrigger = trigger;
	}

	/// <summary>
	/// The clip holds nothing but its name.
	/// </summary>
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }
}
