// Stand-in for Unity (not the engine): its frame loop, contacts, clock, input and stored settings, as the game's scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The stand-in's own loop over the objects of the current scene.</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		static readonly Dictionary<Object, float> destroys = new Dictionary<Object, float>();

		/// <summary>Starts a new, empty scene at time 0; PlayerPrefs stay, as across a restart.</summary>
		public static void NewScene()
		{
			scene.Clear();
			routines.Clear();
			destroys.Clear();
			Time.Reset();
			Input.Reset();
			Application.quit = false;
			Random.generator = new System.Random(0);
		}

		/// <summary>Takes the object out of the scene, to be copied by Instantiate.</summary>
		public static GameObject Prefab(GameObject gameObject)
		{
			scene.Remove(gameObject);
			return gameObject;
		}

		/// <summary>Runs one 0.02 s frame.</summary>
		public static void Frame()
		{
			Time.Advance();
			foreach (var b in Live()) if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			foreach (var b in Live()) if (!b.started) { b.started = true; Call(b, "Start"); }
			if (Time.timeScale != 0f) foreach (var b in Live()) Call(b, "FixedUpdate");
			foreach (var b in Live()) Call(b, "Update");
			foreach (var r in routines.ToList())
				if (r.due <= Time.time && routines.Remove(r)) Step(r.owner, r.routine);
			foreach (var b in Live()) Call(b, "LateUpdate");
			foreach (var d in destroys.Where(d => d.Value <= Time.time).ToList())
			{
				destroys.Remove(d.Key);
				d.Key.destroyed = true;
				if (d.Key is GameObject g)
				{
					scene.Remove(g);
					foreach (var c in g.components) c.destroyed = true;
				}
			}
			Input.EndFrame();
		}

		/// <summary>a touches b: OnTriggerEnter when either collider is a trigger, else OnCollisionEnter, to both objects' scripts.</summary>
		public static void Contact(GameObject a, GameObject b)
		{
			bool trigger = a.GetComponent<Collider>()?.isTrigger == true || b.GetComponent<Collider>()?.isTrigger == true;
			foreach (var (self, other) in new[] { (a, b), (b, a) })
				foreach (var s in self.components.OfType<MonoBehaviour>().ToList())
					if (trigger) Call(s, "OnTriggerEnter", other.GetComponent<Collider>());
					else Call(s, "OnCollisionEnter", new Collision(other));
		}

		// The enabled behaviours of the active objects, read afresh for each call.
		static IEnumerable<MonoBehaviour> Live()
		{
			return scene.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList().Where(b => g.activeSelf && b.enabled));
		}

		static void Call(MonoBehaviour target, string message, object argument = null)
		{
			var types = argument == null ? Type.EmptyTypes : new[] { argument.GetType() };
			var method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);
			method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, argument == null ? null : new[] { argument }, null);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) { Step(owner, routine); }
		internal static void StopCoroutine(IEnumerator routine) { routines.RemoveAll(r => r.routine == routine); }

		// Runs the routine to its next yield; a WaitForSeconds resumes it that much later.
		static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
		}

		internal static void Destroy(Object obj, float t)
		{
			float due = Time.time + t;
			destroys[obj] = destroys.TryGetValue(obj, out float earlier) ? Math.Min(earlier, due) : due;
		}
	}

	public static class Time
	{
		static double now;
		public static float timeScale = 1f;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get { return 0.02f * timeScale; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float fixedDeltaTime { get { return 0.02f; } }

		internal static void Advance() { now += 0.02 * timeScale; }
		internal static void Reset() { now = 0; timeScale = 1f; }
	}

	public enum KeyCode { LeftArrow, RightArrow, Space, Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>Input as the host last set it.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		public static Vector3 acceleration { get; set; }
		public static Touch[] touches { get; set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		/// <summary>True in the first frame the key is held.</summary>
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		public static void SetKey(KeyCode key, bool pressed)
		{
			if (!pressed) held.Remove(key);
			else if (held.Add(key)) down.Add(key);
		}

		internal static void EndFrame() { down.Clear(); }
		internal static void Reset() { held.Clear(); down.Clear(); touches = new Touch[0]; acceleration = new Vector3(); }
	}

	/// <summary>Kept in memory for the life of the process.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Application
	{
		public static string openedURL { get; private set; }
		public static bool quit { get; internal set; }

		public static void OpenURL(string url)
		{
			openedURL = url;
			Console.WriteLine("open URL: " + url);
		}

		public static void Quit()
		{
			quit = true;
			Console.WriteLine("quit");
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}
}
