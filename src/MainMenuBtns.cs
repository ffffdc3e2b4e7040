/*
 * Runs the main-menu buttons and first-launch setup. Several objects share this script, and each
 * checks its own object name to decide which button it is. Start stores the system language on
 * first launch, localizes the labels and, on a first run, moves the buttons around. OnMouseDown
 * and OnMouseUp give press feedback and load the scene for the chosen language. Update keeps the
 * scene in step with the screen orientation, handles the Back key and runs the quit countdown. It
 * reads the static state of MainMenuMenu and consumes its menuQuit flag.
 */
using UnityEngine;

public class MainMenuBtns : MonoBehaviour {
	
		/// <summary>
		/// Frames left before Application.Quit. Zero means no quit is pending. Setting it to 10
		/// lets the quit toast be issued first and ends the app ten Update calls later.
		/// </summary>
		private int framesToQuit;
	

		/// <summary>
		/// Textures swapped onto this object's material on press (down) and on release (up) by the
		/// onClick helpers.
		/// </summary>
		public Texture downBtn;
		public Texture upBtn;

		/// <summary>
		/// Scratch reference reused for each GameObject.Find result. It holds no lasting state
		/// between calls.
		/// </summary>
		private GameObject help;

		public TextMesh playTxt;

		/// <summary>
		/// Underline markers. In portrait the underline is placed with world coordinates; in
		/// landscape the two L variants have their local y set to -8.
		/// </summary>
		public GameObject underline;
		public GameObject underlineLImp;
		public GameObject underlineLCopy;

		public TextMesh Tplay;
		public TextMesh Tcontinue;
		public TextMesh TURL;
		public TextMesh Tquit;
		public TextMesh Timprint;

		/// <summary>
		/// Static flag shared with MainMenuMenu, whose Quit button sets it. Each instance's Update
		/// that sees it clears it and starts the quit countdown.
		/// </summary>
		public static bool menuQuit = false;

		/// <summary>
		/// Toast text shown before quitting. Start replaces it with a German, Spanish or French
		/// version, and any other language keeps this one.
		/// </summary>
		private string quitMessage = "Thank you for using Han Trainer Chinese Flashcards";

		// Use this for initialization
		void Start ()
		{

		// On first launch the language is seeded from Application.systemLanguage.ToString(), which
		// gives enum names such as "German". The comparisons below match those names, and any
		// other language gets the scene's default texts.
		if (!PlayerPrefs.HasKey ("AlreadyLoadedTheApp")) {
			PlayerPrefs.SetString ("Language", Application.systemLanguage.ToString ());
			PlayerPrefs.SetString ("AlreadyLoadedTheApp", "Yes");
		}

		// Only the PlayBtn instance localizes, so the shared labels are written once no matter how
		// many buttons carry this script.
		if (name == "PlayBtn") {
			if (PlayerPrefs.GetString ("Language") == "German") {
					
					Tplay.text = "Neu starten";
					Tcontinue.text = "Weiter";
					TURL.text = "Andere Produkte";
					Tquit.text = "Beenden";
					Timprint.text = "Kontakt";

					quitMessage = "Danke, dass Sie Han Trainer Chinese Flashcards benutzt haben";

			} else if (PlayerPrefs.GetString ("Language") == "Spanish") {
					
					Tplay.text = "Reiniciar";
					Tcontinue.text = "Continuar";
					TURL.text = "Otros productos";
					Tquit.text = "Salir";
					Timprint.text = "Contacto";

					quitMessage = "Gracias por haber utilizado Han Trainer Chinese Flashcards";

			} else if (PlayerPrefs.GetString ("Language") == "French") {
					
					Tplay.text = "Redémarrer";
					Tcontinue.text = "Continuer";
					TURL.text = "Autres produits";
					Tquit.text = "Quitter";
					Timprint.text = "Contact";

					quitMessage = "Merci d'avoir utilisé Han Trainer Chinese Flashcards";
			}
		}

		// In portrait on level 0 the portrait menu is loaded at once; otherwise the main camera is
		// reset to z = -10.
		if ((Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown) && Application.loadedLevel == 0) {

				Application.LoadLevel ("mm_portrait");
		} else {
			Camera.main.transform.position = new Vector3(0, 0, -10);
		}

		// First run (no PlayedAlready key): the Continue button and its text are shifted 100 units
		// on x, and Play moves to take its place.
		if (!PlayerPrefs.HasKey ("PlayedAlready") && name == "PlayBtn") {

				//To the right

				help = GameObject.Find ("ContinueBtn");
				help.transform.Translate (100, 0, 0);
				help = GameObject.Find ("ContinueBtnText");
				help.transform.Translate (100, 0, 0);
					
				if (Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown) {
						
						//Go to the middle bottom

						help = GameObject.Find ("PlayBtn");
						// In portrait, Play and its label drop 1.9 units; in landscape they move
						// 2.6 units right. The label text becomes the localized word for Start.
						help.transform.Translate (0, -1.9f, 0);
						help = GameObject.Find ("PlayBtnText");
						playTxt.text = "Start";

						if (PlayerPrefs.GetString ("Language") == "German") {
								playTxt.text = "Start";
						} else if (PlayerPrefs.GetString ("Language") == "Spanish") {
								playTxt.text = "Inicio";
						} else if (PlayerPrefs.GetString ("Language") == "French") {
								playTxt.text = "Démarrer";
						}

						help.transform.Translate (0, -1.9f, 0);

				} else {

						//Go to the right

						help = GameObject.Find ("PlayBtn");
						help.transform.Translate (2.6f, 0, 0);
						help = GameObject.Find ("PlayBtnText");
						playTxt.text = "Start";

						if (PlayerPrefs.GetString ("Language") == "German") {
								playTxt.text = "Start";
						} else if (PlayerPrefs.GetString ("Language") == "Spanish") {
								playTxt.text = "Inicio";
						} else if (PlayerPrefs.GetString ("Language") == "French") {
								playTxt.text = "Démarrer";
						}

						help.transform.Translate (2.6f, 0, 0);
				}

		}
		
		}
		
