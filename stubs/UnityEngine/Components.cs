// Stand-in for the Unity engine (not Unity itself): the built-in components that the scripts use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Material : Object {
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
		public Vector2 GetTextureOffset(string property) { return offsets.TryGetValue(property, out var v) ? v : new Vector2(0, 0); }
	}

	public class AudioClip : Object { }

	public class Renderer : Behaviour {
		public Material material;
	}

	public class Collider : Behaviour { }

	public class ParticleEmitter : Behaviour {
		public bool emit;
		public Vector3 localVelocity;
	}

	public class ParticleAnimator : Component {
		public Vector3 force;
	}

	public class Camera : Behaviour {
		/// <summary>The first enabled camera tagged "MainCamera".</summary>
		public static Camera mainCamera {
			get { return Engine.scene.Where(g => g.active && g.tag == "MainCamera").Select(g => g.camera).FirstOrDefault(c => c != null && c.enabled); }
		}

		/// <summary>Screen points are world units across the camera's view; the ray runs along +z.</summary>
		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray(transform.position + new Vector3(position.x, position.y, 0), new Vector3(0, 0, 1));
		}
	}

	/// <summary>Prints each sound that it starts, by clip name.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; Console.WriteLine("sound: " + clip.name); }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip shot) { Console.WriteLine("sound: " + shot.name); }
	}

	public class AnimationState {
		public float normalizedSpeed = 1;
		public float time;
		public float length;
		internal bool playing;
	}

	public class Animation : Behaviour {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] { get { return name != null && states.TryGetValue(name, out var s) ? s : null; } }

		/// <summary>Adds a clip of this length, in seconds at normalizedSpeed 1.</summary>
		public void AddClip(string name, float length) { states[name] = new AnimationState { length = length }; }

		/// <summary>Stops the others; a clip already playing goes on where it is.</summary>
		public bool Play(string name) {
			var state = this[name];
			if (state == null) return false;
			foreach (var s in states.Values.Where(s => s != state)) s.playing = false;
			if (!state.playing) { state.playing = true; state.time = 0; }
			return true;
		}

		public bool IsPlaying(string name) { return this[name] != null && this[name].playing; }

		internal void Tick() {
			foreach (var s in states.Values.Where(s => s.playing)) {
				s.time += Time.deltaTime * s.normalizedSpeed;
				if (s.time > s.length) s.playing = false;
			}
		}
	}
}
