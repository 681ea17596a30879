// The two levels as the host lays them out in place of Unity's scene files: the objects that the
// scripts look up, with their names, tags, components and inspector values. Art is a blank placeholder.
using UnityEngine;

public static class Levels {

	/// <summary>
	/// Engine keeps one build action per name, so registering a name again replaces it; Engine.Load
	/// clears the scene and then runs the action.
	/// </summary>
	public static void Register() {
		Engine.AddLevel("Main_Title", Title);
		Engine.AddLevel("Game_Play", Play);
	}

	/// <summary>
	/// Each GameObject joins Engine.scene in its constructor. The parent is set first, so
	/// localPosition is then relative to it: stop_menu, at local x -1 under result_view at (0, 90,
	/// -1), lands at world (-1, 90, -1).
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// A disabled renderer hides the object without removing it, so Find still returns it; Program
	/// reads renderer.enabled to decide what shows.
	/// </summary>
	static Renderer Art(GameObject go, bool shown = true) {
		var r = go.AddComponent<Renderer>();
		r.material = new Material { name = go.name };
		r.enabled = shown;
		return r;
	}

	/// <summary>A box that a tap or the train can hit.</summary>
	static GameObject Box(string name, GameObject parent, float x, float y, float z, float size = 2, float depth = 1) {
		var go = Obj(name, parent, x, y, z);
		// The engine takes localScale as the full size of a box centred on the position, for both
		// triggers and taps: size 2 spans 1 either side.
		go.transform.localScale = new Vector3(size, size, depth);
		go.AddComponent<Collider>();
		return go;
	}

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static GameObject Emitter(string name, GameObject parent) {
		var go = Obj(name, parent);
		go.AddComponent<ParticleEmitter>();
		return go;
	}

	/// <summary>A row of digit sprites, left to right, under a NumberManager_CShap.</summary>
	static NumberManager_CShap Numbers(string name, GameObject parent, float y) {
		var row = Obj(name, parent, -10, y, 0);
		for (int i = 0; i < 5; i++) {
			// Digits sit 4.71137 apart from x -10, so the fifth is at about 8.85;
			// GetComponentsInChildren keeps child order, so Program.Digits reads them left to
			// right.
			var digit = Obj("digit" + i, row, 4.71137f * i, 0, 0);
			digit.AddComponent<select_number_CShap>();
			Art(digit);
		}
		return row.AddComponent<NumberManager_CShap>();
	}

