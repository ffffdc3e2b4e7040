/*
 * Flips a card half a turn on a short tap and, on a double tap within 0.3 seconds, zooms the main
 * camera in or back out. OnMouseDown times taps and sets up zooms, OnMouseUp measures pointer
 * travel and queues flips, and Update plays both animations each frame. Start must find the
 * objects named Camera and scroll before Update runs.
 */
using UnityEngine;

public class CubeRotate : MonoBehaviour {
	public static float distance = 0;
	public GameObject camera1;
	private bool tapped;
	private bool moved;
	private bool firstFramePassed;
	private GameObject halp;
	private int rotatePls;
	private string hitCard;
	public Texture[] frontAr;
	public Texture[] backAr;
	public Material skin;
	public static int udaren;
	private Ahh ahh;
	private GameObject all;
	public static bool swipeMove;
	public static bool debuggin;
	public static bool deleteIconClicked;
	private GameObject helpForDissolve;
	private Vector2 pos1;
	private Vector2 pos2;
	public static bool busy;
	private float timerForDT;
	private bool firstTap;
	private bool secondTap;
	private Vector3 helpForTap;
	private bool zoomIn;
	private bool moveAfterTap;
	private int zoomIndex;
	private GameObject help;

	// Use this for initialization
	void Start () {
		camera1 = GameObject.Find ("Camera");
		all = GameObject.Find ("scroll");
		ahh = all.GetComponent<Ahh> ();
	}

	// Update is called once per frame
	void Update () {
		// The card within 3 units of the camera on x publishes its name as Swipe.current;
		// int.Parse throws if the name is not a whole number.
		if (Mathf.Abs (camera1.transform.position.x - transform.position.x) < 3f) {
			Swipe.current = int.Parse (gameObject.name);
		}

		timerForDT += Time.deltaTime;

		// Flip: once the double-tap window has passed, turns by what rotatePls holds, 9 degrees a
		// frame, and ends on a multiple of 180.
		if (tapped && timerForDT > .3) {
			busy = true;
			// A single tap queues 180. Nineteen frames turn 171 degrees, then the last 9 go
			// through the snap below, which also absorbs rounding drift so y lands on 0 or 180.
			if (rotatePls > 9) {
				transform.Rotate (0, 9, 0);
				rotatePls -= 9;
			}else{
				transform.localEulerAngles = new Vector3 (0, Mathf.Round ((transform.localEulerAngles.y + rotatePls) / 180) * 180 % 360, 0);
				rotatePls = 0;
				tapped = false;
				busy = false;
			}
		}

		// Zoom: in to 36 (24 in landscape), out to 60 (45); going in, the tapped point moves to
		// the middle.
		if (zoomIn) {
			float zoomEnd;
			if (Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown) {
				zoomEnd = zoomIndex < 0 ? 36 : 60;
			}else{
				zoomEnd = zoomIndex < 0 ? 24 : 45;
			}
			Camera.main.fieldOfView += zoomIndex;
			if (moveAfterTap) {
				all.transform.position = Vector3.MoveTowards (all.transform.position, new Vector3 (helpForTap.x, all.transform.position.y, all.transform.position.z), 30 * Time.deltaTime);
			}
			// Zoom moves 2 degrees a frame, so 60 to 36 takes twelve frames. Any overshoot is
			// snapped to the end value.
			if ((zoomIndex < 0 && Camera.main.fieldOfView <= zoomEnd) || (zoomIndex > 0 && Camera.main.fieldOfView >= zoomEnd)) {
				Camera.main.fieldOfView = zoomEnd;
				zoomIn = false;
				moveAfterTap = false;
				Ahh.allowed = true;
			}
		}

		// Delete: the current card takes the delete icon's tap. A second tap while it dissolves
		// removes it at once.
		if (deleteIconClicked && Swipe.current == int.Parse (gameObject.name)) {
			deleteIconClicked = false;
			if (Ahh.clicked) {
				Ahh.clicked2 = true;
			}else{
				helpForDissolve = gameObject;
				foreach (Transform child in helpForDissolve.transform) {
					child.renderer.material = ahh.m_Mat;
				}
				Ahh.clicked = true;
			}
		}
	}
	
	void OnMouseDown (){
		pos1 = Input.mousePosition;
		
		// A press after the 0.3 second window starts a new one. A press inside it is a double tap,
		// which cancels any queued flip.
		if (timerForDT > .3) {
			firstTap = false;
		}
		if (firstTap == false) {
			timerForDT = 0f;
			firstTap = true;
		}
		else{
			if (timerForDT < .3) {
				Ahh.allowed = false;
				secondTap = true;
				rotatePls = 0;
				firstTap = false;
				helpForTap = new Vector3 (all.transform.position.x, 0f, 0f) - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, Camera.main.WorldToScreenPoint (gameObject.transform.position).z));
				if (Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown) {
					// Exact equality holds because the zoom snaps to 36. If the camera is already
					// zoomed in, this zooms out; otherwise it zooms in and recentres.
					if (Camera.main.fieldOfView == 36) {
						zoomIndex = 2;
					}else{
						zoomIndex = -2;
						moveAfterTap = true;
					}
				}else{
					if (Camera.main.fieldOfView == 24) {
						zoomIndex = 2;
					}else{
						zoomIndex = -2;
						moveAfterTap = true;
					}
				}
				zoomIn = true;
			}
		}
	}
	
	void OnMouseUp (){
		if (pos1 != new Vector2(0f, 0f)) {
			distance = Vector2.Distance(pos1, Input.mousePosition);
		}
		
		// A flip needs under 50 pixels of pointer travel. Each flip adds 180, so taps during a
		// turn queue further half turns.
		if (Ahh.allowed && distance < 50f && MainSceneMenu.menuIsUp == false && secondTap == false) {
			rotatePls+= 180;
			tapped = true;
		}else if(secondTap){
			secondTap = false;
		}
	}
}
