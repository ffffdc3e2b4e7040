// The levels, built in code as the scene files would hold them (shared/scenes.md): the objects
// that the scripts find by name or get through a public field, and no others. Art is a blank
// placeholder: a texture or material is an empty object with a name.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds one level's objects straight into Engine.objects; Program sets Build as Engine.build, and
/// Engine.Load calls it right after emptying the old level.
/// </summary>
static class Levels
{
	/// <summary>
	/// Any index other than 0, 2, 3 and 4 builds the cards level: 1, 5, 6 and 7, and an
	/// out-of-range index too. Portrait level 3 gets exactly the objects of 0, and 4 those of 2.
	/// </summary>
	public static void Build (int level)
	{
		if (level == 0 || level == 3)
			MainMenu ();
		else if (level == 2 || level == 4)
			Contact ();
		else
			Cards ();
	}

	/// <summary>
	/// Every object gets its world position here. The default z of 0 puts it 10 units in front of
	/// the cameras below, which sit at z -10, so Click can find it on screen.
	/// </summary>
	static GameObject Make (string name, float x, float y, float z = 0)
	{
		var o = new GameObject (name);
		o.transform.position = new Vector3 (x, y, z);
		return o;
	}

	static Texture2D Texture (string name) => new Texture2D { name = name };
	static Material Material (string name, Texture texture = null) => new Material { name = name, mainTexture = texture };

	/// <summary>
	/// A renderer is what makes Program.Show print the object, with the material's name and its
	/// texture's name, such as PlayBtn with "button upBtn".
	/// </summary>
	static GameObject Shown (GameObject o, Material material)
	{
		o.AddComponent<MeshRenderer> ().material = material;
		return o;
	}

	static TextMesh Text (string name, string text, float x, float y)
	{
		// At z -0.1 a label sits just nearer the camera than a button made at the same x and y.
		var mesh = Make (name, x, y, -0.1f).AddComponent<TextMesh> ();
		mesh.text = text;
		return mesh;
	}

	static GUIText Gui (string name, string text, float x, float y)
	{
		var gui = Make (name, x, y).AddComponent<GUIText> ();
		gui.text = text;
		return gui;
	}

	static MainMenuBtns Button (string name, float x, float y, Texture up, Texture down)
	{
		// The material starts with the up texture. The up and down textures are also handed to the
		// script.
		var button = Shown (Make (name, x, y), Material ("button", up)).AddComponent<MainMenuBtns> ();
		button.upBtn = up;
		button.downBtn = down;
		return button;
	}

	// Levels 0 "mm" and 3 "mm_portrait".
	static void MainMenu ()
	{
		Make ("Main Camera", 0, 0, -10).AddComponent<Camera> ();
		Texture up = Texture ("upBtn"), down = Texture ("downBtn");
		string[] names = { "PlayBtn", "ContinueBtn", "URLBtn", "QuitBtn" };
		string[] labels = { "Restart", "Continue", "Other products", "Quit" };
		var buttons = new MainMenuBtns[4];
		var texts = new TextMesh[4];
		for (int i = 0; i < 4; i++) {
			// Rows fall 1.5 units apart from y 2.5: PlayBtn at 2.5, ContinueBtn at 1, URLBtn at
			// -0.5 and QuitBtn at -2. Each label sits at its button's spot.
			buttons[i] = Button (names[i], 0, 2.5f - 1.5f * i, up, down);
			texts[i] = Text (names[i] + "Text", labels[i], 0, 2.5f - 1.5f * i);
		}
		Shown (Make ("Logo", 0, 4.2f), Material ("logo")).AddComponent<MainMenuBtns> ();
		GameObject underline = Shown (Make ("underline", 0, -4.8f), Material ("line"));
		GameObject underlineLImp = Shown (Make ("underlineLImp", -1.8f, -4.8f), Material ("line"));
		GameObject underlineLCopy = Shown (Make ("underlineLCopy", 1.8f, -4.8f), Material ("line"));
		TextMesh imprint = Text ("ImprintText", "Contact", -1.8f, -4.4f);
		// The Contact label carries its own MainMenuBtns, so a click on ImprintText reaches that
		// script.
		MainMenuBtns imprintBtn = imprint.gameObject.AddComponent<MainMenuBtns> ();
		imprintBtn.underline = underline;
		imprintBtn.underlineLImp = underlineLImp;
		MainMenuBtns copyright = Text ("CopyrightText", "Copyright", 1.8f, -4.4f).gameObject.AddComponent<MainMenuBtns> ();
		copyright.underline = underline;
		copyright.underlineLCopy = underlineLCopy;
		// Only the first button, PlayBtn, gets the text fields; the other three keep them unset.
		MainMenuBtns play = buttons[0];
		play.playTxt = texts[0];
		play.Tplay = texts[0];
		play.Tcontinue = texts[1];
		play.TURL = texts[2];
		play.Tquit = texts[3];
		play.Timprint = imprint;
		MainMenuMenu menu = Make ("Menu", 0, 0).AddComponent<MainMenuMenu> ();
		menu.version = Text ("version", "", 3, -5).gameObject;
		menu.all = Make ("all", 0, 0);
	}

