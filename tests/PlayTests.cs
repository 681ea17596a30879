using UnityEngine;
using Xunit;
using static GameManager.GAME_STATE;

public class PlayTests : Game {

	static bool Enabled(string camera) { return GameObject.Find(camera).camera.enabled; }

	static bool Playing(string clip) { return GameObject.Find("mouse").animation.IsPlaying(clip); }

	[Fact]
	public void Intro_hands_the_view_from_camera_to_camera_as_the_train_comes() {
		Load("Game_Play");
		Assert.True(GameObject.Find("1_Camera").animation.IsPlaying("cut_1"));
		// 30 frames make the one-second cut_1 clip that Levels gives 1_Camera.
		Frames(30);
		Assert.True(Enabled("2_Camera") && !Enabled("1_Camera"));
		Assert.Equal(INTRO, State);
		Assert.Same(GameObject.Find("player").transform, GameObject.Find("skybox").transform.parent);
		Frames(5);
		Assert.True(TrainZ < 300);
		while (TrainZ > 200) Engine.Frame();
		Assert.True(Enabled("3_Camera") && !Enabled("2_Camera"));
		while (TrainZ > 100) Engine.Frame();
		Assert.True(Enabled("Main Camera") && !Enabled("3_Camera"));
	}

	[Fact]
	public void Smoke_bursts_for_a_second_and_a_half_then_settles() {
		Load("Game_Play");
		var smoke = GameObject.Find("smoke").particleEmitter;
		Assert.Equal(80, smoke.localVelocity.y);
		// Game.Load has already run one frame, so these checks fall at 44 and 46 frames in all,
		// either side of the 45 frames that make a second and a half.
		Frames(43);
		Assert.Equal(80, smoke.localVelocity.y);
		Frames(2);
		Assert.Equal(10, smoke.localVelocity.y);
	}

	[Fact]
	public void Catching_slows_the_train_to_a_tenth_and_plays_the_catch() {
		Load("Game_Play");
		while (TrainZ > 40) Engine.Frame();
		var z = TrainZ;
		Engine.Frame();
		// At most 100/10/30, about 0.333, a frame, compared to three decimal places.
		Assert.Equal(100f / 10 / 30, z - TrainZ, 3);
		Assert.True(Playing("catch"));
		Assert.Contains("sound: slow_motion", output.ToString());
	}

	[Fact]
	public void Boarding_puts_the_player_behind_the_train_and_starts_play() {
		ToPlay();
		var player = GameObject.Find("player").transform;
		Assert.Same(GameObject.Find("train").transform, player.parent);
		Assert.Equal(TrainZ - 5, player.position.z, 3);
		Assert.True(Enabled("UI_Camera"));
		Assert.Contains("sound: play_bgm", output.ToString());
	}

	[Fact]
	public void Fight_the_train_pushes_the_gauge_down_and_taps_push_it_up() {
		ToPlay();
		Gauge.current_power = 50;
		Frames(4);
		// With nothing tapped, the power falls by 2 over 4 frames, half a unit a frame.
		Assert.Equal(48, Gauge.current_power);
		Gauge.current_power = 50;
		Do("tap add_force_button");
		// The tap's rise outweighs the push in that same frame, so 50 ends at 54 or more.
		Assert.True(Gauge.current_power >= 54);
		Assert.Equal(Gauge.current_power, GameObject.Find("player_gauge").transform.localScale.x);
		Assert.True(GameObject.Find("spark").particleEmitter.emit);
	}

	[Theory]
	[InlineData(76, "fight2")]
	[InlineData(75, "fight1")]
	[InlineData(35, "fight1")]
	[InlineData(34, "fight3")]
	public void Fight_animation_follows_the_gauge_share(float power, string clip) {
		ToPlay();
		Gauge.current_power = power;
		Engine.Frame();
		Assert.True(Playing(clip));
	}

