// The host's part: builds each scene that Application.LoadLevel names, in code, with only what the
// scripts look up. Missing art is blank: every clip and texture field gets a named placeholder.
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Every scene is built in code from the helpers below. Obj places objects, Box and Reach add
/// colliders, Add attaches scripts and fills in blank art, and Set writes fields by name. Mission
/// supplies the astronaut that each numbered station shares.
/// </summary>
public static class Scenes
{
	// The layer of everything that a tool's ray may reach.
	public const int Reachable = 8;

	/// <summary>
	/// Program.Start calls this before loading a level, so each builder is reachable under the
	/// level name given here.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("Station_Orbit", StationOrbit);
		Engine.RegisterScene("Station_1", Station1);
		Engine.RegisterScene("Station_2", Station2);
		Engine.RegisterScene("Station_3", Station3);
		Engine.RegisterScene("Station_4", Station4);
		Engine.RegisterScene("Station_5", Station5);
	}

	public static GameObject Obj(string name, float x, float y, float z, GameObject parent = null)
	{
		GameObject g = new GameObject(name);
		// The parent is attached before the position is written, so x, y and z are world
		// coordinates even for a child; a bolt placed at z 12 under s5, which is also at z 12,
		// sits level with its parent.
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	private static BoxCollider Box(GameObject g, float sx, float sy, float sz, bool trigger = false)
	{
		// An existing box is reused and resized rather than a second one added, so calling Box
		// twice on one object still leaves a single collider.
		BoxCollider box = g.GetComponent<BoxCollider>() ?? g.AddComponent<BoxCollider>();
		box.size = new Vector3(sx, sy, sz);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// Makes a solid cube of the given edge on the Reachable layer, the layer that the mission
	/// interaction mask and Station_5's multimeter mask select.
	/// </summary>
	private static GameObject Reach(GameObject g, float size)
	{
		Box(g, size, size, size);
		g.layer = Reachable;
		return g;
	}

	// Adds the component and fills its unset clip, texture and sound fields with blank art.
	private static T Add<T>(GameObject g) where T : Component => (T)Add(g, typeof(T));
	/// <summary>
	/// Only public instance fields are looked at, and only those still null after AddComponent;
	/// fields set later with Set overwrite whatever was filled in here.
	/// </summary>
	private static Component Add(GameObject g, Type type)
	{
		Component c = g.AddComponent(type);
		foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.GetValue(c) != null) continue;
			// The first letter is dropped from the clip's name, so AudioPlayer's sCapcom19 gets a
			// clip named Capcom19, the name that Play and MissionBriefing pass around; textures
			// keep the whole field name, such as t1Icon.
			if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip(f.Name.Substring(1), 3));
			else if (f.FieldType == typeof(Texture)) f.SetValue(c, new Texture(f.Name));
			else if (f.FieldType == typeof(AudioSource))
			{
				// An AudioSource field gets its own child object named Click with a short click
				// clip, rather than the object's own source.
				AudioSource click = Add<AudioSource>(Obj("Click", 0, 0, 0, g));
				click.clip = new AudioClip("click", 0.2f);
				f.SetValue(c, click);
			}
		}
		return c;
	}

	/// <summary>
	/// GetField finds only public fields, so a misspelt or private name gives null and SetValue
	/// then throws; the value must already have the field's type, because reflection applies no
	/// implicit conversion.
	/// </summary>
	private static void Set(object target, string field, object value) => target.GetType().GetField(field).SetValue(target, value);

	private static Animation Clips(GameObject g, params AnimationClip[] clips)
	{
		// Reuses the object's Animation if there is one, so later calls add clips to the same
		// component.
		Animation a = g.animation ?? Add<Animation>(g);
		// Each clip is stored under its own name, the name that scripts pass to Play, as BoltState
		// does with insert.
		foreach (AnimationClip clip in clips) a.AddClip(clip, clip.name);
		return a;
	}

	private static ParticleEmitter Emitter(string name, GameObject parent, bool emit = false)
	{
		ParticleEmitter e = Add<ParticleEmitter>(Obj(name, 0, 0, 0, parent));
		// Obj put the child at the world origin; zeroing the local position moves it onto its
		// parent instead.
		e.transform.localPosition = Vector3.zero;
		// Emitters start off unless emit is passed; the scripts flip them with ToggleSparkles.
		e.emit = emit;
		return e;
	}

	// A trigger volume with its script.
	private static GameObject Zone(string name, Type script, float x, float y, float z, float sx, float sy, float sz, GameObject parent = null)
	{
		GameObject g = Obj(name, x, y, z, parent);
		// Being a trigger, the box lets the player pass through while the script receives
		// OnTriggerEnter and OnTriggerExit, as AtS5Trigger uses them.
		Box(g, sx, sy, sz, true);
		// A null script leaves a bare trigger volume.
		if (script != null) Add(g, script);
		return g;
	}

	public static void StationOrbit()
	{
		GameObject cam = Obj("Main Camera", 0, 0, -10);
		cam.tag = "MainCamera";
		Add<Camera>(cam);
		Add<User>(cam);
		Add<AudioSource>(cam).clip = new AudioClip("click", 0.2f);
		// clickSound is written after Add has filled the fields, so it ends up pointing at the
		// camera's own click source.
		Set(Add<LoginEVASelection8x600>(cam), "clickSound", cam.audio);
		GameObject earth = Obj("Earth", 0, -30, 40);
		Add<MeshFilter>(earth);
		Add<MeshRenderer>(earth);
		Add<PlanetGeometry>(earth).textures = new Texture[] { new Texture("earth") };
		Add<Move_Earth>(earth);
		Add<Rotate_object2>(Obj("Station", 0, 0, 0));
	}

	// The astronaut ("Main Camera") with every script a mission runs, the background camera, the
	// module information triggers and the inactive debriefing; returns the astronaut.
	private static GameObject Mission(int eva, Type state, Type audio, Type inventory, Type interaction, Type gameOver, params string[] briefing)
	{
		// All of these scripts share one object named Main Camera, which the scripts look up with
		// GameObject.Find("Main Camera").
		GameObject cam = Obj("Main Camera", 0, 0, 0);
		cam.tag = "MainCamera";
		Add<Camera>(cam);
		Add<AudioSource>(cam);
		Add<Rigidbody>(cam);
		// Unity reports trigger contacts only when one side has a Rigidbody, so this body and its
		// unit box are what set off each station's zones.
		Box(cam, 1, 1, 1);
		Add<User>(cam);
		LevelInfo info = Add<LevelInfo>(cam);
		info.EVANum = eva;
		// The script names are stored as class names, for example State1 for Station_1, so other
		// scripts such as MissionBriefing reach the mission's state and audio player through
		// LevelInfo.
		info.StateScriptName = state.Name;
		info.AudioPlayerName = audio.Name;
		info.InventoryScriptName = inventory.Name;
		info.InteractionScriptName = interaction.Name;
		Component s = Add(cam, state);
		Add<OxygenSupply>(cam);
		Add<GraphicsModule>(cam);
		// The blur and noise effects are added switched off.
		Add<MotionBlur>(cam).enabled = false;
		Add<NoiseEffect>(cam).enabled = false;
		Add<Alert>(cam);
		Add(cam, audio);
		Add<MissionBriefing>(cam).lines = briefing;
		Add(cam, inventory);
		// The mask is 1 << 8 = 256, the layer Reach uses; the LayerMask cast is needed because Set
		// hands the value to reflection unconverted.
		Set(Add(cam, interaction), "layerMask", (LayerMask)(1 << Reachable));
		Add<MiniMap>(cam);
		Add<ModuleInfo>(cam);
		Add<QuickHelp>(cam);
		Add<EscMenu>(cam);
		Add<FreeMouseLook>(cam);
		Add<InertialMovementWO2>(cam);
		Add<Visor>(cam);
		Add<GlowEffect>(cam);
		// The light starts dark, with intensity 0.
		Add<Light>(cam).intensity = 0;
		Add<light_control>(cam);

		GameObject background = Obj("Background Camera", 0, 0, 0);
		Add<Camera>(background);
		Add<MotionBlur>(background).enabled = false;
		Add<NoiseEffect>(background).enabled = false;

		// The debriefing camera carries the mission's game-over script and is left inactive.
		GameObject debriefing = Obj("Debriefing", 0, 0, 0);
		Add<Camera>(debriefing);
		Add<AudioSource>(debriefing);
		Add(debriefing, gameOver);
		debriefing.active = false;
		// The state script receives both cameras by field name, so every state class given to
		// Mission needs public fields named mainCamera and debriefingCamera.
		Set(s, "mainCamera", cam);
		Set(s, "debriefingCamera", debriefing);
		return cam;
	}

	// Module information triggers: the airlock around the start, and the truss ahead and above.
	private static void Modules(string ahead)
	{
		// Two triggers tagged InfoTrigger: questInfo at z 2 with edge 8, and the named module at y
		// 16, z 30 with edge 10. Each unit box takes its size from the object's scale.
		GameObject parent = Obj("InformationTriggers", 0, 0, 0);
		foreach (var (name, z, y, size) in new[] { ("questInfo", 2f, 0f, 8f), (ahead, 30f, 16f, 10f) })
		{
			GameObject module = Obj(name, 0, y, z, parent);
			module.tag = "InfoTrigger";
			module.transform.localScale = new Vector3(size, size, size);
			Add<VisibilityReporter>(module);
			Box(module, 1, 1, 1, true);
		}
	}

	public static void Station1()
	{
		GameObject cam = Mission(1, typeof(State1), typeof(AudioPlayer), typeof(Inventory1), typeof(Interaction), typeof(GameOver), "Capcom19", "Capcom8");
		Modules("s6Info");
		// Centred on (1, 0, 9) with size 12 by 6 by 6, the zone spans x from −5 to 7 and z from 6
		// to 12, reaching its child arrows at z 12.
		GameObject zone = Zone("MeasurementZone", typeof(AtS5Trigger), 1, 0, 9, 12, 6, 6);
		foreach (float x in new[] { 0f, 2f })
		{
			GameObject arrow = Reach(Obj("DimensionArrow", x, 0, 12, zone), 1);
			// The arrows start hidden; DimensionArrowState.SetVisible turns their renderers back
			// on.
			Add<MeshRenderer>(arrow).enabled = false;
			Add<DimensionArrowState>(arrow);
			Emitter("Sparkles", arrow);
		}
		GameObject s5 = Obj("s5", 0, 0, 12);
		// Four bolts at the corners x 0 or 2, y −2 or 2, under the s5 object.
		foreach (var (x, y) in new[] { (0f, -2f), (2f, -2f), (0f, 2f), (2f, 2f) })
		{
			GameObject bolt = Reach(Obj("Bolt", x, y, 12, s5), 1);
			Add<BoltState>(bolt);
			Clips(bolt, new AnimationClip("insert", 1, new Vector3(x, y, 0.5f)));
			Emitter("Sparkles", bolt);
		}
		// The minimap points at the measurement zone rather than at the truss.
		cam.GetComponent<MiniMap>().goal = zone;
		cam.GetComponent<MiniMap>().GoalLabel = "S5";
	}

	public static void Station2()
	{
		GameObject cam = Mission(2, typeof(State2), typeof(AudioPlayer2), typeof(Inventory2), typeof(Interaction2), typeof(GameOver), "Capcom19", "Capcom22", "Capcom9", "Capcom8");
		Modules("s6Info");
		// The S6 zone has the same place and size as Station_1's measurement zone.
		Zone("S6Zone", typeof(AtS6Trigger), 1, 0, 9, 12, 6, 6);
		GameObject s6 = Obj("S6_model", 0, 0, 12);
		// Two work sites at x 0.3 and 2.3, each with its own trigger, solar array and cinch strap.
		foreach (float x in new[] { 0.3f, 2.3f })
		{
			Zone("WorkSite", typeof(AtWorkSite), x, 0, 9.5f, 1.6f, 4, 3);
			GameObject array = Obj("SolarArray", x, 3, 12, s6);
			Clips(array, new AnimationClip("open", 3), new AnimationClip("extend", 5));
			GameObject cinch = Reach(Obj("Cinch_strap", x, 0, 12, s6), 1);
			Clips(cinch, new AnimationClip("unlock", 2));
			// Each strap's CinchState is given the array that belongs to it.
			Add<CinchState>(cinch).solarArray = array;
			// The strap is modelled small: its collider's sizes are in model units.
			GameObject strap = Obj("strapW2a", x, 0, 12, cinch);
			strap.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
			// With a local scale of 0.05, the edge of 10 becomes 10 × 0.05 = 0.5 world units.
			Reach(strap, 10);
			Add<SkinnedMeshRenderer>(strap);
			Emitter("Sparkles", cinch);
			Emitter("SecondarySparkles", cinch);
		}
		cam.GetComponent<MiniMap>().goal = s6;
		cam.GetComponent<MiniMap>().GoalLabel = "S6";
	}

	/// <summary>
	/// The nine tools laid out in Station_3; each name is also written into that tool's
	/// ToolState.toolName.
	/// </summary>
	public static readonly string[] Tools = { "Ggun", "ratchet", "hammer", "wrench", "helmet", "tether", "IR_camera", "PGT", "space_measure_tool_1" };

	public static void Station3()
	{
		GameObject cam = Mission(3, typeof(State3), typeof(AudioPlayer3), typeof(Inventory3), typeof(Interaction3), typeof(GameOver3),
			"Capcom19", "Capcom1", "Capcom2", "Capcom3", "Capcom4", "Capcom8");
		Add<AbortMissionDialog3>(cam).enabled = false;
		Modules("s3s4Info");
		// The exit cube (edge 4) and the entry cube (edge 2) share the origin, so the entry volume
		// lies inside the exit one.
		Zone("AirlockExit", typeof(AirlockExitTrigger3), 0, 0, 0, 4, 4, 4);
		Zone("AirlockEntry", typeof(AirlockEntryTrigger3), 0, 0, 0, 2, 2, 2);
		GameObject zones = Obj("RandomZones", 0, 0, 0);
		// Three zones at x −6, 0 and 6, from (i − 2) × 6, at z 10 and scaled 3 by 2 by 3; they get
		// no collider or script here.
		for (int i = 1; i <= 3; i++)
			Obj("zone" + i, (i - 2) * 6, 0, 10, zones).transform.localScale = new Vector3(3, 2, 3);
		foreach (string name in Tools)
		{
			// All the tools start at the same point, (0, 0, 10).
			GameObject tool = Reach(Obj(name, 0, 0, 10), 1);
			// Tool is MiniMap's default toolTag, so each tool shows as a yellow dot on the map.
			tool.tag = "Tool";
			Add<MeshRenderer>(tool);
			Set(Add<ToolState>(tool), "toolName", name);
		}
		// Find returns the AirlockEntry zone made a few lines above.
		cam.GetComponent<MiniMap>().goal = GameObject.Find("AirlockEntry");
		cam.GetComponent<MiniMap>().GoalLabel = "Airlock";
	}

	public static void Station4()
	{
		GameObject cam = Mission(4, typeof(State4), typeof(AudioPlayer4), typeof(Inventory4), typeof(Interaction4), typeof(GameOver),
			"Capcom19", "Capcom58", "Capcom59", "Capcom60", "Capcom61", "Capcom8");
		Modules("p6Info");
		GameObject scaleFix = Obj("Scale_fix", 0, 0, 0);
		GameObject arm = Obj("Arm_ride", 0, 0, 6, scaleFix);
		// The two clips carry the points z 30 and z 6, where ArmDebark and ArmEmbark sit.
		Clips(arm, new AnimationClip("arm_ride", 10, new Vector3(0, 0, 30)), new AnimationClip("retract", 10, new Vector3(0, 0, 6)));
		// The foothold is a child of the arm, so it travels with it; FreeMouseLook.Realign stands
		// the camera on its new parent.
		GameObject foothold = Obj("Foot_hold", 0, 0, 6, arm);
		Add<ParticleEmitter>(Obj("ArmEmbarkEmitter", 0, 0, 6, scaleFix));
		Zone("ArmEmbark", typeof(ArmEmbark), 0, 0, 6, 2, 2, 2);
		GameObject danger = Zone("DangerZone", typeof(DangerZone), 1.5f, 0, 38, 6, 6, 1);
		danger.active = false;
		// The danger zone starts inactive, and ArmDebark receives it through its dangerzone field.
		Set(Zone("ArmDebark", typeof(ArmDebark), 0, 0, 30, 1, 1, 1).GetComponent<ArmDebark>(), "dangerzone", danger);
		// The work area trigger moves itself to a place given against its parent.
		GameObject workArea = Obj("WorkArea", 131.2278f, -3.4f, -4.58435f);
		GameObject trigger = Zone("WorkAreaTrigger", typeof(WorkAreaTrigger), 1.5f, 0, 32, 1, 1, 1, workArea);
		// Scaling the unit box gives a trigger of 6 by 6 by 4.
		trigger.transform.localScale = new Vector3(6, 6, 4);
		GameObject array = Obj("Cut_solar_5b", 1.5f, 0, 37);
		Clips(array, new AnimationClip("L_move", 2), new AnimationClip("R_move", 2));
		// ArrayState receives its four emitters through fields rather than looking them up.
		ArrayState state = Add<ArrayState>(array);
		state.emitterL1 = Emitter("EmitterL1", array);
		state.emitterL2 = Emitter("EmitterL2", array);
		state.emitterR1 = Emitter("EmitterR1", array);
		state.emitterR2 = Emitter("EmitterR2", array);
		foreach (string cuff in new[] { "Cuff_left", "Cuff_right", "Cuff_center" })
			Add<MeshRenderer>(Obj(cuff, 1.5f, 0, 36.5f, array)).enabled = false;
		float x = 0;
		// The colliders sit at x 0, 1, 2 and 3, because x++ yields its value before adding one.
		foreach (string collider in new[] { "CuffLeftCollider", "CuffRightCollider", "RopeLeftCollider", "RopeRightCollider" })
			Reach(Obj(collider, x++, 0, 36, array), 0.8f);
		MiniMap map = cam.GetComponent<MiniMap>();
		map.goal = foothold;
		map.GoalLabel = "Canadarm2";
	}

	public static void Station5()
	{
		GameObject cam = Mission(5, typeof(State5), typeof(AudioPlayer5), typeof(Inventory5), typeof(Interaction5), typeof(GameOver), "Capcom19", "Capcom8");
		Modules("p1Info");
		Multimeter meter = cam.GetComponent<Multimeter>();
		// The multimeter's mask selects the same layer 8 that Reach uses.
		meter.layer_mask = 1 << Reachable;
		Zone("AntennaLocation", typeof(AntennaLocation), 0, 0, 7, 8, 6, 4);
		GameObject box = Obj("switch_box1_w_ant1b", 0, 0, 10);
		// The switch box itself is reachable, with a flat box of 1.5 by 1.5 by 0.5.
		Box(box, 1.5f, 1.5f, 0.5f).gameObject.layer = Reachable;
		for (int i = 1; i <= 5; i++)
		{
			// Switch i sits at x = (i − 3) × 0.3, from −0.6 to 0.6; its collider sits at x = i −
			// 3, from −2 to 2, with an edge of 0.6.
			Clips(Obj("L6_switch_" + i, (i - 3) * 0.3f, 0, 9.8f, box), new AnimationClip("on", 0.5f), new AnimationClip("off", 0.5f));
			Reach(Obj("SW" + i + "Collider", i - 3, -1.5f, 9.5f, box), 0.6f);
		}
		// Switches is added only after the five switches and their colliders exist.
		Add<Switches>(box);
		cam.GetComponent<MiniMap>().goal = box;
		cam.GetComponent<MiniMap>().GoalLabel = "Antenna";
	}
}
