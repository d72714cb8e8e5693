// Stand-in for the Unity engine: the frame loop, trigger overlaps, scene loading, input and time that run the scripts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>Runs what Unity would: the scenes registered by name and one frame at a time at 60 frames a second.</summary>
	public static class Engine {
		internal const float frameTime = 1f / 60;
		/// <summary>The builders that fill a scene with its objects, by the scene's name.</summary>
		public static readonly Dictionary<string, Action> scenes = new();
		public static readonly List<GameObject> objects = new();
		public static string scene;
		internal static string requested;
		static HashSet<(Collider2D, Collider2D)> overlaps = new();
		static float physicsBehind;

		/// <summary>Empties the running scene and fills it with the builder registered under that name.</summary>
		public static void Load(string name) {
			var build = scenes[name];
			objects.Clear();
			overlaps.Clear();
			physicsBehind = 0;
			scene = name;
			requested = null;
			build();
		}

		/// <summary>Runs one frame with these keys held ("up", "down", "left", "right", "space").</summary>
		public static void Frame(params string[] keys) {
			Input.Hold(keys);
			Start();
			// As in Unity, a frame runs as many physics steps as fit in the time passed: none in some frames when a step is longer.
			for(physicsBehind += Time.timeScale > 0 ? frameTime : 0; physicsBehind >= Time.fixedDeltaTime; physicsBehind -= Time.fixedDeltaTime) {
				Send("FixedUpdate");
				foreach(var body in objects.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null)) {
					body.Step(Time.fixedDeltaTime);
				}
				Triggers();
			}
			Send("Update");
			objects.RemoveAll(o => o.destroyed);
			if(requested != null) {
				Load(requested);
			}
			// What this frame put in the scene has started before the scene is shown.
			Start();
		}

		/// <summary>Start on each behaviour's first frame, also on those that another's Start puts in the scene.</summary>
		static void Start() {
			for(int i = 0; i < objects.Count; i++) {
				foreach(var behaviour in objects[i].components.OfType<MonoBehaviour>().Where(b => !b.started).ToList()) {
					behaviour.started = true;
					behaviour.Call("Start");
				}
			}
		}

		static void Send(string message) {
			foreach(var o in objects.ToList()) {
				o.Send(message);
			}
		}

		/// <summary>Enter on the first step that two colliders overlap, Stay on each later one, Exit when they part or one leaves.</summary>
		static void Triggers() {
			var colliders = objects.Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for(int i = 0; i < colliders.Count; i++) {
				for(int j = i + 1; j < colliders.Count; j++) {
					if(colliders[i].Overlaps(colliders[j])) {
						now.Add((colliders[i], colliders[j]));
					}
				}
			}
			foreach(var pair in now) {
				Touch(pair, overlaps.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
			}
			foreach(var pair in overlaps.Except(now)) {
				Touch(pair, "OnTriggerExit2D");
			}
			overlaps = now;
		}

		static void Touch((Collider2D a, Collider2D b) pair, string message) {
			pair.a.gameObject.Send(message, pair.b);
			pair.b.gameObject.Send(message, pair.a);
		}
	}

	public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow }

	public static class Input {
		static readonly string[] arrows = { "up", "down", "left", "right" };
		static HashSet<string> held = new(), down = new();

		public static bool GetKey(KeyCode key) => held.Contains(arrows[(int)key]);
		public static bool GetKeyDown(string name) => down.Contains(name);

		internal static void Hold(string[] keys) {
			down = keys.Except(held).ToHashSet();
			held = keys.ToHashSet();
		}
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>The physics step; one a frame by default, Unity's own default of 0.02 s skips one frame in six.</summary>
		public static float fixedDeltaTime = Engine.frameTime;
	}

	public static class Application {
		public static int targetFrameRate;
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>The scene replaces the running one at the end of the frame.</summary>
		public static void LoadScene(string name) {
			Engine.requested = name;
		}
	}
}