	[Fact]
	public void Horn_sounds_at_80_percent_at_most_every_3_seconds() {
		ToPlay();
		// The train's push comes before the check: 81 is checked as 80, 80 as 79.
		for (int i = 0; i < 89; i++) { Gauge.current_power = 80; Engine.Frame(); }
		Assert.Equal(0, Count("sound: train_horn"));
		for (int i = 0; i < 89; i++) { Gauge.current_power = 81; Engine.Frame(); }
		Assert.Equal(1, Count("sound: train_horn"));
		for (int i = 0; i < 6; i++) { Gauge.current_power = 81; Engine.Frame(); }
		// If the first horn sounds on the first frame at 81, the next one, 90 frames or three
		// seconds later, falls within these six extra frames.
		Assert.Equal(2, Count("sound: train_horn"));
	}

	[Fact]
	public void Button_blinks_every_change_time_and_holds_while_stopped() {
		ToPlay();
		var button = GameObject.Find("add_force_button");
		var before = button.renderer.material;
		// 15 frames is the 0.5 s change_time from Levels.
		Frames(15);
		Assert.NotSame(before, button.renderer.material);
		Do("tap stop");
		before = button.renderer.material;
		for (int i = 0; i < 30; i++) {
			Engine.Frame();
			Assert.Same(before, button.renderer.material);
		}
	}

	[Fact]
	public void Distance_shows_how_far_the_player_rode_and_the_terrain_leapfrogs() {
		ToPlay();
		Assert.Equal(0, GameObject.Find("terrain1").transform.position.z);
		while (GameObject.Find("player").transform.position.z >= -100) { Gauge.current_power = 50; Engine.Frame(); }
		Engine.Frame();
		// When the player passes z -100, terrain1 jumps from 0 to -400, that is, 200 beyond
		// terrain2 at -200.
		Assert.Equal(-400, GameObject.Find("terrain1").transform.position.z);
		// The distance row shows the player's z, negated and cut to a whole number.
		Assert.Equal((-(int)GameObject.Find("player").transform.position.z).ToString(), Program.Digits("NumberManager"));
	}

	[Fact]
	public void Win_stops_the_train_then_shows_the_overlay_and_stores_the_best() {
		ToPlay();
		Gauge.current_power = 98;
		// 98 plus a tap's rise of 4 or more reaches the clamp at 100, which wins in that same
		// frame.
		Do("tap add_force_button");
		Assert.Equal(PLAYER_WIN, State);
		var distance = Get<NumberManager_CShap>("NumberManager").number;
		Engine.Frame();
		var z = TrainZ;
		Assert.Equal("", Program.Digits("NumberManager"));
		Assert.False(Shown("add_force_button") || Shown("finger"));
		Assert.Null(GameObject.Find("player").transform.parent);
		Do("wait 1");
		Assert.Equal(z, TrainZ);
		Assert.True(Shown("dark_window") && Shown("win_window") && Shown("tab_to_continue"));
		Assert.Contains("sound: win_sound", output.ToString());
		Assert.Equal(distance.ToString(), Program.Digits("score_number"));
		// Game's constructor stores 0 first, so any distance counts as the best.
		Assert.Equal(distance, PlayerPrefs.GetInt("hight_score"));
		Assert.True(Shown("best_score_ui"));
	}

	[Theory]
	[InlineData(0, 80, 80)]
	[InlineData(50, 30, 30)]
	[InlineData(50, 80, 50)]
	public void Best_is_replaced_when_none_is_stored_or_the_distance_is_lower(int stored, int distance, int best) {
		Load("Game_Play");
		PlayerPrefs.SetInt("hight_score", stored);
		Get<NumberManager_CShap>("NumberManager").number = distance;
		// Calls the win handler directly, without playing up to a win.
		GameObject.Find("result_view").SendMessage("OnPlayerWin");
		Do("wait 1");
		Assert.Equal(best, PlayerPrefs.GetInt("hight_score"));
	}

	[Fact]
	public void Lose_lets_the_train_run_on_then_shows_the_fail_overlay() {
		ToPlay();
		Gauge.current_power = 1;
		Frames(2);
		// Half a unit a frame takes 1 down to 0 in two frames.
		Assert.Equal(PLAYER_LOSE, State);
		Frames(2);
		var z = TrainZ;
		Do("wait 1");
		Assert.True(TrainZ < z);
		Assert.Null(GameObject.Find("player").transform.parent);
		Assert.True(Shown("dark_window") && Shown("fail_window") && !Shown("win_window"));
		Assert.Contains("sound: fail_sound", output.ToString());
	}

