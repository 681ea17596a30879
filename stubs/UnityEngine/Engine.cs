// Stand-in for the Unity engine (not Unity itself): the scene, the frame loop, messages, coroutines,
// triggers, and the calls by which a host registers and loads levels, runs frames and feeds input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static string pending;
		internal static Vector2? touch;
		internal static KeyCode? key;
		static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static List<KeyValuePair<IEnumerator, double>> routines = new List<KeyValuePair<IEnumerator, double>>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static bool quit;

		/// <summary>Frames run since the level loaded.</summary>
		public static int frames { get; private set; }

		public static void AddLevel(string name, Action build) { levels[name] = build; }

		public static void Load(string name) {
			scene.Clear(); doomed.Clear(); routines.Clear(); touching.Clear();
			pending = null;
			frames = 0;
			Application.loadedLevelName = name;
			Console.WriteLine("level: " + name);
			levels[name]();
		}

		/// <summary>Takes a built object and its children out of the level, to serve as a prefab.</summary>
		public static GameObject MakePrefab(GameObject go) {
			foreach (var g in go.Tree()) scene.Remove(g);
			return go;
		}

		/// <summary>A touch that begins at this screen point, for the next frame only.</summary>
		public static void SetTouch(Vector2 position) { touch = position; }

		/// <summary>A key held for the next frame only.</summary>
		public static void SetKey(KeyCode code) { key = code; }

		static List<MonoBehaviour> Scripts() {
			return scene.Where(g => g.active).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList();
		}

		public static void Frame() {
			foreach (var s in Scripts().Where(s => !s.started)) { s.started = true; Call(s, "Start"); }
			Triggers();
			foreach (var s in Scripts()) Call(s, "Update");
			frames++;
			foreach (var a in scene.Where(g => g.active).Select(g => g.animation).Where(a => a != null)) a.Tick();
			foreach (var r in routines.Where(r => r.Value <= Time.time + 1e-4).ToList()) { routines.Remove(r); Step(r.Key); }
			touch = null; key = null;
			foreach (var go in doomed.OfType<GameObject>()) {
				go.transform.parent = null;
				foreach (var g in go.Tree()) scene.Remove(g);
			}
			doomed.Clear();
			if (pending != null) Load(pending);
		}

		static void Step(IEnumerator routine) {
			if (!routine.MoveNext()) return;
			var wait = routine.Current as WaitForSeconds;
			routines.Add(new KeyValuePair<IEnumerator, double>(routine, Time.time + (wait == null ? 0 : wait.seconds)));
		}

		/// <summary>Calls a script's method by name, public or private; an IEnumerator result runs as a coroutine.
		/// Returns false when the script has no such method. An error is logged and play goes on, as in Unity.</summary>
		internal static bool Call(MonoBehaviour script, string method, params object[] args) {
			var m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			try {
				var result = m.Invoke(script, m.GetParameters().Length == 0 ? null : args);
				if (result is IEnumerator routine) Step(routine);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine("error in " + script.GetType().Name + "." + method + ": " + e.InnerException);
			}
			return true;
		}

		static IEnumerable<Collider> Colliders() {
			return scene.Where(g => g.active).Select(g => g.collider).Where(c => c != null && c.enabled);
		}

		static bool Overlap(Collider a, Collider b) {
			Vector3 pa = a.transform.position, pb = b.transform.position, sa = a.transform.localScale, sb = b.transform.localScale;
			return Math.Abs(pa.x - pb.x) * 2 < Math.Abs(sa.x) + Math.Abs(sb.x)
				&& Math.Abs(pa.y - pb.y) * 2 < Math.Abs(sa.y) + Math.Abs(sb.y)
				&& Math.Abs(pa.z - pb.z) * 2 < Math.Abs(sa.z) + Math.Abs(sb.z);
		}

		static void Triggers() {
			var all = Colliders().ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					if (!Overlap(all[i], all[j])) continue;
					now.Add((all[i], all[j]));
					if (touching.Contains((all[i], all[j]))) continue;
					foreach (var s in all[i].gameObject.components.OfType<MonoBehaviour>().ToList()) Call(s, "OnTriggerEnter", all[j]);
					foreach (var s in all[j].gameObject.components.OfType<MonoBehaviour>().ToList()) Call(s, "OnTriggerEnter", all[i]);
				}
			touching = now;
		}

		/// <summary>The nearest collider box that the ray enters (slab test on the box from position and scale).</summary>
		internal static Collider Cast(Ray ray, float distance) {
			Collider best = null;
			float bestNear = distance;
			foreach (var c in Colliders()) {
				Vector3 p = c.transform.position, s = c.transform.localScale;
				float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] lo = { p.x - Math.Abs(s.x) / 2, p.y - Math.Abs(s.y) / 2, p.z - Math.Abs(s.z) / 2 };
				float[] hi = { p.x + Math.Abs(s.x) / 2, p.y + Math.Abs(s.y) / 2, p.z + Math.Abs(s.z) / 2 };
				float near = 0, far = float.PositiveInfinity;
				for (int i = 0; i < 3 && near <= far; i++) {
					if (d[i] == 0) { if (o[i] < lo[i] || o[i] > hi[i]) near = float.PositiveInfinity; continue; }
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near < bestNear) { best = c; bestNear = near; }
			}
			return best;
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		public static float deltaTime { get { return 1f / 30; } }
		internal static double time { get { return Engine.frames / 30.0; } }
	}

	public static class Application {
		public static int targetFrameRate;
		public static string loadedLevelName { get; internal set; }

		/// <summary>The named level replaces this one at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.pending = name; }

		public static void Quit() { Console.WriteLine("quit"); Engine.quit = true; }
	}

	public static class Screen {
		public static void SetResolution(int width, int height, bool fullscreen) { }
	}

	public enum KeyCode { Escape, Menu }

	public enum TouchPhase { Began }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		public static int touchCount { get { return Engine.touch == null ? 0 : 1; } }
		public static Touch GetTouch(int index) { return new Touch { position = Engine.touch.Value, phase = TouchPhase.Began }; }
		public static bool GetKey(KeyCode code) { return Engine.key == code; }
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) {
			var c = Engine.Cast(ray, distance);
			hit = new RaycastHit { transform = c == null ? null : c.transform };
			return c != null;
		}
	}

	/// <summary>Kept in memory for the run; "" and 0 when unset.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, string> strings = new Dictionary<string, string>();
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static string GetString(string key) { return strings.TryGetValue(key, out var v) ? v : ""; }
		public static void SetString(string key, string value) { strings[key] = value; }
		public static int GetInt(string key) { return ints.TryGetValue(key, out var v) ? v : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	/// <summary>Stands in for the game's Android activity and the services behind it: each call is printed, nothing else.</summary>
	public class AndroidJavaObject {
		public void Call(string method, params object[] args) {
			Console.WriteLine("activity: " + method + "(" + string.Join(", ", args) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) { }
		public T GetStatic<T>(string field) where T : AndroidJavaObject, new() { return new T(); }
	}
}
