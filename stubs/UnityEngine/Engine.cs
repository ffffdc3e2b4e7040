// Stand-in for the engine's frame loop and for the phone (Unity 4 era UnityEngine on Android):
// the level, the lifecycle calls, the input that the player feeds in, the screen, PlayerPrefs
// and the immediate-mode GUI. Not the engine: a plain replacement that lets the scripts run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Engine
	{
		// The loaded level's objects, children included, in creation order.
		public static List<GameObject> objects = new List<GameObject> ();
		static List<MonoBehaviour> scripts = new List<MonoBehaviour> ();
		internal static List<Object> doomed = new List<Object> ();
		internal static int pendingLevel = -1;
		// The player's levels: builds the objects of the level with that index.
		public static Action<int> build;
		// The object under the touch: it gets OnMouseDown and OnMouseUp.
		public static GameObject target;
		public static bool quit;

		internal static Type FindType (string name) =>
			AppDomain.CurrentDomain.GetAssemblies ().Select (a => a.GetType (name) ?? a.GetType ("UnityEngine." + name)).First (t => t != null);

		internal static void Attach (GameObject o, Component c)
		{
			c.gameObject = o;
			o.components.Add (c);
			if (c is MonoBehaviour b && objects.Contains (o)) {
				scripts.Add (b);
				Call (b, "Awake");
			}
		}

		internal static GameObject Clone (GameObject source, Transform parent)
		{
			var copy = new GameObject (source.name);
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Skip (1)) {
				Component k = c.Copy ();
				if (k is MonoBehaviour b)
					b.started = false;
				Attach (copy, k);
			}
			foreach (Transform child in source.transform)
				Clone (child.gameObject, copy.transform);
			return copy;
		}

		// Takes an object and its children out of the level: a prefab, whose scripts never run.
		public static void Prefab (GameObject o)
		{
			objects.Remove (o);
			scripts.RemoveAll (s => s.gameObject == o);
			foreach (Transform child in o.transform)
				Prefab (child.gameObject);
		}

		static void Call (MonoBehaviour b, string method)
		{
			MethodInfo m = b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				m?.Invoke (b, null);
			} catch (TargetInvocationException e) {
				Debug.Log (e.InnerException);
			}
		}

		static void CallAll (string method)
		{
			foreach (MonoBehaviour b in scripts.ToList ())
				if (b.started && !b.destroyed)
					Call (b, method);
		}

		public static void Frame ()
		{
			Time.timeSinceLevelLoad += Time.deltaTime;
			MonoBehaviour next;
			while ((next = scripts.FirstOrDefault (s => !s.started)) != null) {
				next.started = true;
				Call (next, "Start");
			}
			if (target && (Input.GetMouseButtonDown (0) || Input.GetMouseButtonUp (0)))
				foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour> ().ToList ())
					Call (b, Input.GetMouseButtonDown (0) ? "OnMouseDown" : "OnMouseUp");
			CallAll ("Update");
			CallAll ("LateUpdate");
			foreach (Object o in doomed.ToList ())
				Remove (o);
			doomed.Clear ();
			GUI.drawn.Clear ();
			CallAll ("OnGUI");
			if (pendingLevel >= 0)
				Load (pendingLevel);
		}

		static void Remove (Object o)
		{
			o.destroyed = true;
			if (o is Component c) {
				c.gameObject.components.Remove (c);
				scripts.Remove (c as MonoBehaviour);
				return;
			}
			var g = (GameObject)o;
			foreach (Transform child in g.transform)
				Remove (child.gameObject);
			g.transform.parent?.children.Remove (g.transform);
			objects.Remove (g);
			scripts.RemoveAll (s => s.gameObject == g);
		}

		// Every object of the old level is gone; the new one is built.
		public static void Load (int level)
		{
			foreach (GameObject o in objects)
				o.destroyed = true;
			objects.Clear ();
			scripts.Clear ();
			doomed.Clear ();
			pendingLevel = -1;
			target = null;
			Application.loadedLevel = level;
			Time.timeSinceLevelLoad = 0;
			Console.WriteLine ("level " + level + " " + Application.loadedLevelName);
			build?.Invoke (level);
		}
	}

	public enum RuntimePlatform { WindowsEditor, Android }
	public enum SystemLanguage { English, German, Spanish, French }
	public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, Landscape = 3, LandscapeRight = 4 }

	public static class Application
	{
		static readonly string[] levels = { "mm", "cards", "mm_imprint", "mm_portrait", "mm_imprint_portrait", "cards_de", "cards_es", "cards_fr" };
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName => levels[loadedLevel];
		public static int targetFrameRate;
		/// <summary>
		/// This stub always returns Android, while Unity reports the platform it runs on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;

		// The phone's language, from the environment's LANG.
		public static SystemLanguage systemLanguage {
			get {
				string lang = Environment.GetEnvironmentVariable ("LANG") ?? "";
				return lang.StartsWith ("de") ? SystemLanguage.German : lang.StartsWith ("es") ? SystemLanguage.Spanish
					: lang.StartsWith ("fr") ? SystemLanguage.French : SystemLanguage.English;
			}
		}

		// Both load at the end of the frame.
		public static void LoadLevel (int index) => Engine.pendingLevel = index;
		public static void LoadLevel (string name) => LoadLevel (Array.IndexOf (levels, name));
		/// <summary>
		/// This stub only prints the address; Unity opens it.
		/// </summary>
		public static void OpenURL (string url) => Console.WriteLine ("url " + url);

		public static void Quit ()
		{
			Console.WriteLine ("quit");
			Engine.quit = true;
		}
	}

	public static class Screen
	{
		static ScreenOrientation turned = ScreenOrientation.Portrait;
		/// <summary>
		/// Fixed here at 480x800 in portrait and 800x480 in landscape; Unity reports the device's
		/// resolution.
		/// </summary>
		public static int width { get; private set; } = 480;
		public static int height { get; private set; } = 800;

		public static ScreenOrientation orientation {
			get => turned;
			set {
				turned = value;
				bool landscape = value == ScreenOrientation.LandscapeLeft || value == ScreenOrientation.LandscapeRight;
				width = landscape ? 800 : 480;
				height = landscape ? 480 : 800;
			}
		}
	}

	public static class Time
	{
		/// <summary>
		/// Always 1/60 s here; Unity measures each frame's time.
		/// </summary>
		public static float deltaTime => 1f / 60;
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Debug
	{
		public static void Log (object message) => Console.Error.WriteLine (message);
		/// <summary>
		/// Does nothing here; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object> ();
		public static string GetString (string key) => prefs.GetValueOrDefault (key) as string ?? "";
		public static int GetInt (string key) => prefs.GetValueOrDefault (key) is int i ? i : 0;
		public static void SetString (string key, string value) => prefs[key] = value;
		public static void SetInt (string key, int value) => prefs[key] = value;
		public static bool HasKey (string key) => prefs.ContainsKey (key);
		public static void DeleteKey (string key) => prefs.Remove (key);
		public static void DeleteAll () => prefs.Clear ();

		// The phone keeps them between runs of the app: the player loads and saves this file.
		public static void Load (string file)
		{
			prefs.Clear ();
			if (File.Exists (file))
				foreach (var e in JsonSerializer.Deserialize<Dictionary<string, JsonElement>> (File.ReadAllText (file)))
					prefs[e.Key] = e.Value.ValueKind == JsonValueKind.Number ? e.Value.GetInt32 () : e.Value.GetString ();
		}

		public static void Save (string file) => File.WriteAllText (file, JsonSerializer.Serialize (prefs));
	}

	public enum TouchPhase { Began, Moved, Ended }
	public enum KeyCode { Escape, Menu, Home, M, I, T }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	// Set by the player for each frame. The first touch is also mouse button 0.
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration = new Vector3 (0, 0, -1);
		public static KeyCode? keyDown;
		public static int touchCount => touches.Length;
		public static Touch GetTouch (int index) => touches[index];
		public static bool GetKeyDown (KeyCode key) => keyDown == key;
		/// <summary>
		/// The button number is ignored here and the first touch stands for the mouse; Unity tells
		/// its mouse buttons apart.
		/// </summary>
		public static bool GetMouseButtonDown (int button) => touchCount > 0 && touches[0].phase == TouchPhase.Began;
		public static bool GetMouseButton (int button) => touchCount > 0 && touches[0].phase != TouchPhase.Ended;
		public static bool GetMouseButtonUp (int button) => touchCount > 0 && touches[0].phase == TouchPhase.Ended;
		public static Vector3 mousePosition => touchCount > 0 ? (Vector3)touches[0].position : Vector3.zero;
		public static float GetAxis (string axis) => touchCount == 0 ? 0 : (axis == "Mouse X" ? touches[0].deltaPosition.x : touches[0].deltaPosition.y) * 0.1f;
	}

	public class GUIStyle
	{
		public int fontSize;
		public GUIStyle () { }
		public GUIStyle (GUIStyle other) { fontSize = other.fontSize; }
	}

	public class GUISkin
	{
		public GUIStyle button = new GUIStyle (), box = new GUIStyle ();
	}

	// Rects in pixels from the top left. Set by the player for one frame: the label of the button
	// that is tapped and the text that is typed.
	public static class GUI
	{
		public static GUISkin skin = new GUISkin ();
		public static string pressed, typed;
		public static List<string> drawn = new List<string> ();

		static bool Draw (Rect r, string kind, string label)
		{
			bool onScreen = r.x < Screen.width && r.x + r.width > 0 && r.y < Screen.height && r.y + r.height > 0;
			if (onScreen)
				drawn.Add (kind + " " + label);
			return onScreen;
		}

		public static void Box (Rect r, string text, GUIStyle style) => Draw (r, "box", text);
		public static bool Button (Rect r, string text, GUIStyle style) => Draw (r, "button", text) && pressed == text;

		public static string TextField (Rect r, string text, int maxLength)
		{
			Draw (r, "field", text);
			return typed == null ? text : typed.Substring (0, Math.Min (maxLength, typed.Length));
		}
	}
}