	[Fact]
	public void Riding_past_90000_is_a_loss() {
		ToPlay();
		GameObject.Find("train").transform.position = new Vector3(0, 0, -89990);
		Engine.Frame();
		Assert.Equal(PLAY, State);
		GameObject.Find("train").transform.position = new Vector3(0, 0, -90000);
		Engine.Frame();
		// -89990 stays in play and -90000 ends it, so the limit lies between.
		Assert.Equal(PLAYER_LOSE, State);
	}

	[Fact]
	public void Gauge_clamps_and_ends_the_game_at_either_end() {
		Load("Game_Play");
		// addforce clamps to 0..100 and sets the end state at once, without running a frame.
		Gauge.addforce(500);
		Assert.Equal(100, Gauge.current_power);
		Assert.Equal(PLAYER_WIN, State);
		Gauge.addforce(-500);
		Assert.Equal(0, Gauge.current_power);
		Assert.Equal(PLAYER_LOSE, State);
	}

	[Fact]
	public void Gauge_bars_meet_where_the_power_lies() {
		Load("Game_Play");
		Gauge.current_power = 30;
		Engine.Frame();
		Assert.Equal(30, GameObject.Find("player_gauge").transform.localScale.x);
		Assert.Equal(-35, GameObject.Find("player_gauge").transform.localPosition.z);
		Assert.Equal(70, GameObject.Find("subway_gauge").transform.localScale.x);
		// Power 30 centres the player's bar at -50 + 30/2 and the train's at 50 - 70/2, so both
		// reach z -20.
		Assert.Equal(15, GameObject.Find("subway_gauge").transform.localPosition.z);
	}

	[Theory]
	[InlineData("tap stop")]
	[InlineData("key Menu")]
	public void Pause_freezes_play_and_brings_the_menu_on(string input) {
		ToPlay();
		Do(input);
		Assert.Equal(STOP, State);
		Engine.Frame();
		Assert.False(GameObject.Find("GameManager").audio.isPlaying);
		var z = TrainZ;
		var power = Gauge.current_power;
		Do("wait 1");
		Assert.Equal(z, TrainZ);
		Assert.Equal(power, Gauge.current_power);
		// 6 is above 0, so Program's status lists stop_menu as shown.
		Assert.Equal(6, GameObject.Find("stop_menu").transform.localPosition.x);
		// Speed 0 holds the mouse's clip in place.
		Assert.Equal(0, GameObject.Find("mouse").animation["fight1"].normalizedSpeed);
	}

	[Fact]
	public void Pause_menu_resumes_restarts_or_leaves_for_the_title() {
		ToPlay();
		Do("tap stop");
		Do("tap resume");
		Engine.Frame();
		Assert.Equal(PLAY, State);
		Assert.Equal(-1, GameObject.Find("stop_menu").transform.localPosition.x);
		var z = TrainZ;
		Engine.Frame();
		Assert.True(TrainZ < z);
		Do("tap stop");
		Do("tap restart");
		// Restart reloads the level, so the train is back at 300 and the state starts again from
		// NONE.
		Assert.Equal(300, TrainZ);
		Assert.Equal(NONE, State);
		Until(PLAY);
		Do("tap stop");
		Do("tap title");
		Assert.Equal("Main_Title", Application.loadedLevelName);
	}

	[Fact]
	public void Dark_window_leaves_for_the_title_after_the_end_but_not_from_the_pause() {
		ToPlay();
		Do("tap stop");
		Do("tap dark_window");
		// During the pause, the dark window does not leave the level.
		Assert.Equal("Game_Play", Application.loadedLevelName);
		Do("tap resume");
		Engine.Frame();
		Gauge.addforce(500);
		Do("wait 1");
		var distance = Get<NumberManager_CShap>("NumberManager").number;
		Do("tap dark_window");
		Assert.Equal("Main_Title", Application.loadedLevelName);
		// The title level's best row shows the distance just stored as the best.
		Assert.Equal(distance.ToString(), Program.Digits("NumberManager"));
	}
}