		// Update is called once per frame
		void Update () {

			
				// Picks up a Quit request from MainMenuMenu's OnGUI. Clearing the flag first stops
				// the toast from repeating every frame.
				if (menuQuit) //MessageBox
				{
					menuQuit = false;
					AndroidDialogAndToastBinding.instance.toastLong (quitMessage);
					framesToQuit = 10;
				}

				// Orientation switching between scene pairs: portrait on level 0 loads 3, portrait
				// on 2 loads 4, and landscape on 3 or 4 goes back to 0 or 2. Both LandscapeLeft
				// (Landscape) and LandscapeRight count as landscape.
				if ((Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown) && Application.loadedLevel == 0) {
						
					Application.LoadLevel (3);
				}

				if ((Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown) && Application.loadedLevel == 2) {
						
					Application.LoadLevel (4);
				}
				
				if ((Screen.orientation == ScreenOrientation.Landscape || Screen.orientation == ScreenOrientation.LandscapeRight) && Application.loadedLevel == 3) {
						
					Application.LoadLevel (0);
				}
				
				if ((Screen.orientation == ScreenOrientation.Landscape || Screen.orientation == ScreenOrientation.LandscapeRight) && Application.loadedLevel == 4) {
						
					Application.LoadLevel (2);
				}

				// Only the Play and Back instances react to Escape, so one key press is not
				// handled once by every button.
				if (Input.GetKeyDown (KeyCode.Escape) && (name == "PlayBtn" || name == "BackBtn")) { //BackButton
						

						if (Application.loadedLevel == 0 || Application.loadedLevel == 3) {

								// With Screen.height 720 the limit is -(160 + 40 + 30) = -230. If
								// the menu sits above that, it is not raised and Escape quits
								// after a toast; otherwise Escape lowers the menu.
								if (MainMenuMenu.menuPos > -(2 * Screen.height / 9 + Screen.height / 18 + 30)) {

										
										AndroidDialogAndToastBinding.instance.toastLong (quitMessage);
										framesToQuit = 10;

								} else {
					
										MainMenuMenu.goDown = true;
								}

						}
				
						// On levels 2 and 4, Escape returns to the main menu for the current
						// orientation unless the menu is raised, in which case it lowers the menu.
						if (Application.loadedLevel == 2 || Application.loadedLevel == 4) {
					
								if (MainMenuMenu.menuPos > -(2 * Screen.height / 9 + Screen.height / 18 + 30)) {

										if (Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown) {
												Application.LoadLevel ("mm_portrait");
										} else {
												Application.LoadLevel (0);
										}
								} else {
					
										MainMenuMenu.goDown = true;
								}
						}
				}

				// Countdown: 10 is decremented each frame and Application.Quit runs on the frame
				// it reaches 0.
				if (framesToQuit > 0) {
						framesToQuit--;
						if (framesToQuit == 0) {
				
								Application.Quit ();
						}
				}

		} //End of Update

