// Stand-in for the Unity player: the frame loop that a host drives, with time, input, scenes and saved prefs.
// The host builds and wires a scene, then calls Engine.Run; levels are registered with Engine.AddLevel.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public float wake; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> toDestroy = new List<Object>();
		static List<Routine> routines = new List<Routine>();
		static Dictionary<int, KeyValuePair<string, Action>> levels = new Dictionary<int, KeyValuePair<string, Action>>();
		internal static int levelToLoad = -1;
		static int frameCount;

		static Engine() { CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture; }

		public static void AddLevel(int index, string name, Action build) { levels[index] = new KeyValuePair<string, Action>(name, build); }

		// A new player: no scene, no saved prefs, no store balance, desktop platform.
		public static void Clear()
		{
			foreach (GameObject g in objects.ToList()) Kill(g);
			toDestroy.Clear(); routines.Clear(); levels.Clear();
			levelToLoad = -1; frameCount = 0;
			Time.time = Time.deltaTime = 0; Time.timeScale = 1;
			Application.platform = RuntimePlatform.WindowsPlayer; Application.quitCalled = false;
			AudioListener.pause = false;
			PlayerPrefs.DeleteAll(); Input.EndFrame(); Soomla.StoreInventory.Clear();
		}

		public static void Run(int frames, float frameLength = 1f / 60)
		{
			for (int i = 0; i < frames; i++) Frame(frameLength);
		}

		static void Frame(float frameLength)
		{
			frameCount++;
			Time.deltaTime = frameLength * Time.timeScale;
			Time.time += Time.deltaTime;
			// Awake waits for the next frame here, whereas Unity calls it as soon as a component
			// is added or its object is activated; OnEnable and OnDisable are never sent.
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken))
				if (b.gameObject.activeInHierarchy) { b.awoken = true; b.Call("Awake"); }
			foreach (MonoBehaviour b in Behaviours().Where(b => b.awoken && !b.started))
				if (Live(b) && !toDestroy.Contains(b)) { b.started = true; b.Call("Start"); }
			// FixedUpdate runs exactly once per frame, before Update, whereas Unity runs it on a
			// fixed step, zero or more times per frame; LateUpdate is never sent.
			foreach (string message in new[] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour b in Behaviours()) if (b.started && Live(b)) b.Call(message);
			foreach (Routine r in routines.ToArray())
			{
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (frameCount > r.frame && Time.time >= r.wake - 1e-4f && !Step(r)) routines.Remove(r);
			}
			foreach (Object o in toDestroy.ToArray())
			{
				if (o is GameObject g) { g.transform.parent?.children.Remove(g.transform); Kill(g); }
				else if (o is Component c) { c.gameObject.components.Remove(c); c.destroyed = true; }
			}
			toDestroy.Clear();
			if (levelToLoad >= 0) Load();
			Input.EndFrame();
		}

		static bool Live(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

		internal static List<MonoBehaviour> Behaviours() { return objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }

		// Runs to the first yield at once; WaitForSeconds waits in scaled time, anything else a frame.
		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			if (Step(r)) routines.Add(r);
			return new Coroutine();
		}

		static bool Step(Routine r)
		{
			if (!r.body.MoveNext()) return false;
			WaitForSeconds w = r.body.Current as WaitForSeconds;
			r.frame = frameCount;
			r.wake = Time.time + (w != null ? w.seconds : 0);
			return true;
		}

		static void Kill(GameObject g)
		{
			objects.Remove(g);
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform t in g.transform.children) Kill(t.gameObject);
		}

		static void Load()
		{
			foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Kill(g);
			Application.loadedLevel = levelToLoad;
			Application.loadedLevelName = levels[levelToLoad].Key;
			levelToLoad = -1;
			levels[Application.loadedLevel].Value();
		}

		internal static GameObject Clone(GameObject source, Transform parent)
		{
			GameObject g = new GameObject(source.name) { tag = source.tag };
			g.SetActive(source.activeSelf);
			g.transform.parent = parent;
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localScale = source.transform.localScale;
			g.transform.localEulerAngles = source.transform.localEulerAngles;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component copy = c.Copy();
				copy.gameObject = g;
				g.components.Add(copy);
			}
			foreach (Transform t in source.transform.children.ToList()) Clone(t.gameObject, g.transform);
			return g;
		}
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
	}

	public enum RuntimePlatform { WindowsPlayer, OSXPlayer, IPhonePlayer, Android, MetroPlayerARM }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static int loadedLevel;
		public static string loadedLevelName = "";
		public static bool quitCalled;

		// The level is loaded at the end of the frame.
		public static void LoadLevel(int index) { Engine.levelToLoad = index; }

		public static void Quit()
		{
			quitCalled = true;
			// Play goes on after Quit here, whereas a Unity player closes.
			foreach (MonoBehaviour b in Engine.Behaviours()) b.Call("OnApplicationQuit");
		}
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed size here; Unity reports the real screen or window size.
		/// </summary>
		public static int width = 1024, height = 768;
	}

	public enum KeyCode { Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	// What the host gives lasts one frame: a click, a key (arrow keys move the axes), a touch.
	public static class Input
	{
		public static Vector3 mousePosition;
		static bool fire;
		static List<KeyCode> keys = new List<KeyCode>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static List<Touch> touchList = new List<Touch>();

		/// <summary>
		/// Only Fire1 is known here; Unity also answers other buttons set up in its Input Manager
		/// and raises an error for names that are not set up.
		/// </summary>
		public static bool GetButtonDown(string name) { return name == "Fire1" && fire; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
		public static void ResetInputAxes() { axes.Clear(); }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static Touch GetTouch(int index) { return touchList[index]; }

		public static void Click(Vector3 position) { mousePosition = position; fire = true; }
		public static void AddTouch(TouchPhase phase, Vector2 position) { touchList.Add(new Touch { phase = phase, position = position }); }

		public static void PressKey(KeyCode key)
		{
			keys.Add(key);
			// The axis jumps straight to 1 or -1 for a single frame, without the gradual change
			// Unity applies to keyboard axes.
			if (key == KeyCode.UpArrow || key == KeyCode.DownArrow) axes["Vertical"] = key == KeyCode.UpArrow ? 1 : -1;
			if (key == KeyCode.LeftArrow || key == KeyCode.RightArrow) axes["Horizontal"] = key == KeyCode.RightArrow ? 1 : -1;
		}

		internal static void EndFrame() { fire = false; keys.Clear(); axes.Clear(); touchList.Clear(); }
	}

	// Kept in memory for the process.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static int GetInt(string key) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key) { object v; return prefs.TryGetValue(key, out v) ? v as string ?? "" : ""; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
		public static void Save() { }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
