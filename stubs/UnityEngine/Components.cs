// Stand-in for the Unity 3 engine's built-in components and assets (camera, audio, animation, physics
// bodies and colliders, renderers, meshes, materials, lights, particle emitters). Art is blank: clips
// and textures carry a name and, for clips, a length.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		private float TanHalf => (float)Math.Tan(fieldOfView * Math.PI / 360);
		/// <summary>
		/// The aspect is fixed at 800 by 600 here, whereas Unity takes it from the screen or the
		/// camera's viewport.
		/// </summary>
		private const float Aspect = 800f / 600f;

		// The enabled camera tagged "MainCamera" on an active object.
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.objects)
					if (g && g.active && g.tag == "MainCamera" && g.camera != null && g.camera.enabled) return g.camera;
				return null;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float z = Math.Abs(local.z) < 1e-6f ? 1e-6f : local.z;
			return new Vector3((local.x / (z * TanHalf * Aspect) + 1) / 2 * Screen.width,
				(local.y / (z * TanHalf) + 1) / 2 * Screen.height, local.z);
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 dir = new Vector3((p.x / Screen.width * 2 - 1) * TanHalf * Aspect, (p.y / Screen.height * 2 - 1) * TanHalf, 1);
			return new Ray(transform.position, transform.rotation * dir);
		}
		public Vector3 ViewportToScreenPoint(Vector3 p) => new Vector3(p.x * Screen.width, p.y * Screen.height, p.z);
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		private float startedAt = float.NegativeInfinity;
		private AudioClip playing;
		// Audio is not paused by the time scale, so it runs on the unscaled clock.
		public bool isPlaying => playing != null && Time.realtimeSinceStartup - startedAt < playing.length;
		/// <summary>
		/// Plays no sound, unlike Unity: it only logs the clip's name and notes when it started.
		/// </summary>
		public void Play()
		{
			playing = clip;
			startedAt = Time.realtimeSinceStartup;
			if (clip != null) Engine.Print("[audio] " + clip.name);
		}
	}

	public class AnimationClip : Object
	{
		public float length;
		// Where the clip carries its object (local position), when it moves it.
		public bool moves;
		public Vector3 to;
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
		public AnimationClip(string name, float length, Vector3 to) : this(name, length) { moves = true; this.to = to; }
	}

	public enum QueueMode { CompleteOthers, PlayNow }

	public class Animation : Behaviour
	{
		private readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		private readonly Queue<AnimationClip> queued = new Queue<AnimationClip>();
		private AnimationClip current;
		private float time;
		private Vector3 from;

		public void AddClip(AnimationClip clip, string newName) => clips[newName] = clip;

		public bool Play(string name)
		{
			if (!clips.TryGetValue(name, out AnimationClip clip)) return false;
			queued.Clear();
			Begin(clip);
			return true;
		}
		/// <summary>
		/// Switches clips at once with no blend, where Unity fades from one clip to the other over
		/// a time.
		/// </summary>
		public void CrossFade(string name) => Play(name);
		public void PlayQueued(string name) => PlayQueued(name, QueueMode.CompleteOthers);
		public void PlayQueued(string name, QueueMode mode)
		{
			if (!clips.TryGetValue(name, out AnimationClip clip)) return;
			if (mode == QueueMode.PlayNow || current == null) Begin(clip);
			else queued.Enqueue(clip);
		}
		private void Begin(AnimationClip clip)
		{
			current = clip;
			time = 0;
			from = transform.localPosition;
			Engine.Print("[animation] " + name + " plays " + clip.name);
		}
		internal void Tick(float dt)
		{
			if (current == null) return;
			time += dt;
			if (current.moves) transform.localPosition = Vector3.Lerp(from, current.to, current.length > 0 ? time / current.length : 1);
			if (time >= current.length)
			{
				current = null;
				if (queued.Count > 0) Begin(queued.Dequeue());
			}
		}
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public Vector3 centerOfMass;
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public void AddForce(Vector3 force) => velocity += force / mass * Time.fixedDeltaTime;
		/// <summary>
		/// Applies no gravity, drag or collision response, unlike a default Unity rigidbody, which
		/// falls under gravity.
		/// </summary>
		internal void Integrate(float dt)
		{
			transform.position += velocity * dt;
			float w = angularVelocity.magnitude;
			if (w > 1e-6f) transform.rotation = Quaternion.AngleAxis(w * dt * 180 / Mathf.PI, angularVelocity) * transform.rotation;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.gameObject.rigidbody != null) return t.gameObject.rigidbody;
				return null;
			}
		}
		internal virtual bool GetBox(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		// The box at the transform's position, scaled by lossyScale; rotation is left out.
		internal override bool GetBox(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale(center, s);
			Vector3 half = Vector3.Scale(size, s) / 2;
			half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
			min = c - half;
			max = c + half;
			return true;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		internal bool visible;
		private Material[] mats = new Material[0];
		public Material[] materials
		{
			// Unity hands back a new array of instanced copies, but this stub returns its stored
			// array, so writing an element here changes the renderer.
			get { for (int i = 0; i < mats.Length; i++) if (mats[i] == null) mats[i] = new Material(); return mats; }
			set => mats = value;
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		private Mesh meshAsset;
		public Mesh mesh { get => meshAsset ?? (meshAsset = new Mesh()); set => meshAsset = value; }
	}

	public class Mesh : Object
	{
		private readonly Dictionary<int, int[]> submeshes = new Dictionary<int, int[]>();
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int subMeshCount = 1;
		public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; submeshes.Clear(); }
		public void SetTriangles(int[] triangles, int submesh) => submeshes[submesh] = triangles;
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Shader : Object
	{
		/// <summary>
		/// Gives a new shader for any name, where Unity gives null for a name it cannot find.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Texture : Object
	{
		public Texture(string name) { this.name = name; }
	}

	public class Light : Behaviour { public float intensity = 1; }
	public class ParticleEmitter : Component { public bool emit = true; }
	public class GUIText : Behaviour { public string text = ""; }
}
