// Stand-in for the Unity engine's built-in components (Rigidbody, colliders and Physics, renderers,
// TextMesh, AudioSource, Animation, Camera): only the members the game's scripts and the example
// call. Physics is plain vertical gravity on boxes (see Engine.Physics); nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Rigidbody : Component
	{
		public bool useGravity;
		/// <summary>Falling speed, downwards.</summary>
		internal float speed;

		internal override void OnCloned() { speed = 0; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		internal virtual Vector3 Size { get { return new Vector3(1, 1, 1); } }
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
		internal override Vector3 Size { get { return size; } }
	}

	public sealed class Collision
	{
		public Vector3 relativeVelocity;
	}

	public static class Physics
	{
		/// <summary>The enabled colliders in the scene whose box meets the sphere, in scene order.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Engine.Colliders())
			{
				Vector3 centre = c.transform.position, size = c.Size;
				float dx = Gap(position.x, centre.x, size.x / 2), dy = Gap(position.y, centre.y, size.y / 2), dz = Gap(position.z, centre.z, size.z / 2);
				if (dx * dx + dy * dy + dz * dz <= radius * radius) found.Add(c);
			}
			return found.ToArray();
		}

		/// <summary>How far p lies outside the span centre +- half along one axis.</summary>
		private static float Gap(float p, float centre, float half)
		{
			return p < centre - half ? centre - half - p : p > centre + half ? p - centre - half : 0;
		}
	}

	public sealed class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material();

		internal override void OnCloned() { material = new Material { mainTexture = material.mainTexture }; }
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public sealed class TextMesh : Component
	{
		public string text = "";
		public int fontSize;
		public Color color = Color.white;
	}

	public sealed class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public sealed class AnimationState
	{
		public float length;
		internal string[] events;
	}

	/// <summary>
	/// Named clips with a length; when a clip ends, each of its events sends the named method to the
	/// object's scripts. The clip named in "clip" plays by itself when the object enters the scene.
	/// </summary>
	public sealed class Animation : Behaviour
	{
		internal Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
		public string clip;
		private AnimationState playing;
		private double elapsed;

		public AnimationState this[string name] { get { return clips.TryGetValue(name, out AnimationState s) ? s : null; } }

		/// <summary>Host side: defines a clip; the events run in order when it ends.</summary>
		public void AddClip(string name, float length, params string[] events)
		{
			clips[name] = new AnimationState { length = length, events = events };
		}

		public bool Play(string name)
		{
			if (!clips.TryGetValue(name, out playing)) return false;
			elapsed = 0;
			return true;
		}

		public void Stop() { playing = null; }

		internal void Advance(double seconds)
		{
			if (playing == null || (elapsed += seconds) < playing.length) return;
			AnimationState ended = playing;
			playing = null;
			foreach (string method in ended.events) Engine.SendToAll(owner, method);
		}

		internal override void Awaken() { if (clip != null) Play(clip); }

		internal override void OnCloned() { playing = null; }
	}

	public sealed class Camera : Behaviour
	{
		/// <summary>The camera on the object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		/// <summary>Screen and world points are the same here.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}
}
