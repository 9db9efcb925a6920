// Stand-in for the Unity 3 engine's player loop, plus a small host API of the stand-in's own that the
// example and the tests drive: register and load scenes, run frames, feed keys, text, clicks and mouse
// moves, and read what the last frame drew.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float Step = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		private static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		private static List<Event> events = new List<Event>();
		private static string pendingLoad;

		public static TextWriter Output = Console.Out;
		// Exceptions thrown by scripts: logged and counted, and the frame goes on, as in the engine.
		public static int Errors;
		public static string LoadedScene { get; private set; }
		public static List<Drawn> Screen { get; private set; } = new List<Drawn>();

		public class Drawn
		{
			public string Kind, Text;
			public Rect Rect;
			public Color Color;
			public override string ToString() => Kind + " \"" + System.Text.RegularExpressions.Regex.Replace(Text.Replace("\t", " "), "\n+", " | ") + "\" (" + Rect + ")"
				+ (Color == Color.white ? "" : " [colour " + Color + "]");
		}

		public static void Print(string line) => Output.WriteLine(line);

		public static void RegisterScene(string name, Action build) => scenes[name] = build;

		// Everything back to a fresh start of the player.
		public static void Reset()
		{
			Clear();
			Time.time = Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			Time.frameCount = 0;
			Input.Clear();
			Input.held.Clear();
			events.Clear();
			Errors = 0;
			QualitySettings.currentLevel = QualityLevel.Good;
			UnityEngine.Screen.lockCursor = false;
			LoadedScene = null;
		}

		private static void Clear()
		{
			foreach (GameObject g in objects) g.destroyed = true;
			objects.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			touching.Clear();
			Screen = new List<Drawn>();
			pendingLoad = null;
		}

		public static void LoadScene(string name)
		{
			Clear();
			Time.levelLoadedAt = Time.time;
			LoadedScene = name;
			if (scenes.TryGetValue(name, out Action build)) build();
			else Print("Scene " + name + " is not built.");
		}

		internal static void RequestLoad(string name) => pendingLoad = name;

		public static void RunFrames(int n) { for (int i = 0; i < n; i++) Frame(); }
		public static void RunSeconds(float seconds) => RunFrames((int)Math.Round(seconds / Step));

		// Input as a player gives it: each press and release takes one frame.
		public static void Press(string key)
		{
			KeyCode k = Input.ToKeyCode(key);
			Input.held.Add(k);
			Input.down.Add(k);
			events.Add(new Event { type = EventType.KeyDown, keyCode = k, character = Input.ToCharacter(key) });
			Frame();
		}
		public static void Release(string key)
		{
			KeyCode k = Input.ToKeyCode(key);
			Input.held.Remove(k);
			Input.up.Add(k);
			events.Add(new Event { type = EventType.KeyUp, keyCode = k });
			Frame();
		}
		public static void Key(string key) { Press(key); Release(key); }
		public static void Hold(string key, float seconds) { Press(key); RunSeconds(seconds); Release(key); }
		public static void Type(string text)
		{
			foreach (char c in text) events.Add(new Event { type = EventType.KeyDown, character = c });
			Frame();
		}
		// GUI coordinates: from the top left of the 800 x 600 screen.
		public static void Click(float x, float y)
		{
			events.Add(new Event { type = EventType.MouseDown, mousePosition = new Vector2(x, y) });
			Frame();
			events.Add(new Event { type = EventType.MouseUp, mousePosition = new Vector2(x, y) });
			Input.mouseUp = true;
			Frame();
		}
		public static void MoveMouse(float dx, float dy)
		{
			Input.mouseDelta = new Vector2(dx, dy);
			Frame();
		}

		public static string ScreenText() => string.Join("\n", Screen);

		/// <summary>
		/// Each frame is exactly one Step of real time and runs FixedUpdate at most once, whereas
		/// Unity's frame time varies and may run several fixed steps or none; no Layout event comes
		/// before the GUI events here, unlike Unity.
		/// </summary>
		public static void Frame()
		{
			Time.frameCount++;
			Time.realtimeSinceStartup += Step;
			Time.deltaTime = Step * Time.timeScale;
			Time.time += Time.deltaTime;
			RunStarts();
			if (Time.timeScale > 0)
			{
				Broadcast("FixedUpdate");
				Physics.Simulate(Step);
				RunStarts();
			}
			// Coroutines resume before Update here; Unity resumes them after all Update calls and
			// before LateUpdate.
			TickCoroutines();
			RunStarts();
			Broadcast("Update");
			foreach (Animation a in Live<Animation>()) a.Tick(Time.deltaTime);
			Broadcast("LateUpdate");
			UpdateVisibility();
			RunStarts();
			List<Event> frameEvents = events;
			events = new List<Event>();
			frameEvents.Add(new Event { type = EventType.Repaint });
			foreach (Event e in frameEvents)
			{
				Event.current = e;
				if (e.type == EventType.Repaint) Screen = new List<Drawn>();
				foreach (MonoBehaviour b in Scripts())
				{
					GUI.BeginCall();
					Send(b, "OnGUI");
				}
				RunStarts();
			}
			EndOfFrame();
			Input.Clear();
		}

		private static void EndOfFrame()
		{
			foreach (Object o in destroyQueue.ToList())
			{
				// Components are removed with no check, so a Transform could be taken off here,
				// which Unity refuses to do.
				if (o is GameObject g) DestroyObject(g);
				else if (o is Component c) { c.gameObject.components.Remove(c); c.destroyed = true; }
			}
			destroyQueue.Clear();
			if (pendingLoad != null)
			{
				string name = pendingLoad;
				pendingLoad = null;
				LoadScene(name);
			}
		}

		private static void DestroyObject(GameObject g)
		{
			foreach (Transform child in g.transform.children.ToList()) DestroyObject(child.gameObject);
			g.transform.parent = null;
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			objects.Remove(g);
			SwitchOff(g);
		}

		internal static IEnumerable<T> Live<T>() where T : Component =>
			objects.Where(g => g && g.active).SelectMany(g => g.components.OfType<T>()).ToList();

		private static List<MonoBehaviour> Scripts() => Live<MonoBehaviour>().Where(b => b.started && b.Live).ToList();

		private static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in Scripts()) if (b.Live) Send(b, message);
			RunStarts();
		}

		// Start runs once, before a script's first Update, and right after the phase that enabled it.
		private static void RunStarts()
		{
			for (;;)
			{
				List<MonoBehaviour> fresh = Live<MonoBehaviour>().Where(b => !b.started && b.Live).ToList();
				if (fresh.Count == 0) return;
				foreach (MonoBehaviour b in fresh)
				{
					b.started = true;
					Send(b, "Start");
				}
			}
		}

		private static void SendToObject(GameObject g, string message, params object[] args)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				if (b.Live && b.started) Send(b, message, args);
		}

		// Calls a script message by reflection, public or not; one that returns IEnumerator runs as a coroutine.
		internal static void Send(Behaviour b, string message, params object[] args)
		{
			Type type = b.GetType();
			if (!methods.TryGetValue((type, message), out MethodInfo m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
				methods[(type, message)] = m;
			}
			if (m == null) return;
			try
			{
				object result = m.Invoke(b, args);
				if (result is IEnumerator routine && b is MonoBehaviour mb) StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException); }
		}

		internal static void LogException(Exception e)
		{
			Errors++;
			Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			if (Advance(c)) coroutines.Add(c);
			return c;
		}

		private static bool Advance(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) return false;
			}
			catch (Exception e) { LogException(e); return false; }
			c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
			c.frame = Time.frameCount;
			return true;
		}

		private static void TickCoroutines()
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (!coroutines.Contains(c) || c.frame >= Time.frameCount || Time.time < c.resumeAt) continue;
				if (!Advance(c)) coroutines.Remove(c);
			}
		}

		// A switched-off or destroyed object stops its coroutines; switched on again, it becomes
		// visible and enters its triggers anew.
		internal static void SwitchOff(GameObject g)
		{
			coroutines.RemoveAll(c => c.owner.gameObject == (object)g);
			foreach (Renderer r in g.components.OfType<Renderer>()) r.visible = false;
			touching.RemoveWhere(p => p.Item1.gameObject == (object)g || p.Item2.gameObject == (object)g);
		}

		/// <summary>
		/// A renderer counts as seen when its object's position falls on the main camera's screen
		/// more than 0.3 in front; Unity judges by the renderer's bounds against every camera.
		/// </summary>
		private static void UpdateVisibility()
		{
			Camera cam = Camera.main;
			foreach (Renderer r in Live<Renderer>())
			{
				bool visible = false;
				if (cam != null && r.enabled)
				{
					Vector3 p = cam.WorldToScreenPoint(r.transform.position);
					visible = p.z > 0.3f && p.x >= 0 && p.x <= UnityEngine.Screen.width && p.y >= 0 && p.y <= UnityEngine.Screen.height;
				}
				if (visible == r.visible) continue;
				r.visible = visible;
				SendToObject(r.gameObject, visible ? "OnBecameVisible" : "OnBecameInvisible");
			}
		}

		internal static void Trigger(IEnumerable<(Collider, Collider)> overlapping)
		{
			var now = new HashSet<(Collider, Collider)>(overlapping);
			foreach (var pair in now)
				Notify(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
				if (pair.Item1 && pair.Item2 && pair.Item1.gameObject.active && pair.Item2.gameObject.active) Notify(pair, "OnTriggerExit");
			touching.Clear();
			touching.UnionWith(now);
		}

		private static void Notify((Collider a, Collider b) pair, string message)
		{
			SendToObject(pair.a.gameObject, message, pair.b);
			SendToObject(pair.b.gameObject, message, pair.a);
		}
	}
}
