/*
 * Drives the title scene through the Game base's scripted input and checks what it shows, stores
 * and reports: the stored best, button taps that load levels, play sounds or log activity calls,
 * the info and credits panels, and the back key. Each test loads Main_Title itself and sets any
 * best score before that load. Results are read from the logged output, from tagged objects or
 * from engine state. The helpers near the end drive the number display directly and read it back
 * one character per digit slot.
 */
using UnityEngine;
using Xunit;

public class TitleTests : Game {

	/// <summary>
	/// True while an active object carries the tag, so a panel that was destroyed or deactivated
	/// counts as closed.
	/// </summary>
	static bool Open(string tag) { return GameObject.FindWithTag(tag) != null; }

	[Fact]
	public void Best_distance_is_drawn_from_the_stored_best() {
		// The best is set before the load so the scene starts with it.
		PlayerPrefs.SetInt("hight_score", 427);
		Load("Main_Title");
		Assert.Equal("427", Program.Digits("NumberManager"));
	}

	[Fact]
	public void Play_button_sounds_and_loads_the_game_level() {
		Load("Main_Title");
		Do("tap playbutton");
		Assert.Equal("Game_Play", Application.loadedLevelName);
		Assert.Contains("sound: button_down", output.ToString());
	}

	[Fact]
	public void Leaderboard_sends_a_best_other_than_zero_then_opens() {
		Load("Main_Title");
		Do("tap gamecenter");
		// With no best stored, the tap opens the leaderboard once and sends no score.
		Assert.DoesNotContain("openfeint_sendscore", output.ToString());
		Assert.Equal(1, Count("activity: openfeint_Leaderboards()"));
		PlayerPrefs.SetInt("hight_score", 12);
		Load("Main_Title");
		Do("tap gamecenter");
		Assert.Equal(1, Count("activity: openfeint_sendscore(12)"));
	}

	[Fact]
	public void Share_sends_the_best() {
		PlayerPrefs.SetInt("hight_score", 7);
		Load("Main_Title");
		Do("tap facebook");
		Assert.Equal(1, Count("activity: fbShareNote(my bestscore is 7M!!)"));
	}

	[Fact]
	public void Info_panel_opens_and_its_dark_window_closes_it() {
		Load("Main_Title");
		Do("tap info_button");
		Assert.True(Open("information"));
		Do("tap dark_window");
		Assert.False(Open("information"));
	}

	[Fact]
	public void Credits_hide_the_banner_and_a_tap_on_them_shows_it_again() {
		Load("Main_Title");
		Do("tap info_button");
		Do("tap About_us");
		Assert.False(Open("information"));
		Assert.True(Open("creator"));
		Assert.Equal(1, Count("activity: onAdHide()"));
		Do("tap creator");
		Assert.False(Open("creator"));
		Assert.Equal(1, Count("activity: onAdShow()"));
	}

	[Theory]
	[InlineData("Contect_us", "activity: sendMail()")]
	[InlineData("Rate_Review", "activity: appLink()")]
	public void Contact_and_rate_close_the_info_panel_and_call_the_activity(string button, string call) {
		Load("Main_Title");
		Do("tap info_button");
		Do("tap " + button);
		Assert.False(Open("information"));
		Assert.Equal(1, Count(call));
	}

	[Fact]
	public void Back_key_closes_a_panel_and_quits_only_a_second_after() {
		Load("Main_Title");
		Do("tap info_button");
		Do("tap About_us");
		Do("key Escape");
		Assert.False(Open("creator"));
		// With no panel open, an Escape followed 0.9 seconds later by another must not quit yet.
		Do("key Escape");
		Do("wait 0.9");
		Do("key Escape");
		Assert.False(Engine.quit);
		Do("tap info_button");
		Do("key Escape");
		Assert.False(Open("information"));
		// After Escape has closed the info panel, another Escape 1.1 seconds later does quit.
		Do("wait 1.1");
		Do("key Escape");
		Assert.True(Engine.quit);
	}

	/// <summary>
	/// Loads the title and returns its number display with the fill side forced, so each test
	/// starts from the same setup.
	/// </summary>
	static NumberManager_CShap Numbers(NumberManager_CShap.Sort sort) {
		Load("Main_Title");
		var numbers = Get<NumberManager_CShap>("NumberManager");
		numbers.number_sort = sort;
		return numbers;
	}

	static string Slots(NumberManager_CShap numbers) {
		var shown = "";
		// Slots are read in child order, and a slot whose renderer is off shows as an underscore,
		// so 907 filled from the left over five slots reads 907__.
		foreach (var digit in numbers.gameObject.GetComponentsInChildren<select_number_CShap>())
			shown += digit.renderer.enabled ? digit.number.ToString() : "_";
		return shown;
	}

	[Fact]
	public void Numbers_fill_from_their_side_blank_the_rest_and_place_the_marker() {
		var numbers = Numbers(NumberManager_CShap.Sort.LEFT);
		numbers.M = new GameObject("M");
		numbers.M.AddComponent<Renderer>();
		numbers.SetNumber(907);
		Assert.Equal("907__", Slots(numbers));
		// The marker's x is expected to be three times the step, one step per digit of 907.
		Assert.Equal(4.71137f * 3, numbers.M.transform.localPosition.x, 4);
		numbers.number_sort = NumberManager_CShap.Sort.RIGHT;
		numbers.SetNumber(42);
		Assert.Equal("___42", Slots(numbers));
		// Six digits do not fit in five slots, so the display keeps showing 42.
		numbers.SetNumber(123456);
		Assert.Equal("___42", Slots(numbers));
		numbers.number_state = NumberManager_CShap.State.HIDE;
		numbers.SetNumber(5);
		Assert.Equal("_____", Slots(numbers));
		Assert.False(numbers.M.renderer.enabled);
	}

	[Fact]
	public void Numbers_from_a_string_pad_with_zeros_from_the_right() {
		var numbers = Numbers(NumberManager_CShap.Sort.LEFT);
		// A string value pads the unused slots with zeros instead of blanks.
		numbers.SetNumber("42");
		Assert.Equal("00042", Slots(numbers));
	}

	[Theory]
	[InlineData(5, 0.6875f)]
	[InlineData(12, 0.8125f)]
	[InlineData(-3, 0.53125f)]
	public void A_digit_scrolls_its_texture_to_the_digit_within_0_to_9(int digit, float offset) {
		Load("Main_Title");
		var first = Get<select_number_CShap>("digit0");
		first.number = digit;
		// One frame runs before the offset is read, so the digit's update has applied its number;
		// 12 and -3 must give offsets like those of digits in range.
		Engine.Frame();
		Assert.Equal(offset, first.renderer.material.GetTextureOffset("_MainTex").x, 5);
	}
}