	// Levels 2 "mm_imprint" and 4 "mm_imprint_portrait".
	static void Contact ()
	{
		Make ("Main Camera", 0, 0, -10).AddComponent<Camera> ();
		Button ("BackBtn", 0, -3, Texture ("upBtn"), Texture ("downBtn"));
		Text ("BackBtnText", "Back", 0, -3);
		Text ("Imprint", "www.vendor-site.example", 0, 2);
		Make ("Menu", 0, 0).AddComponent<MainMenuMenu> ();
	}

	// Levels 1 "cards", 5 "cards_de", 6 "cards_es" and 7 "cards_fr".
	static void Cards ()
	{
		GameObject camera = Make ("Camera", 0, 0, -10);
		camera.AddComponent<Camera> ();
		camera.AddComponent<PinchZoom> ();
		Swipe swipe = camera.AddComponent<Swipe> ();
		// GUIText positions are viewport fractions, so the counter at (0.5, 0.95) sits centred
		// near the top.
		swipe.see = Gui ("counter", "", 0.5f, 0.95f);
		swipe.shortText = Gui ("message", "", 0.5f, 0.92f);
		swipe.tipText = Gui ("tip", "← Swipe to see the next card", 0.5f, 0.3f);
		GameObject scroll = Make ("scroll", 0, 0);
		swipe.allCards = scroll;
		Ahh ahh = scroll.AddComponent<Ahh> ();

		var card = new GameObject ("card");
		ahh.paperMat = Material ("paperMat");
		Shown (Make ("QuadFront", 0, 0), ahh.paperMat).transform.parent = card.transform;
		Shown (Make ("QuadBack", 0, 0), ahh.paperMat).transform.parent = card.transform;
		// Prefab takes the card and both quads out of Engine.objects, so they are neither shown
		// nor updated themselves.
		Engine.Prefab (card);
		// CubeRotate is added after Prefab, so it is never registered: Attach only calls Awake and
		// queues scripts for objects still in the level.
		card.AddComponent<CubeRotate> ();
		ahh.example = card;
		// In no particular order: Ahh sorts them by their first three characters.
		ahh.frontAr2 = Enumerable.Range (0, 51).Reverse ().Select (i => Texture (i.ToString ("000") + "_front")).ToArray ();
		// The same 51 names as the fronts, from 050_back down to 000_back.
		ahh.backAr2 = Enumerable.Range (0, 51).Reverse ().Select (i => Texture (i.ToString ("000") + "_back")).ToArray ();
		ahh.mat1a = Material ("mat1a");
		ahh.mat1b = Material ("mat1b");
		ahh.mat2a = Material ("mat2a");
		ahh.mat2b = Material ("mat2b");
		ahh.mat3a = Material ("mat3a");
		ahh.mat3b = Material ("mat3b");
		ahh.m_Mat = Material ("m_Mat");
		ahh.shuffleParticles = Make ("particles", 0, 0);
		ahh.shuffleParticles.AddComponent<ParticleSystem> ();

		MainSceneMenu menu = Make ("menu", 0, 0).AddComponent<MainSceneMenu> ();
		menu.bgArray = new[] { Texture ("bg1"), Texture ("bg2"), Texture ("bg3") };
		// At z 5 the background lies behind everything at z 0 or nearer, and it starts with bg1.
		menu.bg = Shown (Make ("bg", 0, 0, 5), Material ("bg", menu.bgArray[0]));
		Make ("shake", 0, 0).AddComponent<Shake2> ();
		Shown (Make ("www", 0, 0), Material ("www")).AddComponent<WWWButton> ();
		// At (100, 100) undo starts outside the view. With the camera 10 units away and its 60
		// degree field, the portrait view reaches only about 3.5 units to each side, so "click
		// undo" is refused.
		Shown (Make ("undo", 100, 100), Material ("undo")).AddComponent<UndoButton> ();
		Shown (Make ("delete", -1.5f, -2.5f, -1), Material ("delete")).AddComponent<DeleteButton> ();
		ImportLinks links = Make ("links", 0, 0).AddComponent<ImportLinks> ();
		// If links.txt is missing beside the program, File.ReadAllText throws and the build stops
		// there.
		links.links = new TextAsset { text = File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "links.txt")) };
	}
}
