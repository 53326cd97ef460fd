// Stand-in for the Unity engine: the built-in components and assets the scripts use. Nothing is
// rendered or heard: sounds are printed, and assets are blank named placeholders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	/// <summary>
	/// A box of size around the object's position plus center; rotation is ignored.
	/// </summary>
	public class Collider : Component {
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;

		Vector3 min { get { return transform.position + center - size * 0.5f; } }
		Vector3 max { get { return transform.position + center + size * 0.5f; } }

		internal bool Overlaps(Collider other) {
			for (int i = 0; i < 3; i++)
				if (min[i] >= other.max[i] || other.min[i] >= max[i]) return false;
			return true;
		}

		internal Vector3 Closest(Vector3 p) {
			return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
		}

		/// <summary>
		/// Where along the ray it enters the box, by the slab method.
		/// </summary>
		internal bool Cast(Ray ray, out float enter) {
			float exit = float.MaxValue;
			enter = 0;
			for (int i = 0; i < 3; i++) {
				float o = ray.origin[i], d = ray.direction[i];
				if (d == 0) {
					if (o < min[i] || o > max[i]) return false;
					continue;
				}
				float a = (min[i] - o) / d, b = (max[i] - o) / d;
				enter = Math.Max(enter, Math.Min(a, b));
				exit = Math.Min(exit, Math.Max(a, b));
			}
			return enter <= exit;
		}
	}

	public class Renderer : Component {
		public Material material = new Material();
		public Bounds bounds;

		internal override Component CopyTo(GameObject owner) {
			Renderer r = (Renderer)base.CopyTo(owner);
			r.material = new Material { color = material.color, shader = material.shader };
			return r;
		}
	}

	public class MeshRenderer : Renderer {}

	public class Material {
		public Color color = Color.white;
		public Shader shader;
	}

	public struct Bounds {
		public Vector3 size;
	}

	/// <summary>
	/// A clip plays until another replaces it; layers are kept but do not mix.
	/// </summary>
	public class Animation : Behaviour {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing { get; private set; }

		public void AddClip(string name) {
			states[name] = new AnimationState();
		}

		public AnimationState this[string name] {
			get { return states.GetValueOrDefault(name); }
		}

		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer) {
			if (!states.ContainsKey(animation)) return false;
			playing = animation;
			return true;
		}

		public void Blend(string animation, float targetWeight = 1, float fadeLength = 0.3f) {
			Play(animation);
		}

		public void Stop() {
			playing = null;
		}

		public bool IsPlaying(string name) {
			return playing == name;
		}

		internal override Component CopyTo(GameObject owner) {
			Animation a = (Animation)base.CopyTo(owner);
			a.states = states.ToDictionary(s => s.Key, s => new AnimationState { layer = s.Value.layer });
			return a;
		}
	}

	public class AnimationState {
		public int layer;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play() {
			if (!isPlaying) Engine.Print("sound " + clip.name + " starts");
			isPlaying = true;
		}

		public void Stop() {
			if (isPlaying) Engine.Print("sound " + clip.name + " stops");
			isPlaying = false;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			Engine.Print("sound " + clip.name);
		}
	}

	/// <summary>
	/// The stand-in's screen shows the world from straight above, one world unit a pixel.
	/// </summary>
	public class Camera : Behaviour {
		public float fieldOfView = 60;

		public static Camera[] allCameras {
			get { return Engine.Components<Camera>().Where(c => c.enabled).ToArray(); }
		}

		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray(new Vector3(position.x, 1000, position.y), new Vector3(0, -1, 0));
		}
	}

	public class Light : Behaviour {}

	public class Projector : Behaviour {}

	/// <summary>
	/// Moves its object each frame by its rotation applied to relativeForce.
	/// </summary>
	public class ConstantForce : Behaviour {
		public Vector3 relativeForce;
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class AudioClip : Object {}

	public class Font : Object {}

	public class Shader : Object {}

	public enum PlayMode { StopSameLayer, StopAll }

	public enum CursorMode { ForceSoftware }

	public enum ScreenOrientation { LandscapeLeft }

	public enum ScaleMode { ScaleToFit }

	public enum FontStyle { Bold }

	public enum TextAnchor { UpperCenter, MiddleCenter }
}
