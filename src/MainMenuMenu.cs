/*
 * Draws and animates a menu that slides up from below the screen. The static menuPos is the offset
 * in pixels, and the goUp, goDown and menuIsUp flags hold the slide state, which MainMenuBtns
 * reads to block or allow its buttons. OnGUI redraws the menu each GUI event from menuPos: Reset
 * (only once PlayedAlready exists), four language buttons and Quit. Update handles the Menu or M
 * key, moves menuPos 15 pixels per frame, and on level 0 lines up the "all" and "version" objects
 * horizontally.
 */
using UnityEngine;

public class MainMenuMenu : MonoBehaviour {

		/// <summary>
		/// Slide flags. goUp and goDown ask Update to animate; menuIsUp turns true only when an
		/// upward slide reaches its limit.
		/// </summary>
		public static bool goUp = false;
		public static bool goDown = false;
		public static bool menuIsUp = false;
	
		private GUIStyle customButton;
		private GUIStyle customButton2;
		private GUIStyle customMenu;

		public GameObject version;
		public GameObject all;

		/// <summary>
		/// Vertical offset in pixels. At 0 the menu box starts 10 px below the bottom edge;
		/// negative values lift it into view.
		/// </summary>
		public static float menuPos = 0; 

		private Vector3 p;
		private Vector3 p1;
	
		private string resetT;
		private string quitT;

		/// <summary>
		/// Labels and styles are rebuilt on every GUI event, so a language change shows up on the
		/// next redraw.
		/// </summary>
		void OnGUI () {  

				if (PlayerPrefs.GetString ("Language") == "German") {
						resetT = "Neu starten";
						quitT = "Beenden";
				} else if (PlayerPrefs.GetString ("Language") == "Spanish") {
						resetT = "Reiniciar";
						quitT = "Salir";
				} else if (PlayerPrefs.GetString ("Language") == "French") {
						resetT = "Redémarrer";
						quitT = "Quitter";
				} else {
						resetT = "Reset";
						quitT = "Quit";
				}
			
				// Font sizes scale with screen height. At 720 px they are 48 (buttons), 32 (box)
				// and 36 (language buttons).
				customButton = new GUIStyle (GUI.skin.button);
				customButton.fontSize = Screen.height / 15;
			
				customMenu = new GUIStyle (GUI.skin.box);
				customMenu.fontSize = Screen.height / 22;
			
				customButton2 = new GUIStyle (GUI.skin.button);
				customButton2.fontSize = Screen.height / 20;

				// With PlayedAlready the box gets an extra row for Reset. At height 720 its height
				// is 240 + 60 + 30 = 330, matching the slide limit in Update.
				if (PlayerPrefs.HasKey ("PlayedAlready")) {
			
						GUI.Box (new Rect (20, Screen.height + 10 + menuPos, Screen.width - 40, 3 * Screen.height / 9 + 3 * Screen.height / 36 + 30), string.Empty, customMenu);
			
						if (GUI.Button (new Rect (30, Screen.height + 40 + menuPos, Screen.width - 60, Screen.height / 9), resetT, customButton)) {
								goDown = true;
								menuIsUp = false;
					
								if (Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown) {
										// DeleteAll also clears Language and AlreadyLoadedTheApp,
										// so the next Start re-seeds the language from the system
										// setting.
										PlayerPrefs.DeleteAll ();
										Application.LoadLevel ("mm_portrait");
								} else {
										PlayerPrefs.DeleteAll ();
										Application.LoadLevel (0);
								}
						}
				
						// Four language columns each (W-60)/4 - 4 wide. For W = 1280 that is 301
						// px at x 30, 339, 644 and 949, from integer division.
						if (GUI.Button (new Rect (30, Screen.height + Screen.height / 9 + Screen.height / 36 + 40 + menuPos, (Screen.width - 60) / 4 - 4, Screen.height / 9), "EN", customButton2)) {
								goDown = true;
								menuIsUp = false;

								PlayerPrefs.SetString ("Language", "English");
						
								// Language buttons always load level 0. In portrait,
								// MainMenuBtns.Update then moves on to level 3.
								Application.LoadLevel (0);
						}
						
						if (GUI.Button (new Rect (30 + (Screen.width - 60) / 4 + 4, Screen.height + Screen.height / 9 + Screen.height / 36 + 40 + menuPos, (Screen.width - 60) / 4 - 4, Screen.height / 9), "DE", customButton2)) {
								goDown = true;
								menuIsUp = false;
						
								PlayerPrefs.SetString ("Language", "German");
						
								Application.LoadLevel (0);
						}
						
						if (GUI.Button (new Rect (30 + 2 * (Screen.width - 60) / 4 + 4, Screen.height + Screen.height / 9 + Screen.height / 36 + 40 + menuPos, (Screen.width - 60) / 4 - 4, Screen.height / 9), "ES", customButton2)) {
								goDown = true;
								menuIsUp = false;
						
								PlayerPrefs.SetString ("Language", "Spanish");
						
								Application.LoadLevel (0);
						}
						
						if (GUI.Button (new Rect (30 + 3 * (Screen.width - 60) / 4 + 4, Screen.height + Screen.height / 9 + Screen.height / 36 + 40 + menuPos, (Screen.width - 60) / 4 - 4, Screen.height / 9), "FR", customButton2)) {
								goDown = true;
								menuIsUp = false;
							
								PlayerPrefs.SetString ("Language", "French");
						
								Application.LoadLevel (0);
						}
			
						// Quit here only raises the shared flag; MainMenuBtns.Update shows the
						// toast and quits.
						if (GUI.Button (new Rect (30, Screen.height + Screen.height / 9 * 2 + Screen.height / 36 * 2 + 40 + menuPos, Screen.width - 60, Screen.height / 9), quitT, customButton)) {
								MainMenuBtns.menuQuit = true;
						}

				} else {
			
						// First-run box without Reset. At height 720 it is 160 + 40 + 30 = 230 px
						// tall.
						GUI.Box (new Rect (20, Screen.height + 10 + menuPos, Screen.width - 40, 2 * Screen.height / 9 + Screen.height / 18 + 30), string.Empty, customMenu);
			
						if (GUI.Button (new Rect (30, Screen.height + 40 + menuPos, (Screen.width - 60) / 4 - 4, Screen.height / 9), "EN", customButton2)) {
								goDown = true;
								menuIsUp = false;
								
								PlayerPrefs.SetString ("Language", "English");
								
								Application.LoadLevel (0);
						}
				
						if (GUI.Button (new Rect (30 + (Screen.width - 60) / 4 + 4, Screen.height + 40 + menuPos, (Screen.width - 60) / 4 - 4, Screen.height / 9), "DE", customButton2)) {
								goDown = true;
								menuIsUp = false;
								
								PlayerPrefs.SetString ("Language", "German");
								
								Application.LoadLevel (0);
						}
				
						if (GUI.Button (new Rect (30 + 2 * (Screen.width - 60) / 4 + 4, Screen.height + 40 + menuPos, (Screen.width - 60) / 4 - 4, Screen.height / 9), "ES", customButton2)) {
								goDown = true;
								menuIsUp = false;
								
								PlayerPrefs.SetString ("Language", "Spanish");
								
								Application.LoadLevel (0);
						}
				
						if (GUI.Button (new Rect (30 + 3 * (Screen.width - 60) / 4 + 4, Screen.height + 40 + menuPos, (Screen.width - 60) / 4 - 4, Screen.height / 9), "FR", customButton2)) {
								goDown = true;
								menuIsUp = false;
								
								PlayerPrefs.SetString ("Language", "French");
							
								Application.LoadLevel (0);
						}
			
						if (GUI.Button (new Rect (30, Screen.height + Screen.height / 9 + Screen.height / 36 + 40 + menuPos, Screen.width - 60, Screen.height / 9), quitT, customButton)) {
								MainMenuBtns.menuQuit = true;
						}
			
				}
		}
		