		/// <summary>
		/// Dispatches on the object's name. Apart from Play, each branch acts only while
		/// MainMenuMenu.menuIsUp is false, so taps behind the raised menu are ignored.
		/// </summary>
		void OnMouseDown ()
		{
				
				print (MainMenuMenu.menuIsUp+" "+MainMenuMenu.goDown);


				// Play still works while the menu is on its way down (goDown), not only when
				// menuIsUp is false.
				if (name == "PlayBtn" && (!MainMenuMenu.menuIsUp || MainMenuMenu.goDown)) {


						if (!PlayerPrefs.HasKey ("PlayedAlready")) {//Start

								onClick ("PlayBtnText");

								///////// first card

								if (PlayerPrefs.GetString ("Language") == "German") {
					
										// The level is chosen by language: German 5, Spanish 6,
										// French 7, otherwise 1. The Message preference written
										// after LoadLevel is still set, because the rest of this
										// method runs after the call.
										Application.LoadLevel (5);
										PlayerPrefs.SetString ("Message", "Um die Karte umzudrehen,\ntippen Sie darauf");
								} else if (PlayerPrefs.GetString ("Language") == "Spanish") {
					
										Application.LoadLevel (6);
										PlayerPrefs.SetString ("Message", "Toque una tarjeta\npara revolverla");
								} else if (PlayerPrefs.GetString ("Language") == "French") {
					
										Application.LoadLevel (7);
										PlayerPrefs.SetString ("Message", "Frappez pour tourner\nune carte");
								} else {	
					
										Application.LoadLevel (1);
										PlayerPrefs.SetString ("Message", "Tap a card to flip it");
								}
						
								PlayerPrefs.SetInt ("Mode", 1);//Auto flip or choice
						} else {//Restart

								// Restart path when PlayedAlready exists. It loads the language's
								// level with a "cards reset" message.
								if (PlayerPrefs.GetString ("Language") == "German") {
							
										Application.LoadLevel (5);
										PlayerPrefs.SetString ("Message", "Alle Karten\nwurden zurückgesetzt");
								} else if (PlayerPrefs.GetString ("Language") == "Spanish") {
							
										Application.LoadLevel (6);
										PlayerPrefs.SetString ("Message", "Todas las tarjetas han\nsido reinicializadas");
								} else if (PlayerPrefs.GetString ("Language") == "French") {
							
										Application.LoadLevel (7);	
										PlayerPrefs.SetString ("Message", "Toutes les cartes ont\nété réinitialisées");
								} else {	
							
										Application.LoadLevel (1);	
										PlayerPrefs.SetString ("Message", "All cards have been reset");
								}

								print (Application.platform);

							

								// On Android a localized two-button confirm dialog is shown with
								// tag "Tag 002". On other platforms the reset happens directly:
								// Mode is set to 1, PlayedAlready is deleted and the level is
								// loaded again.
								if (Application.platform == RuntimePlatform.Android) {

									if (PlayerPrefs.GetString ("Language") == "German") {

											AndroidDialogAndToastBinding.instance.dialogBoxWithTwoButtons ("Sind Sie sicher?", "Sicher neu starten?", "Ja", "Nein", "test_dialog_icon", "Tag 002");
		
									} else if (PlayerPrefs.GetString ("Language") == "Spanish") {

											AndroidDialogAndToastBinding.instance.dialogBoxWithTwoButtons ("¿Está seguro?", "¿Está seguro que quiere reiniciar?", "Sí", "No", "test_dialog_icon", "Tag 002");
		
									} else if (PlayerPrefs.GetString ("Language") == "French") {

											AndroidDialogAndToastBinding.instance.dialogBoxWithTwoButtons ("Etes-vous sûr?", "Etes-vous sûr que vous voulez redémarrer?", "Oui", "Non", "test_dialog_icon", "Tag 002");
									
									} else {

											AndroidDialogAndToastBinding.instance.dialogBoxWithTwoButtons ("Are you sure?", "Are you sure you want to restart?", "Yes", "No", "test_dialog_icon", "Tag 002");
									
									}
								} else {
									
									PlayerPrefs.SetInt ("Mode", 1);//Auto flip or choice
									PlayerPrefs.DeleteKey ("PlayedAlready");

									if (PlayerPrefs.GetString ("Language") == "German") {
									
										Application.LoadLevel (5);
										PlayerPrefs.SetString ("Message", "Alle Karten\nwurden zurückgesetzt");
									} else if (PlayerPrefs.GetString ("Language") == "Spanish") {
								
										Application.LoadLevel (6);
										PlayerPrefs.SetString ("Message", "Todas las tarjetas han\nsido reinicializadas");
									} else if (PlayerPrefs.GetString ("Language") == "French") {
								
										Application.LoadLevel (7);	
										PlayerPrefs.SetString ("Message", "Toutes les cartes ont\nété réinitialisées");
									} else {	
								
										Application.LoadLevel (1);	
										PlayerPrefs.SetString ("Message", "All cards have been reset");
									}
															
									PlayerPrefs.SetInt ("Mode", 1);//Auto flip or choice

								}
								// Restart presses the button a second time here, after the branch,
								// while the first-run path pressed it at the start.
								onClick ("PlayBtnText");
						}

						PlayerPrefs.SetInt ("Mode", 1);//Auto flip or choice
				}

				// Back returns to the main menu scene that fits the current orientation.
				if (name == "BackBtn" && !MainMenuMenu.menuIsUp) {	

						onClick ("BackBtnText");
			
						if (Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown) {
								
								Application.LoadLevel ("mm_portrait");
						} else {
				
								Application.LoadLevel (0);
						}
				}

				if (name == "ImprintText" && !MainMenuMenu.menuIsUp) {

						// Resets the slide-up menu offset to its hidden position before leaving
						// for the imprint scene.
						MainMenuMenu.menuPos = 0;

				// In landscape the imprint underline only gets its local y set to -8. In portrait
				// the shared underline is moved and widened per language, e.g. Spanish x -2.2 with
				// width 2.4 and English x -2.0 with width 2.
				if (Screen.orientation == ScreenOrientation.Landscape || Screen.orientation == ScreenOrientation.LandscapeRight) {	

						underlineLImp.transform.localPosition = new Vector3(underlineLImp.transform.localPosition.x, -8, 0);

				} else if (PlayerPrefs.GetString ("Language") == "German") {
		
								underline.transform.position = new Vector3 (-2.05f, -6f, 0);
								underline.transform.localScale = new Vector3 (2.1f, 0.05f, 1);
						} else if (PlayerPrefs.GetString ("Language") == "Spanish") {
				
								underline.transform.position = new Vector3 (-2.2f, -6f, 0);
								underline.transform.localScale = new Vector3 (2.4f, 0.05f, 1);
						} else if (PlayerPrefs.GetString ("Language") == "French") {
				
								underline.transform.position = new Vector3 (-2.05f, -6f, 0);
								underline.transform.localScale = new Vector3 (2.1f, 0.05f, 1);
						} else {

								underline.transform.position = new Vector3 (-2.0f, -6f, 0);
								underline.transform.localScale = new Vector3 (2f, 0.05f, 1);
						}
			
						if (Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown) {
				
								Application.LoadLevel ("mm_imprint_portrait");
						} else {
				
								Application.LoadLevel ("mm_imprint");
						}

				}

				if (name == "CopyrightText" && !MainMenuMenu.menuIsUp) {

		
						if (Screen.orientation == ScreenOrientation.Landscape || Screen.orientation == ScreenOrientation.LandscapeRight) {	
			
								underlineLCopy.transform.localPosition = new Vector3(underlineLCopy.transform.localPosition.x, -8, 0);
			
						} else {
								underline.transform.position = new Vector3 (1.78f, -6f, 0);
								underline.transform.localScale = new Vector3 (2.7f, 0.05f, 1);
						}
		
						if (Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown) {
						
								Application.LoadLevel ("mm_imprint_portrait");
						} else {
						
								Application.LoadLevel ("mm_imprint");
						}
					
				}

				// Continue sets Mode 2 and opens the first-card scene of the language without
				// touching PlayedAlready.
				if (name == "ContinueBtn" && !MainMenuMenu.menuIsUp) {//Continue

						onClick ("ContinueBtnText");
						///////// first card

						PlayerPrefs.SetInt ("Mode", 2);//Choice (click on card to show the next card)

						if (PlayerPrefs.GetString ("Language") == "German") {
				
								Application.LoadLevel (5);
								PlayerPrefs.SetString ("Message", "Um die Karte umzudrehen,\ntippen Sie darauf");
						} else if (PlayerPrefs.GetString ("Language") == "Spanish") {
				
								Application.LoadLevel (6);
								PlayerPrefs.SetString ("Message", "Toque una tarjeta\npara revolverla");
						} else if (PlayerPrefs.GetString ("Language") == "French") {
				
								Application.LoadLevel (7);
								PlayerPrefs.SetString ("Message", "Frappez pour tourner\nune carte");
						} else {	
				
								Application.LoadLevel (1);
								PlayerPrefs.SetString ("Message", "Tap a card to flip it");
						}
				}

				// Opens an external page in the system browser. No scene change follows.
				if (name == "URLBtn" && !MainMenuMenu.menuIsUp) {
			
						onClick ("URLBtnText");

						Application.OpenURL ("http://shop.vendor.example");
				}

				// Quit starts the same toast-and-countdown sequence as the Escape key.
				if (name == "QuitBtn" && !MainMenuMenu.menuIsUp) {
			
						onClick ("QuitBtnText");

						AndroidDialogAndToastBinding.instance.toastLong (quitMessage);
						framesToQuit = 10;


				}
				if (name == "Logo" && !MainMenuMenu.menuIsUp) {
		
						Application.OpenURL ("http://www.vendor-site.example");
				}
		}
		
