// Stand-in for the Unity engine: game objects and the components that the scripts and the scenes put on them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>Puts a copy of the prefab, with copies of its components, into the running scene.</summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			var copy = new GameObject(original.name) { tag = original.tag };
			copy.components.Clear();
			copy.components.AddRange(original.components.Select(c => c.CopyTo(copy)));
			copy.transform = copy.GetComponent<Transform>();
			copy.transform.position = position;
			return copy;
		}

		/// <summary>The object leaves the scene at the end of the frame.</summary>
		public static void Destroy(GameObject obj) {
			obj.destroyed = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal readonly List<Component> components = new();
		internal bool destroyed;

		/// <summary>A new object joins the running scene; a prefab (inScene false) is kept out of it and never runs.</summary>
		public GameObject(string name, bool inScene = true) {
			this.name = name;
			transform = AddComponent<Transform>();
			if(inScene) {
				Engine.objects.Add(this);
			}
		}

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

		/// <summary>Calls the message, a method of that name public or private, on each of the object's behaviours.</summary>
		internal void Send(string message, params object[] args) {
			foreach(var behaviour in components.OfType<MonoBehaviour>().ToList()) {
				behaviour.Call(message, args);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

		internal Component CopyTo(GameObject owner) {
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 eulerAngles;
	}

	public class MonoBehaviour : Component {
		internal bool started;

		internal void Call(string message, params object[] args) {
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	/// <summary>A blank placeholder: there is no art.</summary>
	public class Sprite : Object {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public bool flipX;
		public bool flipY;
		public Color color = new(1, 1, 1, 1);
		public bool enabled = true;
	}

	/// <summary>Moves its object by the forces added to it, with mass 1, slowed by its drag.</summary>
	public class Rigidbody2D : Component {
		public float drag;
		private Vector2 velocity;
		private Vector2 force;

		public void AddForce(Vector2 f) {
			force += f;
		}

		internal void Step(float dt) {
			velocity = (velocity + force * dt) * (1 / (1 + drag * dt));
			force = Vector2.zero;
			transform.position += (Vector3)(velocity * dt);
		}
	}

	/// <summary>A box of this size around its object's position; every collider is a trigger.</summary>
	public class Collider2D : Component {
		public Vector2 size = new(1, 1);

		internal bool Overlaps(Collider2D other) {
			Vector3 a = transform.position, b = other.transform.position;
			return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute {
		public RangeAttribute(float min, float max) {
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
		public bool enabled = true;
	}
}
