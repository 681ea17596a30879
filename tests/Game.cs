using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the start's levels through the stand-in's frame loop, as a player does.</summary>
public abstract class Game {
	protected readonly StringWriter output = new StringWriter();

	protected Game() {
		Console.SetOut(output);
		Levels.Register();
		Engine.quit = false;
		PlayerPrefs.SetInt("hight_score", 0);
	}

	protected static string Do(string line) { return Program.Do(line); }

	protected static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	protected static void Frames(int count) { for (int i = 0; i < count; i++) Engine.Frame(); }

	protected static void Load(string level) {
		Engine.Load(level);
		Engine.Frame();
	}

	protected static GameManager.GAME_STATE State { get { return Get<GameManager>("GameManager").game_state; } }

	protected static Power_gauge_bar Gauge { get { return Get<Power_gauge_bar>("GUI"); } }

	protected static float TrainZ { get { return GameObject.Find("train").transform.position.z; } }

	protected static bool Shown(string name) { return GameObject.Find(name).renderer.enabled; }

	/// <summary>Runs frames until the game reaches the state, at most a minute of play.</summary>
	protected static void Until(GameManager.GAME_STATE state) {
		for (int i = 0; i < 1800 && State != state; i++) Engine.Frame();
		Assert.Equal(state, State);
	}

	protected static void ToPlay() {
		Load("Game_Play");
		Until(GameManager.GAME_STATE.PLAY);
	}

	protected int Count(string line) { return output.ToString().Split('\n').Count(l => l.Trim() == line); }
}
