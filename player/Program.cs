// The start: the engine player's part on the phone, and no more. It loads PlayerPrefs, builds the
// levels (Levels.cs), reads one command a line from standard input, runs frames of 1/60 s and
// prints what the phone shows. Not the engine player: a plain stand-in.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
	/// <summary>
	/// The prefs file is the first argument, or PlayerPrefs.txt if none is given. It is loaded
	/// before any level is built, so Awake and Start already see the saved values. It is saved once
	/// input ends or the app quits.
	/// </summary>
	static void Main (string[] args)
	{
		string prefs = args.Length > 0 ? args[0] : "PlayerPrefs.txt";
		PlayerPrefs.Load (prefs);
		// This must be set before the first Load, which calls build; left unset, level 0 would
		// come up empty.
		Engine.build = Levels.Build;
		Engine.Load (0);
		// The app's first frames, shown before the user can touch it: level 0 turns to 3 in portrait.
		Frame ();
		// A level asked for during a frame only loads at the end of that frame, so this second
		// frame is the first to run the new level's Start and Update.
		Frame ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			line = line.Trim ();
			if (line != "" && !line.StartsWith ("#"))
				Run (line);
		}
		PlayerPrefs.Save (prefs);
	}

	static void Run (string line)
	{
		// Splits off only the command word: "type hello world" gives the argument "hello world".
		string[] words = line.Split (' ', 2);
		string arg = words.Length > 1 ? words[1] : "";
		float number;
		// Invariant culture reads 0.5 the same on any machine. A bad or missing number leaves 0,
		// so "wait" with no argument runs no frame.
		float.TryParse (arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		var centre = new Vector2 (Screen.width / 2, Screen.height / 2);
		switch (words[0]) {
		case "wait":
			for (int i = 0; i < Frames (number); i++)
				Frame ();
			break;
		case "click":
			Click (arg);
			break;
		case "drag":
			// The drag makes fifteen moves of number/15 pixels each: "drag -300" goes from x 240
			// to -60 in portrait, 20 pixels a frame.
			Frame (Touch (centre, TouchPhase.Began, 0));
			for (int i = 0; i < 15; i++) {
				centre.x += number / 15;
				Frame (Touch (centre, TouchPhase.Moved, number / 15));
			}
			Frame (Touch (centre, TouchPhase.Ended, 0));
			break;
		case "pinch":
			Vector2 a = centre, b = centre;
			a.x -= 100;
			b.x += 100;
			// Two fingers start 200 pixels apart and each moves out by number/30 a frame, so
			// "pinch 100" ends with them 300 apart. A negative number draws them together.
			Frame (Touch (a, TouchPhase.Began, 0), Touch (b, TouchPhase.Began, 0));
			for (int i = 0; i < 15; i++) {
				a.x -= number / 30;
				b.x += number / 30;
				Frame (Touch (a, TouchPhase.Moved, -number / 30), Touch (b, TouchPhase.Moved, number / 30));
			}
			Frame (Touch (a, TouchPhase.Ended, 0), Touch (b, TouchPhase.Ended, 0));
			break;
		case "shake":
			for (int i = 0; i < Frames (number); i++) {
				// Sideways acceleration flips between 3 and -3 each frame, then returns to the
				// resting (0, 0, -1).
				Input.acceleration = new Vector3 (i % 2 == 0 ? 3 : -3, 0, -1);
				Frame ();
			}
			Input.acceleration = new Vector3 (0, 0, -1);
			break;
		case "key":
			KeyCode key;
			// The key name must match case, such as Escape or Menu. An unknown word only prints an
			// error and runs no frame.
			if (Enum.TryParse (arg, out key)) {
				Input.keyDown = key;
				Frame ();
			} else
				Console.Error.WriteLine ("unknown key: " + arg);
			break;
		case "button":
			GUI.pressed = arg;
			Frame ();
			break;
		case "type":
			GUI.typed = arg;
			Frame ();
			break;
		case "orient":
			// Any argument other than "landscape" gives portrait. The screen size changes at once,
			// without running a frame.
			Screen.orientation = arg == "landscape" ? ScreenOrientation.LandscapeLeft : ScreenOrientation.Portrait;
			break;
		case "show":
			Show ();
			break;
		default:
			Console.Error.WriteLine ("unknown command: " + line);
			break;
		}
	}

	/// <summary>
	/// Rounds to whole 1/60 s frames: 0.5 gives 30.
	/// </summary>
	static int Frames (float seconds) => (int)Math.Round (seconds * 60);

	static Touch Touch (Vector2 at, TouchPhase phase, float dx) =>
		new Touch { position = at, deltaPosition = new Vector2 (dx, 0), phase = phase };

	// One frame with these touches; the key, button and text of the frame are gone after it.
	static void Frame (params Touch[] touches)
	{
		// After Application.Quit no more frames run, so no script sees further input.
		if (Engine.quit)
			return;
		Input.touches = touches;
		Engine.Frame ();
		Input.touches = new Touch[0];
		Input.keyDown = null;
		GUI.pressed = GUI.typed = null;
	}

	// Touches the object at its screen point for one frame, then lifts on the next.
	static void Click (string name)
	{
		GameObject o = GameObject.Find (name);
		Vector3 p = o ? Camera.main.WorldToScreenPoint (o.transform.position) : Vector3.zero;
		// The object must lie in front of the camera and inside the screen. For example, PlayBtn
		// at y 2.5 maps to about (240, 573) in portrait.
		if (!o || p.z <= 0 || p.x < 0 || p.x > Screen.width || p.y < 0 || p.y > Screen.height) {
			Console.Error.WriteLine ("nothing to click on screen: " + name);
			return;
		}
		// There is no hit test: the object is simply named as the target. Engine.Frame sends it
		// OnMouseDown on the first frame and OnMouseUp on the second.
		Engine.target = o;
		Frame (Touch (p, TouchPhase.Began, 0));
		Frame (Touch (p, TouchPhase.Ended, 0));
		Engine.target = null;
	}

	/// <summary>
	/// At most two decimals: 60 prints as 60 and 1.234 as 1.23.
	/// </summary>
	static string F (float f) => f.ToString ("0.##", CultureInfo.InvariantCulture);

	static void Show ()
	{
		Console.WriteLine ("level " + Application.loadedLevel + " " + Application.loadedLevelName + ", "
			+ (Screen.width < Screen.height ? "portrait " : "landscape ") + Screen.width + "x" + Screen.height
			+ ", fov " + F (Camera.main.fieldOfView));
		foreach (GameObject o in Engine.objects) {
			string shows = "";
			TextMesh mesh = o.GetComponent<TextMesh> ();
			GUIText text = o.GetComponent<GUIText> ();
			Renderer r = o.renderer;
			ParticleSystem particles = o.particleSystem;
			if (mesh)
				shows += " \"" + mesh.text + "\"";
			if (text)
				shows += " \"" + text.text + "\" alpha " + F (text.material.color.a);
			// A disabled renderer shows nothing. A material without a texture leaves an empty name
			// after its own.
			if (r && r.enabled)
				shows += " " + r.sharedMaterials[0]?.name + " " + r.sharedMaterials[0]?.mainTexture?.name;
			if (particles)
				shows += " rate " + F (particles.emissionRate);
			if (shows == "")
				continue;
			string path = o.name;
			// Parents come first, so a quad under a card prints as card/QuadFront.
			for (Transform t = o.transform.parent; t; t = t.parent)
				path = t.name + "/" + path;
			float y = o.transform.eulerAngles.y;
			// A turn is shown only beyond 0.01 degrees. Newlines in text are escaped so that each
			// object stays on one line.
			Console.WriteLine (path + " " + o.transform.position + (Mathf.Abs (y) > 0.01f ? " rot " + F (y) : "")
				+ shows.Replace ("\n", "\\n"));
		}
		foreach (string drawn in GUI.drawn)
			Console.WriteLine (drawn);
	}
}
