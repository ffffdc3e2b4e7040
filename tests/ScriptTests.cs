/*
 * Runs scripts inside the test process against the UnityEngine stubs. Each test builds game
 * objects, adds a script and steps frames with Engine.Frame. Input reaches the scripts as touches
 * in Input.touches or as typed text in GUI.typed. Frame sets touches for a single frame and clears
 * them afterwards. Click taps an object by setting Engine.target and sending a Began then an Ended
 * touch, and captures standard error so the scripts' logs can be read. Results are read back from
 * transforms, meshes, static fields or, through reflection, a private field.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Jobs 18 to 23: the scripts that no level of the app holds, on objects of a small level, as a
// scene would hold them.
public class ScriptTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts on a freshly loaded level 1.
	/// </summary>
	public ScriptTests () => Engine.Load (1);

	static void Frame (params Touch[] touches)
	{
		Input.touches = touches;
		Engine.Frame ();
		// Cleared so that the next frame sees no touches.
		Input.touches = new Touch[0];
	}

	static string Click (GameObject o)
	{
		var log = new StringWriter ();
		TextWriter err = System.Console.Error;
		// Logs are read from standard error, which is swapped for a StringWriter only during the
		// two tap frames.
		System.Console.SetError (log);
		// Engine.target chooses the object that the tap hits.
		Engine.target = o;
		Frame (new Touch { phase = TouchPhase.Began });
		Frame (new Touch { phase = TouchPhase.Ended });
		System.Console.SetError (err);
		return log.ToString ();
	}

	[Fact]
	public void MouseLookTurnsInItsThreeModesWithPitchHeldWithinLimits ()
	{
		MouseLook both = new GameObject ("both").AddComponent<MouseLook> ();
		MouseLook yaw = new GameObject ("yaw").AddComponent<MouseLook> ();
		yaw.axes = MouseLook.RotationAxes.MouseX;
		MouseLook pitch = new GameObject ("pitch").AddComponent<MouseLook> ();
		pitch.axes = MouseLook.RotationAxes.MouseY;
		// Mouse X 1 and Mouse Y 5 a frame: 15 degrees of yaw, 75 of pitch, held at 60.
		for (int i = 0; i < 2; i++)
			Frame (new Touch { deltaPosition = new Vector2 (10, 50), phase = TouchPhase.Moved });
		// Pitch is held at 60 and stored as 300, since euler angles run from 0 to 360. Yaw is 2 ×
		// 15 = 30.
		Assert.Equal (new[] { 300f, 30f }, new[] { both.transform.localEulerAngles.x, both.transform.localEulerAngles.y }, new Near ());
		// The X mode turns only about y.
		Assert.Equal (new[] { 0f, 30f }, new[] { yaw.transform.localEulerAngles.x, yaw.transform.localEulerAngles.y }, new Near ());
		// The Y mode only pitches.
		Assert.Equal (new[] { 300f, 0f }, new[] { pitch.transform.localEulerAngles.x, pitch.transform.localEulerAngles.y }, new Near ());
	}

	/// <summary>
	/// Adds a child at world x with a two-vertex mesh and the given material. It returns the
	/// renderer so the test can check that it was disabled.
	/// </summary>
	static MeshRenderer Child (GameObject parent, float x, Material material)
	{
		var child = new GameObject ("child");
		child.transform.parent = parent.transform;
		child.transform.position = new Vector3 (x, 0, 0);
		// Indices 0, 1, 1 keep each mesh to two vertices, which makes the merged indices easy to
		// trace.
		child.AddComponent<MeshFilter> ().mesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.up }, triangles = new[] { 0, 1, 1 } };
		MeshRenderer renderer = child.AddComponent<MeshRenderer> ();
		renderer.material = material;
		return renderer;
	}

	[Fact]
	public void CombineChildrenMergesOneMeshPerMaterialAndHidesTheChildren ()
	{
		var parent = new GameObject ("parent");
		parent.transform.position = new Vector3 (1, 0, 0);
		Material a = new Material { name = "a" }, b = new Material { name = "b" };
		// The parent is at x 1, so the two children with material a sit at local x 1 and 3. The
		// child with material b makes a separate mesh.
		MeshRenderer[] children = { Child (parent, 2, a), Child (parent, 4, a), Child (parent, 9, b) };
		parent.AddComponent<CombineChildren> ();
		Frame ();
		Assert.All (children, c => Assert.False (c.enabled));
		// Picks the combined child whose first shared material is a.
		Transform combined = parent.transform.Cast<Transform> ().Single (t => t.name == "Combined mesh" && t.renderer.sharedMaterials[0] == a);
		Mesh mesh = combined.GetComponent<MeshFilter> ().mesh;
		// Each of the two a meshes adds its two vertices at its local x: 1, 1, then 3, 3.
		Assert.Equal (new[] { 1f, 1f, 3f, 3f }, System.Array.ConvertAll (mesh.vertices, v => v.x));
		// The second mesh's indices are offset by its first vertex, 2, so 0, 1, 1 becomes 2, 3, 3.
		Assert.Equal (new[] { 0, 1, 1, 2, 3, 3 }, mesh.triangles);

		// One material in all: the mesh goes on the object itself.
		var single = new GameObject ("single");
		Child (single, 2, a);
		single.AddComponent<CombineChildren> ();
		Frame ();
		// The merged mesh keeps the child's two vertices, and the object itself renders it.
		Assert.Equal (2, single.GetComponent<MeshFilter> ().mesh.vertices.Length);
		Assert.True (single.renderer.enabled);
	}

	[Fact]
	public void DetectTouchMovementGivesPinchDistanceAndTurnAngle ()
	{
		// The second finger goes from (-200, 0) to (0, 300) around the first.
		Input.touches = new[] { new Touch { phase = TouchPhase.Moved }, new Touch { position = new Vector2 (0, 300), deltaPosition = new Vector2 (200, 300), phase = TouchPhase.Moved } };
		// Calculate reads Input.touches directly, so no frame is needed.
		DetectTouchMovement.Calculate ();
		// Distance from (0, 0) to (0, 300) is 300, up from 200 before the move, so the delta is
		// 100. The line between the fingers now points along +y, which is 90 degrees.
		Assert.Equal (new[] { 300f, 100f, 90f, -90 * Mathf.PI / 2 }, new[] { DetectTouchMovement.pinchDistance, DetectTouchMovement.pinchDistanceDelta, DetectTouchMovement.turnAngle, DetectTouchMovement.turnAngleDelta }, new Near ());

		// Neither default touch is in the Moved phase, so the asserted sum of distance and angle
		// must be zero.
		Input.touches = new[] { new Touch (), new Touch () };
		DetectTouchMovement.Calculate ();
		Assert.Equal (0, DetectTouchMovement.pinchDistance + DetectTouchMovement.turnAngle);
		// Reset so that later tests in this process see no touches.
		Input.touches = new Touch[0];
	}

	[Fact]
	public void TestLoadsLevelZeroOnHiAndClearsAnythingElse ()
	{
		Test test = new GameObject ("field").AddComponent<Test> ();
		// GUI.typed feeds the text field for one frame.
		GUI.typed = "Hello";
		Frame ();
		GUI.typed = null;
		Assert.Equal ("Hello", test.stringToEdit);
		// A tap with the wrong text logs the message, empties the field and stays on level 1.
		Assert.Contains ("That is incorrect", Click (test.gameObject));
		Assert.Equal ("", test.stringToEdit);
		Assert.Equal (1, Application.loadedLevel);

		GUI.typed = "Hi";
		Frame ();
		GUI.typed = null;
		Click (test.gameObject);
		// With Hi typed, the tap loads level 0.
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void Test2TurnsTowardItsTargetAtItsSpeed ()
	{
		// The target is at x 10 and the turner at the origin, so facing it means a yaw of 90.
		new GameObject ("target").transform.position = new Vector3 (10, 0, 0);
		Test2 turner = new GameObject ("turner").AddComponent<Test2> ();
		turner.target = GameObject.Find ("target").transform;
		turner.speed = 6;
		Frame ();
		// Speed 6 turns 0.1 radians in one frame, which means a frame lasts 1/60 second. The value
		// is checked in degrees to 2 places.
		Assert.Equal (0.1f * 180 / Mathf.PI, turner.transform.eulerAngles.y, 2);
		// 21 frames would give 2.1 radians, more than 90 degrees, so the turner must settle
		// exactly on the target direction.
		for (int i = 0; i < 20; i++)
			Frame ();
		Assert.Equal (90, turner.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void ClickScriptsLogAClickAndSphereFindsTheCube ()
	{
		// Clicktest logs yes on a tap, and CubeScript logs aaa.
		Assert.Contains ("yes", Click (new GameObject ("click").AddComponent<Clicktest> ().gameObject));
		CubeScript cube = new GameObject ("Cube2").AddComponent<CubeScript> ();
		Assert.Contains ("aaa", Click (cube.gameObject));
		SphereScript sphere = new GameObject ("sphere").AddComponent<SphereScript> ();
		Frame ();
		// After one frame, SphereScript's private cube field holds the object named Cube2.
		Assert.Same (cube, typeof (SphereScript).GetField ("cube", BindingFlags.Instance | BindingFlags.NonPublic).GetValue (sphere));
	}

	/// <summary>
	/// Float comparer with a tolerance of 0.01, used for the euler and touch values.
	/// </summary>
	class Near : System.Collections.Generic.IEqualityComparer<float>
	{
		public bool Equals (float a, float b) => System.Math.Abs (a - b) < 0.01f;
		/// <summary>
		/// The constant hash leaves Equals to decide every match.
		/// </summary>
		public int GetHashCode (float f) => 0;
	}
}
