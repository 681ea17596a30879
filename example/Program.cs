// The start: registers the two levels, loads "Main_Title", then plays lines of typed input until
// their end or Application.Quit, printing after each line what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {

	public static void Main() {
		Levels.Register();
		Engine.Load("Main_Title");
		Engine.Frame();
		Console.WriteLine(Status());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			if (line.Trim().Length > 0) Console.WriteLine(Do(line));
		}
	}

	/// <summary>tap NAME (an object's name or tag), key Escape|Menu, or wait SECONDS; returns the status line.</summary>
	public static string Do(string line) {
		var words = line.Trim().Split(' ', 2);
		var arg = words.Length > 1 ? words[1] : "";
		if (words[0] == "tap") {
			var target = GameObject.Find(arg) ?? GameObject.FindWithTag(arg);
			if (target == null) return "nothing named " + arg + " is on screen";
			var camera = Camera.mainCamera;
			var point = target.transform.position - (camera == null ? new Vector3(0, 0, 0) : camera.transform.position);
			Engine.SetTouch(new Vector2(point.x, point.y));
			Engine.Frame();
		} else if (words[0] == "key" && Enum.TryParse(arg, out KeyCode key)) {
			Engine.SetKey(key);
			Engine.Frame();
		} else if (words[0] == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)) {
			for (int i = (int)Math.Round(seconds * 30); i > 0 && !Engine.quit; i--) Engine.Frame();
		} else {
			return "say: tap NAME, key Escape, key Menu or wait SECONDS";
		}
		// A level just loaded shows once its scripts have started.
		if (Engine.frames == 0) Engine.Frame();
		return Status();
	}

	/// <summary>The digits that a row of select_number_CShap shows.</summary>
	public static string Digits(string name) {
		return string.Concat(GameObject.Find(name).GetComponentsInChildren<select_number_CShap>().Where(d => d.renderer.enabled).Select(d => d.number));
	}

	public static string Status() {
		if (Application.loadedLevelName == "Main_Title") {
			var panel = GameObject.FindWithTag("information") != null ? "information" : GameObject.FindWithTag("creator") != null ? "creator" : "none";
			return "[title] best: " + Digits("NumberManager") + " | panel: " + panel;
		}
		var camera = new[] { "1_Camera", "2_Camera", "3_Camera", "Main Camera" }.FirstOrDefault(c => GameObject.Find(c).camera.enabled);
		var shown = new[] { "dark_window", "win_window", "fail_window" }.Where(n => GameObject.Find(n).renderer.enabled).ToList();
		if (GameObject.Find("stop_menu").transform.localPosition.x > 0) shown.Add("stop_menu");
		return "[play] state: " + GameObject.Find("GameManager").GetComponent<GameManager>().game_state
			+ " | train z: " + GameObject.Find("train").transform.position.z.ToString("0.0", CultureInfo.InvariantCulture)
			+ " | distance: " + Digits("NumberManager")
			+ " | power: " + GameObject.Find("GUI").GetComponent<Power_gauge_bar>().current_power
			+ " | camera: " + camera
			+ " | shown: " + (shown.Count == 0 ? "none" : string.Join(" ", shown))
			+ " | result: " + Digits("score_number");
	}
}
