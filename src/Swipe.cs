/*
 * Lays out the card counter, message and tip texts for the current screen orientation and saved
 * language, and resets the main camera's field of view once after each orientation change. On
 * Escape, Menu or Home it saves the shown cards to PlayerPrefs, and Escape may also leave for a
 * menu scene. It keeps its own x position in range, records horizontal touch drag, and runs a
 * timed fade of the message text, then the tip text. Other components drive the fade through the
 * static message and changeMessage fields, and this class reads Ahh and MainSceneMenu statics.
 */
using UnityEngine;

public class Swipe : MonoBehaviour
{
	/// <summary>
	/// With 37 slots, indices run 0 to 36; Start fills 1 to 36 so that gameAr[i] equals i, and
	/// index 0 stays 0.
	/// </summary>
	private int total = 37;
	private float x1;
	public int[] gameAr;
	public static int current;
	public static int current2;
	public GameObject rotateThis;
	public GUIText see;
	private float speed;
	private Vector2 speed2;
	private GameObject cont;
	private float pos1;
	private float pos2;
	public GUIText shortText;
	public GUIText tipText;
	/// <summary>
	/// Both colours start at alpha 0, so the texts stay invisible until the fade raises their
	/// alpha.
	/// </summary>
	private Color guiColor = new Color (1f, 1f, 1f, 0);
	private Color guiColor2 = new Color (1f, 1f, 1f, 0);
	private Vector3 screenPoint;
	private Vector3 offset;
	public float Min;
	public float Max;
	public static string shortTextText = "aa";
	public GameObject allCards;
	private string saveAll = string.Empty;

	public static string message = string.Empty;
	private bool guiFadeDone;
	private float timer;
	private bool FOVFix1, FOVFix2;
	public static bool changeMessage;

	void Awake ()
	{
		Application.targetFrameRate = 60;
	}
	// Use this for initialization
	void Start ()
	{
	
		// The single & evaluates all three tests. If the cards sit at x 0 and the language is
		// neither Spanish nor French, the first two characters of the tip text are dropped.
		if (allCards.transform.position.x == 0 & PlayerPrefs.GetString ("Language") != "Spanish" & PlayerPrefs.GetString ("Language") != "French") {

			tipText.text = tipText.text.Remove (0, 2);
		}

		gameAr = new int[total];

		for (int i = 1; i <= 36; i++) {
			gameAr [i] = i;
		}

		current = 1;

		rotateThis = GameObject.Find ("1");

		shortText.material.color = guiColor;
		tipText.material.color = guiColor2;
	
		if (Screen.orientation == ScreenOrientation.Portrait | Screen.orientation == ScreenOrientation.PortraitUpsideDown) {
		
			Camera.main.fieldOfView = 60f;
		}
	}