		// Use this for initialization
		void Start ()
		{
		}
		
		// Update is called once per frame
		void Update ()
		{
				
				if(Application.loadedLevel == 0){
				// Screen x = W - (W - 1.17H)/4 - H/1.76. For 1280×720 that gives 1280 - 109.4 -
				// 409.1 ≈ 761.5, turned into a world x for "all"; only x changes. "version" goes
				// 20 px from the right edge.
				p1 = Camera.main.ScreenToWorldPoint (new Vector3( Screen.width-(Screen.width-Screen.height*1.17f)/4 - Screen.height/1.76f, 100, Camera.main.nearClipPlane));
				all.transform.position = new Vector3(p1.x, all.transform.position.y , 0);


				p = Camera.main.ScreenToWorldPoint (new Vector3(Screen.width - 20, 100, Camera.main.nearClipPlane));
				version.transform.position = new Vector3(p.x, version.transform.position.y , 0);
				}


				// The Menu key, or M, raises the menu unless it is already at its limit or going
				// down, in which case it lowers it.
				if (Input.GetKeyDown (KeyCode.Menu) || Input.GetKeyDown (KeyCode.M)) {
						
						if (PlayerPrefs.HasKey ("PlayedAlready")) {
								if (menuPos > -(3 * Screen.height / 9 + 3 * Screen.height / 36 + 30) && !goDown) {
										goUp = true;
										menuIsUp = false;
								} else {
										goDown = true;
										menuIsUp = false;
								}
				
						} else {
								if (menuPos > -(2 * Screen.height / 9 + Screen.height / 18 + 30) && !goDown) {
										goUp = true;
										menuIsUp = false;
								} else {
										goDown = true;
										menuIsUp = false;
								}
						}
				}
	
				// Steps up 15 px per frame while above the limit. For H = 720 without
				// PlayedAlready it passes -225 and stops at -240, then sets menuIsUp.
				if (goUp) {
						if (PlayerPrefs.HasKey ("PlayedAlready")) {
								if (menuPos > -(3 * Screen.height / 9 + 3 * Screen.height / 36 + 30) && !goDown) {
										menuPos -= 15;
										menuIsUp = false;
								} else {
										goUp = false;
										menuIsUp = true;
								}
						} else {
								if (menuPos > -(2 * Screen.height / 9 + Screen.height / 18 + 30) && !goDown) {
										menuPos -= 15;
										menuIsUp = false;
								} else {
										goUp = false;
										menuIsUp = true;
								}
						}
				}
	
				// Steps down 15 px per frame until menuPos reaches 0. Starting from a multiple of
				// 15, such as -240 or -330, it lands exactly on 0.
				if (goDown) {
						if (menuPos < 0) {
								menuPos += 15;
						} else {
								goDown = false;
						}
				}
		}

}