	static void Title() {
		var camera = Obj("Main Camera", null, 0, 0, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		Numbers("NumberManager", null, 8).number_state = NumberManager_CShap.State.SHOW;

		var information = Obj("information", null, 0, 0, -2);
		information.tag = "information";
		Art(Box("dark_window", information, 0, 0, 0, 40));
		// These boxes span z -3.5 to -2.5, in front of the panel's dark_window at -2.5 to -1.5, so
		// a tap ray running along +z from the camera enters them first, and Cast keeps the
		// nearest.
		Art(Box("About_us", information, -6, 3, -1));
		Art(Box("Contect_us", information, 0, 3, -1));
		Art(Box("Rate_Review", information, 6, 3, -1));
		var creator = Box("creator_view", null, 0, 0, -2, 40);
		creator.tag = "creator";
		Art(creator);

		var menu = Obj("Title_Menu");
		menu.AddComponent<AudioSource>();
		var title = menu.AddComponent<Title_Menu>();
		title.Game_Scene = "Game_Play";
		// MakePrefab takes the panel out of the scene, so FindWithTag finds nothing until a copy
		// is made; the copy's root gets "(Clone)", while its children keep their names for "tap
		// About_us".
		title.information = Engine.MakePrefab(information);
		title.creator_view = Engine.MakePrefab(creator);
		title.button_down_sound = Clip("button_down");

		// This button shares x and y with the panel's dark_window but starts at z -0.5, so while a
		// panel is out, a tap here meets the panel first.
		Art(Box("playbutton", null, 0, 0, 0));
		Art(Box("gamecenter", null, -6, -6, 0));
		Art(Box("facebook", null, 6, -6, 0));
		Art(Box("info_button", null, 6, 6, 0));
	}

	static void Play() {
		Obj("1_Camera").AddComponent<Camera>();
		// The cut_1 clip lasts one second, 30 frames at 1/30 s each.
		GameObject.Find("1_Camera").AddComponent<Animation>().AddClip("cut_1", 1);
		// Camera.mainCamera needs the MainCamera tag on an enabled camera, so until Main Camera is
		// switched on it gives null and Program measures taps from the origin.
		foreach (var name in new[] { "2_Camera", "3_Camera", "Main Camera", "UI_Camera" })
			Obj(name, null, 0, 0, -10).AddComponent<Camera>().enabled = false;
		GameObject.Find("Main Camera").tag = "MainCamera";
		Obj("camera cut scene").AddComponent<CameraAnimation>().camera_action = CameraAnimation.CAMERA_ACTION.Num1;
		Obj("skybox");
		GameObject[] terrain = { Obj("terrain1"), Obj("terrain2", null, 0, 0, -200) };

		// Between the train and z 0, in the order the train meets them.
		Box("2_camera_check", null, 0, 0, 240, 10, 2);
		// Boxes meet when their centres are closer than half their summed sizes on every axis;
		// with the train's depth 10 and this 2, that is under 6 on z, so this check is met once
		// the train falls below 166.
		Box("3_camera_check", null, 0, 0, 160, 10, 2);
		Box("catch_point", null, 0, 0, 40, 10, 2).tag = "catch";

		var train = Obj("train", null, 0, 0, 300);
		train.transform.localScale = new Vector3(4, 4, 10);
		train.transform.forward = new Vector3(0, 0, -1);
		train.AddComponent<Collider>();
		train.AddComponent<AudioSource>();
		var body = Obj("train_body", train);
		body.AddComponent<Animation>().AddClip("run", 1);
		body.AddComponent<run_animation>();
		var smoke = Obj("smoke", train, 0, 3, 0);
		smoke.AddComponent<ParticleEmitter>();
		smoke.AddComponent<ParticleAnimator>();
		var subway = train.AddComponent<subway>();
		subway.velocity = 100;
		subway.subway_power = 1;
		subway.animation_object = body;
		subway.train_blow = Clip("train_blow");
		subway.train_horn = Clip("train_horn");
		subway.move_train = Clip("move_train");
		subway.slow_motion = Clip("slow_motion");
		subway.spark = Emitter("spark", train);
		subway.spark2 = Emitter("spark2", train);
		// particle_smoke sits on the same object as the smoke's emitter and animator, so its
		// particleEmitter property reaches that emitter.
		subway.smoke = smoke.AddComponent<particle_smoke>();

		var player = Obj("player");
		player.tag = "Player";
		var mouse = Obj("mouse", player).AddComponent<Animation>();
		foreach (var clip in new[] { "idle", "catch", "fight1", "fight2", "fight3", "die" }) mouse.AddClip(clip, 2);
		mouse.gameObject.AddComponent<PlayerAnimation>();
		var controller = player.AddComponent<PlayerController>();
		controller.player_power = 5;
		controller.catch_target = train;
		controller.right_smoke = Emitter("right_smoke", player);
		controller.left_smoke = Emitter("left_smoke", player);

		var manager = Obj("GameManager");
		manager.AddComponent<AudioSource>();
		var game = manager.AddComponent<GameManager>();
		game.terrain_length = 200;
		game.terrain_array = terrain;
		game.play_bgm = Clip("play_bgm");

		// Taps aim at the target's x and y and run along +z, and the track's boxes stay within a
		// few units of y 0, so taps on this UI near y 100 never reach the train or the checks.
		var gui = Obj("GUI", null, 0, 110, 0);
		gui.tag = "GUI";
		var gauge = gui.AddComponent<Power_gauge_bar>();
		gauge.MAX_POWER = 100;
		gauge.current_power = 50;
		Art(gauge.player_gauge = Obj("player_gauge", gui));
		Art(gauge.subway_gauge = Obj("subway_gauge", gui));
		Art(gauge.symbol = Obj("symbol", gui));
		Numbers("NumberManager", null, 115).gameObject.tag = "number";

		// The screen's buttons lie in front of the dark window, which is off until a pause or the end.
		var button = Box("add_force_button", null, -10, 100, 0);
		button.tag = "button";
		var finger = Obj("finger", null, -10, 104, 0);
		var blinks = new[] { button.AddComponent<add_force_button_ani>(), finger.AddComponent<add_force_button_ani>() };
		foreach (var blink in blinks) {
			Art(blink.gameObject);
			blink.button_1 = new Material { name = "button_1" };
			blink.button_2 = new Material { name = "button_2" };
			// Half a second is 15 frames.
			blink.change_time = 0.5f;
		}
		Art(Box("stop", null, 10, 100, 0));
		var dark = Box("dark_window", null, 0, 100, 5, 40);
		Art(dark, false);
		// With its collider off, Cast skips the window until a script turns it back on.
		dark.collider.enabled = false;
		foreach (var name in new[] { "win_window", "fail_window", "tab_to_continue" }) Art(Obj(name, null, 0, 100, 1), false);

		// Program's status counts stop_menu as shown once its local x is above 0; it starts at -1.
		var view = Obj("result_view", null, 0, 90, -1);
		Art(view, false);
		view.AddComponent<AudioSource>();
		var menu = Obj("stop_menu", view, -1, 0, 0);
		Art(Box("restart", menu, 0, 3, 0));
		Art(Box("resume", menu, 0, 0, 0));
		Art(Box("title", menu, 0, -3, 0));
		var result = view.AddComponent<result_view>();
		result.stop_menu = new Material { name = "stop_menu" };
		result.win_sound = Clip("win_sound");
		result.fail_sound = Clip("fail_sound");
		result.button_down_sound = Clip("button_down");
		result.score_number = Numbers("score_number", view, -5);
		Art(result.score_M = Obj("score_M", view), false);
		Art(result.best_score_ui = Obj("best_score_ui", view), false);
		result.button_ani_script = blinks[0];
		result.finger_ani_script = blinks[1];
	}
}