	// Update is called once per frame
	void Update ()
	{

		if (Screen.orientation == ScreenOrientation.Portrait | Screen.orientation == ScreenOrientation.PortraitUpsideDown) {

			// The counter size is a sixth of the screen width, clamped to 56 to 70: a width of 480
			// gives 80, which becomes 70, and 320 gives 53, which becomes 56.
			see.fontSize = Screen.width / 6;
			if (see.fontSize < 56) {
				see.fontSize = 56;
			} else if (see.fontSize > 70) {
				see.fontSize = 70;
			} 

			if (PlayerPrefs.GetString ("Language") == "German") {
				shortText.fontSize = Screen.width / 9;
			} else if (PlayerPrefs.GetString ("Language") == "Spanish") {
				shortText.fontSize = Screen.width / 8;
			} else if (PlayerPrefs.GetString ("Language") == "French") {
				shortText.fontSize = Screen.width / 8;
			} else {
				shortText.fontSize = Screen.width / 10;
			}
			shortText.transform.position = new Vector2 (0.5f, 0.92f);
		
			if (!Ahh.hasItMoved) {

				tipText.fontSize = (int)(Screen.width / 7.75f);
				tipText.transform.position = new Vector2 (0.5f, 0.3f);
			
				if (PlayerPrefs.GetString ("Language") == "German") {
					
					tipText.fontSize = Screen.width / 10;
					
				} else if (PlayerPrefs.GetString ("Language") == "Spanish") {
					
					tipText.fontSize = Screen.width / 10;
					
				} else if (PlayerPrefs.GetString ("Language") == "French") {
					
					tipText.fontSize = Screen.width / 10;
					
				} else {
					
					tipText.fontSize = (int)(Screen.width / 7.75f);
					
				}
			
			} else {
			
				// GUIText positions are viewport fractions from 0 to 1, so (100, 100) puts the tip
				// far off screen.
				tipText.transform.position = new Vector2 (100, 100);
			
			}
		
		} else {
		
			// Once landscape is seen, hasItMoved stays true, so the tip stays hidden even after a
			// return to portrait.
			Ahh.hasItMoved = true;
			see.fontSize = 60;

			shortText.fontSize = 50;
			shortText.transform.position = new Vector2 (0.5f, 1.03f);
		}

		if (Screen.orientation == ScreenOrientation.Portrait | Screen.orientation == ScreenOrientation.PortraitUpsideDown) {

			// The paired flags make each field-of-view assignment happen only on the first frame
			// after an orientation change, not on every frame.
			if (!FOVFix1) {

				FOVFix1 = true;
				Camera.main.fieldOfView = 60f;
				FOVFix2 = false;

			}
		} else {

			if (!FOVFix2) {

				FOVFix2 = true;
				Camera.main.fieldOfView = 45f;
				FOVFix1 = false;
			}
		
		}

		if (Input.GetKeyDown (KeyCode.Escape)) {

			// With Screen.height 900 the limit is -(375 + 30) = -405: above it the game saves and
			// leaves, otherwise the menu is told to go down.
			if (MainSceneMenu.menuPos > -((int)(3.75f * Screen.height / 9) + 30)) {

				SaveEverything ();

				if ((Screen.orientation == ScreenOrientation.Portrait | Screen.orientation == ScreenOrientation.PortraitUpsideDown) & Application.loadedLevelName != "mm_portrait") {

					Application.LoadLevel ("mm_portrait");

				} else {
					// Portrait outside mm_portrait loads that scene; every other case loads the
					// scene at build index 0.
					Application.LoadLevel (0);
				}
			} else {
				MainSceneMenu.goDown = true;
			}
		}
	
		if (Input.GetKeyDown (KeyCode.Menu)) {
			SaveEverything ();
		}

		if (Input.GetKeyDown (KeyCode.Home)) {
			SaveEverything ();
		}

		x1 = transform.position.x;

		if (x1 < -4) {
			
			transform.position = new Vector3 (-4, transform.position.y, transform.position.z);
		}
		
		// x1 holds the position from before clamping, so x stays within -4 to 291.9.
		if (x1 > 292) {
			
			transform.position = new Vector3 (291.9f, transform.position.y, transform.position.z);
		}
	
		if (Input.touchCount == 1) {
		
			Touch firstTouch = Input.touches [0];
			
			// Only a single-finger drag updates speed, which otherwise keeps its last value.
			if (firstTouch.phase == TouchPhase.Moved) {
		
				speed2 = firstTouch.deltaPosition;
				speed = speed2.x;
			}
		}
		
		timer += Time.deltaTime;

		// Restarting stores the message in PlayerPrefs, which is read back into shortText on every
		// frame, and resets the fade timer.
		if (Input.GetKeyDown (KeyCode.M) | changeMessage) {

			changeMessage = false;
			guiFadeDone = false;
			timer = 0;
			PlayerPrefs.SetString ("Message", message);
		}

		shortText.text = PlayerPrefs.GetString ("Message");


		if (!guiFadeDone) {
		
			// The message fades in for 3 s, then fades out until 6 s. At 0.016 per frame, reaching
			// full alpha takes about 63 frames, about 1 s at 60 fps.
			if (timer < 3) {
			
				if (shortText.material.color.a < 1) {
				
					guiColor = new Color (1f, 1f, 1f, guiColor.a + 0.016f);
					
					shortText.material.color = guiColor;
				}
				
			} else if (timer < 6) {
			
				if (shortText.material.color.a > 0) {
				
					guiColor = new Color (1f, 1f, 1f, guiColor.a - 0.016f);
					
					shortText.material.color = guiColor;
					
				} else {
				
					guiColor = new Color (1f, 1f, 1f, 0);
					
					shortText.material.color = guiColor;
				}
			
			} else {
			
				// After 6 s the tip fades in, reusing guiColor, which the fade-out left at 0. The
				// fade ends only once hasItMoved is true.
				if (!Ahh.hasItMoved) {
				
					if (tipText.material.color.a < 1) {
						
						guiColor = new Color (1f, 1f, 1f, guiColor.a + 0.016f);
						
						tipText.material.color = guiColor;
					}
				} else {
				
					guiColor = new Color (1f, 1f, 1f, 0);
					
					tipText.material.color = guiColor;
					
					guiFadeDone = true;
				}
			}
		}

		// With current2 at 3 and totalUp at 10, this shows "3/10".
		see.text = current2 + "/" + Ahh.totalUp;
	}

	/// <summary>
	/// Joins namesAr[1..totalUp] with spaces, so names 5, 12 and 7 give "5 12 7" once the trailing
	/// space is cut. saveAll is cleared afterwards so that the next call starts empty.
	/// </summary>
	void SaveEverything ()
	{
		for (int i = 1; i <= Ahh.totalUp; i++) {

			saveAll = saveAll + Ahh.namesAr [i].ToString () + " ";
		}
		
		if (saveAll.Length > 0) {
			saveAll = saveAll.Remove (saveAll.Length - 1);
		}
		
		PlayerPrefs.SetString ("SaveNames", saveAll);
		saveAll = string.Empty;
		PlayerPrefs.SetInt ("CardsUp", Ahh.totalUp);

	}
}
