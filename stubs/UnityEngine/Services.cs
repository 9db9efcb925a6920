// Stand-in for the Unity 3 engine's static services: time, screen, input, physics queries,
// application and level loading, player preferences, random numbers, resources, quality settings
// and the debug log; written from the calls in src/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime => Engine.Step;
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		internal static float levelLoadedAt;
		public static float timeSinceLevelLoad => time - levelLoadedAt;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 600 in this stub, unlike Unity, which reports the current window or
		/// screen size.
		/// </summary>
		public static int width => 800;
		public static int height => 600;
		public static bool lockCursor;
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Plus, Minus, Equals,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadPlus, KeypadMinus, KeypadEnter, UpArrow, DownArrow, RightArrow, LeftArrow
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		internal static bool mouseUp;
		internal static Vector2 mouseDelta;

		private static readonly Dictionary<string, KeyCode> names = new Dictionary<string, KeyCode>(StringComparer.OrdinalIgnoreCase)
		{
			{ "return", KeyCode.Return }, { "enter", KeyCode.KeypadEnter }, { "escape", KeyCode.Escape }, { "space", KeyCode.Space },
			{ "backspace", KeyCode.Backspace }, { "tab", KeyCode.Tab }, { "-", KeyCode.Minus }, { "+", KeyCode.Plus }, { "=", KeyCode.Equals },
			{ "up", KeyCode.UpArrow }, { "down", KeyCode.DownArrow }, { "left", KeyCode.LeftArrow }, { "right", KeyCode.RightArrow }
		};

		// Key names as the engine's Input takes them: "w", "space", "return", "escape", "1".
		public static KeyCode ToKeyCode(string name)
		{
			if (names.TryGetValue(name, out KeyCode k)) return k;
			if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
			if (Enum.TryParse(name, true, out k)) return k;
			throw new ArgumentException("unknown key " + name);
		}
		internal static char ToCharacter(string name) => name.Length == 1 ? name.ToLowerInvariant()[0] : name == "space" ? ' ' : '\0';

		internal static void Clear() { down.Clear(); up.Clear(); mouseUp = false; mouseDelta = Vector2.zero; }

		public static bool GetKey(string name) => held.Contains(ToKeyCode(name));
		public static bool GetKeyDown(string name) => down.Contains(ToKeyCode(name));
		public static bool GetKeyUp(string name) => up.Contains(ToKeyCode(name));
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;

		// The project's two virtual buttons.
		public static bool GetButtonUp(string button) =>
			button == "LaunchBrowser" ? GetKeyUp(KeyCode.M) : button == "Headlamp" && GetKeyUp(KeyCode.H);

		public static float GetAxis(string axis)
		{
			switch (axis)
			{
				// Keys give -1, 0 or 1 at once in this stub, unlike Unity, whose GetAxis eases
				// keyboard axes toward that value over several frames.
				case "Horizontal": return Pair(KeyCode.D, KeyCode.RightArrow) - Pair(KeyCode.A, KeyCode.LeftArrow);
				case "Vertical": return Pair(KeyCode.W, KeyCode.UpArrow) - Pair(KeyCode.S, KeyCode.DownArrow);
				case "Mouse X": return mouseDelta.x * 0.1f;
				case "Mouse Y": return mouseDelta.y * 0.1f;
				default: throw new ArgumentException("Input Axis " + axis + " is not setup");
			}
		}
		private static float Pair(KeyCode a, KeyCode b) => held.Contains(a) || held.Contains(b) ? 1 : 0;
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		internal static List<(Collider c, Vector3 min, Vector3 max)> Boxes() =>
			Engine.Live<Collider>().Where(c => c.enabled).Select(c => (c, ok: c.GetBox(out Vector3 min, out Vector3 max), min, max))
				.Where(x => x.ok).Select(x => (x.c, x.min, x.max)).ToList();

		internal static void Simulate(float dt)
		{
			foreach (Rigidbody rb in Engine.Live<Rigidbody>()) rb.Integrate(dt);
			var boxes = Boxes();
			var overlapping = new List<(Collider, Collider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					var a = boxes[i];
					var b = boxes[j];
					if (!a.c.isTrigger && !b.c.isTrigger) continue;
					if (a.c.attachedRigidbody == null && b.c.attachedRigidbody == null) continue;
					if (a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z)
						overlapping.Add((a.c, b.c));
				}
			Engine.Trigger(overlapping);
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) =>
			Raycast(ray.origin, ray.direction, out hit, distance, DefaultRaycastLayers);

		// The nearest collider in the mask; one that the ray starts inside is skipped.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = float.MaxValue;
			foreach (var (c, min, max) in Boxes())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float near = 0, far = distance;
				bool inside = true, miss = false;
				for (int axis = 0; axis < 3 && !miss; axis++)
				{
					float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
					float v = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
					float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
					float hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
					if (o < lo || o > hi) inside = false;
					if (Math.Abs(v) < 1e-8f) { if (o < lo || o > hi) miss = true; continue; }
					float t1 = (lo - o) / v, t2 = (hi - o) / v;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					if (near > far) miss = true;
				}
				if (miss || inside || near >= best) continue;
				best = near;
				hit = new RaycastHit { collider = c, distance = near, point = origin + d * near };
			}
			return hit.collider != null;
		}
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, OSXDashboardPlayer, WindowsWebPlayer, WindowsEditor, LinuxPlayer }

	public static class Application
	{
		/// <summary>
		/// Always LinuxPlayer in this stub, unlike Unity, which reports the platform that is
		/// actually running.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static void LoadLevel(string name) => Engine.RequestLoad(name);
		public static void OpenURL(string url) => Engine.Print("[browser] opens " + url);
		// Web player calls: this is a standalone player, so they are not reached.
		public static void ExternalCall(string function, params object[] args) { }
		public static void ExternalEval(string script) { }
		/// <summary>
		/// Always true here, and 1 below, whereas Unity's web player reports whether and how far a
		/// streamed level has downloaded.
		/// </summary>
		public static bool CanStreamedLevelBeLoaded(int level) => true;
		public static float GetStreamProgressForLevel(int level) => 1;
	}

	// Kept in a file, written on each Set: the path comes from PLAYERPREFS_FILE, else PlayerPrefs.json
	// in the working folder.
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> values;
		private static string file;

		public static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") is string f && f != "" ? f : "PlayerPrefs.json";

		private static Dictionary<string, string> Values
		{
			get
			{
				if (values == null || file != FilePath)
				{
					file = FilePath;
					values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
				}
				return values;
			}
		}
		private static void Set(string key, string value)
		{
			Values[key] = value;
			File.WriteAllText(file, JsonSerializer.Serialize(values));
		}
		private static string Get(string key, char kind) => Values.TryGetValue(key, out string v) && v[0] == kind ? v.Substring(1) : null;

		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void SetInt(string key, int value) => Set(key, "i" + value);
		public static void SetFloat(string key, float value) => Set(key, "f" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
		public static void SetString(string key, string value) => Set(key, "s" + value);
		public static int GetInt(string key) => Get(key, 'i') is string v ? int.Parse(v) : 0;
		public static float GetFloat(string key) => Get(key, 'f') is string v ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : 0;
		public static string GetString(string key) => Get(key, 's') ?? "";
	}

	public static class Random
	{
		private static System.Random rng = new System.Random();
		public static int seed { set => rng = new System.Random(value); }
		// The upper end is excluded; with min == max, min comes back.
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		// Both ends included.
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
		public static Vector3 onUnitSphere
		{
			get
			{
				for (;;)
				{
					Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude > 1e-4f && v.sqrMagnitude <= 1) return v.normalized;
				}
			}
		}
		public static Vector3 insideUnitSphere => onUnitSphere * (float)Math.Pow(rng.NextDouble(), 1.0 / 3);
		public static Quaternion rotation => Quaternion.AngleAxis(Range(0f, 360f), onUnitSphere);
	}

	public class GUISkin : Object { }

	/// <summary>
	/// Any path gives a new blank skin in this stub, unlike Unity, which returns null when no asset
	/// exists at the path.
	/// </summary>
	public static class Resources
	{
		// Skins and styles are art: a blank skin under the asked name.
		public static Object Load(string path) => new GUISkin { name = path };
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class QualitySettings
	{
		/// <summary>
		/// Assigning only stores the level here, unlike Unity, where setting it changes the
		/// rendering quality.
		/// </summary>
		public static QualityLevel currentLevel = QualityLevel.Good;
		public static int shadowCascades = 2;
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print(message?.ToString());
		/// <summary>
		/// Draws nothing in this stub, unlike Unity, which draws the line in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
