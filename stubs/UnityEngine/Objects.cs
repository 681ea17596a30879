// Stand-in for the Unity engine (not Unity itself): objects, components, scripts and transforms.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }

		/// <summary>Copies a prefab with its children and components into the level.</summary>
		public static Object Instantiate(Object original) {
			// A component passed here throws on the cast; Unity's Instantiate also copies a
			// component's object.
			return Copy((GameObject)original, null);
		}

		static GameObject Copy(GameObject from, Transform parent) {
			var to = new GameObject(parent == null ? from.name + "(Clone)" : from.name) { tag = from.tag, active = from.activeSelf };
			to.transform.parent = parent;
			to.transform.localPosition = from.transform.localPosition;
			to.transform.localScale = from.transform.localScale;
			to.transform.forward = from.transform.forward;
			// Components are shallow copies whose references still point at the original's
			// objects; Unity redirects references inside the copied hierarchy to the copies.
			foreach (var c in from.components.Skip(1)) to.components.Add(c.CopyTo(to));
			foreach (var child in from.transform.children) Copy(child.gameObject, to.transform);
			return to;
		}

		/// <summary>Removes the object, with its children, at the end of the frame.</summary>
		public static void Destroy(Object obj) { Engine.doomed.Add(obj); }
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		public string tag = "Untagged";

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		/// <summary>Active when it and all its parents are.</summary>
		public bool active {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.active); }
			set { activeSelf = value; }
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public T AddComponent<T>() where T : Component, new() {
			// No Awake or OnEnable runs here; Unity calls them as the component is added to an
			// active object.
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		internal IEnumerable<GameObject> Tree() {
			return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));
		}

		/// <summary>This object's and its active children's components, in child order.</summary>
		public T[] GetComponentsInChildren<T>() {
			return Tree().Where(g => g.active).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		/// <summary>Calls the named method on the object's scripts; logs an error when none has it.</summary>
		public void SendMessage(string method) {
			bool received = false;
			foreach (var s in components.OfType<MonoBehaviour>().ToList()) received |= Engine.Call(s, method);
			if (!received) Console.Error.WriteLine("SendMessage " + method + " has no receiver!");
		}

		public static GameObject Find(string name) {
			bool root = name.StartsWith("/");
			name = name.TrimStart('/');
			// Only whole names match; Unity's Find also follows a path such as parent/child.
			return Engine.scene.FirstOrDefault(g => g.active && g.name == name && (!root || g.transform.parent == null));
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return Engine.scene.FirstOrDefault(g => g.active && g.tag == tag);
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Camera camera { get { return gameObject.camera; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		public ParticleEmitter particleEmitter { get { return gameObject.particleEmitter; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public void SendMessage(string method) { gameObject.SendMessage(method); }

		internal Component CopyTo(GameObject to) {
			var c = (Component)MemberwiseClone();
			c.gameObject = to;
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public static void print(object message) { Console.WriteLine(message); }
	}

	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 forward = new Vector3(0, 0, 1);

		/// <summary>A child moves with its parent.</summary>
		public Vector3 position {
			// Parent rotation and scale are ignored; Unity's world position applies them.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				var world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}

		/// <summary>Turns the object about the axis through its position, by an angle in radians.</summary>
		public void RotateAround(Vector3 axis, float angle) {
			float length = (float)Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
			Vector3 k = axis / length, v = forward;
			float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle), dot = k.x * v.x + k.y * v.y + k.z * v.z;
			var cross = new Vector3(k.y * v.z - k.z * v.y, k.z * v.x - k.x * v.z, k.x * v.y - k.y * v.x);
			forward = v * cos + cross * sin + k * (dot * (1 - cos));
		}
	}
}