		/// <summary>
		/// Restores the pressed look through onClickUp, using the same menuIsUp checks as
		/// OnMouseDown.
		/// </summary>
		void OnMouseUp ()
		{

				if (name == "PlayBtn" && !MainMenuMenu.menuIsUp) {
			
						onClickUp ("PlayBtnText");
				}
				if (name == "BackBtn" && !MainMenuMenu.menuIsUp) {
			
						onClickUp ("BackBtnText");
				}
				if (name == "ContinueBtn" && !MainMenuMenu.menuIsUp) {
			
						onClickUp ("ContinueBtnText");
				}
				if (name == "URLBtn" && !MainMenuMenu.menuIsUp) {
			
						onClickUp ("URLBtnText");
				}

				if (name == "QuitBtn" && !MainMenuMenu.menuIsUp) {
			
						onClickUp ("QuitBtnText");
					// Quit on release calls Application.Quit immediately, apart from the ten-frame
					// countdown started on press.
					Application.Quit();
				}
		
				if (name == "Logo" && !MainMenuMenu.menuIsUp) {
						
						Application.OpenURL ("http://www.vendor-site.example");
				}


		}

		/// <summary>
		/// Press look: swaps to downBtn, shrinks the button from 5×1.7 to 4.65×1.4, nudges it by
		/// (0.17, -0.13) and moves the named label by (0.35, -0.25). onClickUp applies exactly the
		/// opposite offsets, so each press must be paired with one release.
		/// </summary>
		void onClick (string s)
		{ 
			renderer.material.mainTexture = downBtn;
			transform.localScale = new Vector3 (4.65f, 1.4f, 1f);
			transform.Translate (0.17f, -0.13f, 0);
		
			help = GameObject.Find (s);
			help.transform.Translate (0.35f, -0.25f, 0);
		}
		
