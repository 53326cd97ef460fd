// Stand-in for the Unity engine: objects, components and scripts, kept in the scene list of Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name;

		public static Object Instantiate(Object original) {
			Transform t = ((GameObject)original).transform;
			return Instantiate(original, t.position, t.rotation);
		}

		/// <summary>
		/// Copies the object and all its components into the scene, then calls Awake at once.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject from = (GameObject)original;
			GameObject copy = new GameObject(from.name + "(Clone)");
			copy.tag = from.tag;
			copy.layer = from.layer;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in from.components) copy.components.Add(c.CopyTo(copy));
			Engine.Awake(copy);
			return copy;
		}

		public static void Destroy(Object obj, float t = 0) {
			Engine.Destroy((GameObject)obj, t);
		}

		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).kept = true;
		}

		public static Object FindObjectOfType(Type type) {
			return Engine.Components<Component>().FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, kept, destroyed;

		/// <summary>
		/// Joins the scene being built or played.
		/// </summary>
		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		/// <summary>
		/// An inactive object is a template: Find, physics and the frames skip it.
		/// </summary>
		public void SetActive(bool value) {
			active = value;
		}

		/// <summary>
		/// The oldest active object of that name.
		/// </summary>
		public static GameObject Find(string name) {
			return Engine.Objects.FirstOrDefault(g => g.name == name);
		}

		/// <summary>
		/// Matches a component whose class or a base class has that name.
		/// </summary>
		public Component GetComponent(string type) {
			foreach (Component c in components)
				for (Type t = c.GetType(); t != null; t = t.BaseType)
					if (t.Name == type) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// The stand-in has no hierarchy, so only the object itself is searched.
		/// </summary>
		public Component GetComponentInChildren(Type type) {
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GameObject gameObject { get { return this; } }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Animation animation { get { return gameObject.GetComponent<Animation>(); } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
		public Camera camera { get { return gameObject.GetComponent<Camera>(); } }

		public Component GetComponentInChildren(Type type) {
			return gameObject.GetComponentInChildren(type);
		}

		/// <summary>
		/// Field values are copied; each copy belongs to its new object.
		/// </summary>
		internal virtual Component CopyTo(GameObject owner) {
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public void LookAt(Vector3 worldPosition) {
			Vector3 forward = worldPosition - position;
			if (forward.magnitude > 0) rotation = Quaternion.LookRotation(forward);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) {
			Engine.Step(this, routine);
		}
	}
}
