/*
 * Draws a slide-in options menu with IMGUI and animates it through the static menuPos offset. The
 * menu Rects sit just below the screen bottom plus menuPos. Update moves menuPos down to -(5h/9 +
 * 30) in 15-pixel steps to slide the panel into view, and back to 0 to hide it. Labels and the
 * restart scene follow the Language preference. menuIsUp turns true only once the panel is fully
 * up, and CubeRotate reads it.
 */
using UnityEngine;

public class MainSceneMenu : MonoBehaviour {

	public static float menuPos = 0;
	public static bool goUp = false;
	public static bool goDown = false;
	public static bool menuIsUp = false;
	private GUIStyle customButton;
	private GUIStyle customMenu;
	private string backgroundT;
	private string resetT;
	private string mainT;
	private string quitT;
	public Texture2D[] bgArray;
	public GameObject bg;
	private int counter;

	void OnGUI() {
		// Labels are rebuilt on every OnGUI call, so a Language change shows on the next repaint.
		if (PlayerPrefs.GetString ("Language") == "German") {
			backgroundT = "Hintergrund";
			resetT = "Neu starten";
			mainT = "Hauptmenü";
			quitT = "Beenden";
		} else if (PlayerPrefs.GetString ("Language") == "Spanish") {
			backgroundT = "Fondo";
			resetT = "Reiniciar";
			mainT = "Menú principal";
			quitT = "Salir";
		} else if (PlayerPrefs.GetString ("Language") == "French") {
			backgroundT = "Fond";
			resetT = "Redémarrer";
			mainT = "Menu principal";
			quitT = "Quitter";
		} else {
			backgroundT = "Background";
			resetT = "Restart";
			mainT = "Main menu";
			quitT = "Quit";
		}

		customButton = new GUIStyle (GUI.skin.button);
		// Font sizes scale with screen height, and the panel height 5h/9 + 30 equals the distance
		// Update slides it.
		customButton.fontSize = Screen.height / 15;
		customMenu = new GUIStyle (GUI.skin.box);
		customMenu.fontSize = Screen.height / 22;
		GUI.Box(new Rect (20, Screen.height + 10 + menuPos, Screen.width - 40, 5 * Screen.height / 9 + 30), string.Empty, customMenu);

		if(GUI.Button(new Rect(30, Screen.height + 40 + menuPos, Screen.width - 60, Screen.height/9), backgroundT, customButton)) {
			// Cycles through bgArray and wraps to 0 after the last texture. For example, with 3
			// textures the index goes 1, 2, 0.
			counter++;
			if (counter == bgArray.Length){
				counter = 0;
			}
			bg.renderer.material.mainTexture = bgArray[counter];
		}
		
		if(GUI.Button(new Rect(30, Screen.height + Screen.height/9 + Screen.height/36 + 40 + menuPos, Screen.width - 60, Screen.height/9), resetT, customButton)) {
			goDown = false;
			PlayerPrefs.SetInt ("Mode", 1);
			menuIsUp = false;
			// Each language has its own restart scene index and confirmation Message preference.
			if (PlayerPrefs.GetString ("Language") == "German") {
				Application.LoadLevel (5);
				PlayerPrefs.SetString("Message", "Alle Karten wurden zurückgesetzt");
			} else if (PlayerPrefs.GetString ("Language") == "Spanish") {
				Application.LoadLevel (6);
				PlayerPrefs.SetString("Message", "Todas las tarjetas han\nsido reinicializadas");
			} else if (PlayerPrefs.GetString ("Language") == "French") {
				Application.LoadLevel (7);
				PlayerPrefs.SetString("Message", "Toutes les cartes ont\nété réinitialisées");
			} else {
				Application.LoadLevel (1);
				PlayerPrefs.SetString("Message", "All cards have been reset");
			}
		}
		
		if(GUI.Button(new Rect(30, Screen.height + 2 * Screen.height/9 + Screen.height/18 + 40 + menuPos, Screen.width - 60, Screen.height/9), mainT, customButton)) {
			goDown = false;
			menuIsUp = false;

			// A portrait screen outside mm_portrait goes to that scene; every other case loads
			// scene 0.
			if ((Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown) && Application.loadedLevelName != "mm_portrait") {
				Application.LoadLevel("mm_portrait");
			}
			else{
				Application.LoadLevel(0);
			}
		}
		
		if(GUI.Button(new Rect(30, Screen.height + 3 * Screen.height/9 + 3 * Screen.height/36 + 40 + menuPos, Screen.width - 60, Screen.height/9), quitT, customButton)) {
			Application.Quit();
		}
		
	}

	void Start () {
		menuPos = 0;
	}

	void Update () {
		if (Input.GetKeyDown(KeyCode.Menu) || Input.GetKeyDown(KeyCode.I)) {
			if (menuPos > -(5 * Screen.height / 9 + 30) && goDown == false){
				goUp = true;
				menuIsUp = false;
			}
			else{
				goDown = true;
				menuIsUp = false;
			}
		}
		if (goUp) {
			if (menuPos > -(5 * Screen.height / 9 + 30)){
			menuPos-= 15f;
			menuIsUp = false;
			}
			else{
				goUp = false;
				menuIsUp = true;
			}
		}
		if (goDown) {
			if (menuPos < 0f){
				menuPos+= 15f;
			}
			else{
				goDown = false;
			}
		}
	}
}