		/// <summary>
		/// Reverses onClick. The offsets cancel out, so positions only come back exactly if no
		/// other code moved the objects in between.
		/// </summary>
		void onClickUp (string s)
		{
			renderer.material.mainTexture = upBtn;
			transform.Translate (-0.17f, 0.13f, 0);
			transform.localScale = new Vector3 (5f, 1.7f, 1);
			help = GameObject.Find (s);
			help.transform.Translate (-0.35f, 0.25f, 0);
		}
		
		/// <summary>
		/// Smaller-button version of onClick: scale 3.255×1.235, offsets (0.12, -0.115) for the
		/// button and (0.1, -0.22) for the label.
		/// </summary>
		void onClickSmall (string s)
		{
			
			renderer.material.mainTexture = downBtn;
			transform.localScale = new Vector3 (3.255f, 1.235f, 1);
			transform.Translate (0.12f, -0.115f, 0);
			
			help = GameObject.Find (s);
			help.transform.Translate (0.1f, -0.22f, 0);
			
		}
		
		/// <summary>
		/// Reverses onClickSmall, restoring scale 3.5×1.5 and undoing both offsets.
		/// </summary>
		void onClickSmallUp (string s)
		{
			renderer.material.mainTexture = upBtn;
			transform.localScale = new Vector3 (3.5f, 1.5f, 1);
			transform.Translate (-0.12f, 0.115f, 0);
			help = GameObject.Find (s);
			help.transform.Translate (-0.1f, 0.22f, 0);
		}

}
