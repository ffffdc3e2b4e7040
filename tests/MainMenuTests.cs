/*
 * Runs the built player from the main menu and checks its printed lines and saved prefs. It covers
 * first start in the phone's language, Play and Continue, the maker's links, Quit and Back, the
 * contact page, turning the phone, and the main menu's slide menu. The phone's language is the
 * LANG variable that App.Run sets. Tests that keep a folder either run the player twice on it or
 * read PlayerPrefs.txt to see what a run saved.
 */
using Xunit;

// Jobs 1 to 8: the main menu and the contact page, through the player.
public class MainMenuTests
{
	[Fact]
	public void FirstStartTakesThePhonesLanguageHidesContinueAndTurnsToPortrait ()
	{
		// Under German LANG, level 0 loads first and is swapped for its portrait level 3.
		// Continue's text is hidden at x 100 because nothing was played yet.
		string output = App.Run ("show", lang: "de_DE.UTF-8");
		App.Shows (output, "level 0 mm\nlevel 3 mm_portrait\n", "PlayBtnText (0, 0.6, -0.1) \"Start\"", "ContinueBtnText (100, 1, -0.1) \"Weiter\"",
			"URLBtnText (0, -0.5, -0.1) \"Andere Produkte\"", "QuitBtnText (0, -2, -0.1) \"Beenden\"", "ImprintText (-1.8, -4.4, -0.1) \"Kontakt\"");
	}

	[Fact]
	public void PlayStartsTheDeckOfTheLanguageAndOnceAskedRestartsIt ()
	{
		string folder = App.Folder ();
		// Spanish LANG opens level 6. The second Play, after Back, asks before restarting.
		string output = App.Run ("click PlayBtn;wait 0.5;show;key Escape;wait 0.2;click PlayBtn;wait 0.5;show", folder, "es_ES.UTF-8");
		App.Shows (output, "level 6 cards_es", "counter (0.5, 0.95, 0) \"1/50\"", "\"Toque una tarjeta\\npara revolverla\"",
			"dialog ¿Está seguro? / ¿Está seguro que quiere reiniciar? / Sí / No\nlevel 6 cards_es", "\"Todas las tarjetas han\\nsido reinicializadas\"");
		// The dialog appears exactly once and only after the first load of level 6, so the first
		// Play does not ask.
		Assert.True (output.IndexOf ("dialog") > output.IndexOf ("level 6") && output.IndexOf ("dialog") == output.LastIndexOf ("dialog"));
		// Play saves Mode 1, and Continue saves Mode 2 below.
		Assert.Contains ("\"Mode\":1", App.Prefs (folder));
	}

	[Fact]
	public void ContinueOpensTheSavedDeckAtTheSavedCard ()
	{
		string folder = App.Folder ();
		// Shuffles and moves to card 2 before Back, so Continue must restore both the order and
		// the position.
		string played = App.Run ("click PlayBtn;wait 1.5;shake 0.3;wait 2.5;drag -300;wait 3;show;key Escape;wait 0.2", folder);
		string continued = App.Run ("click ContinueBtn;wait 1;show", folder);
		Assert.Contains ("\"Mode\":2", App.Prefs (folder));
		Assert.Contains ("counter (0.5, 0.95, 0) \"2/50\"", continued);
		// The left, centre and right cards must have the same numbers in both runs.
		foreach (string place in new[] { "(-8, 0, 0) mat1a", "(0, 0, 0) mat2a", "(8, 0, 0) mat3a" })
			Assert.Equal (App.Card (played, place), App.Card (continued, place));
		// A deck left without Back (the app stopped) resumes too, with a deleted card gone and an undone one back.
		const string delete = "click delete;click delete;wait 2";
		// Each case gives the steps after reaching card 2, the counter expected on Continue, and
		// the centre card. Deleting card 2 leaves 2/49 with card 3 centred; undo brings back 2/50
		// with card 2 centred.
		foreach (var (steps, counter, card) in new[] { ("", "2/50", "2"), (delete, "2/49", "3"), (delete + ";click undo;wait 3", "2/50", "2") }) {
			folder = App.Folder ();
			// The run ends without Back, so the swipe, the delete or the undo must have saved the
			// state by itself.
			App.Run ("click PlayBtn;wait 1.5;drag -300;wait 3;" + steps, folder);
			continued = App.Run ("click ContinueBtn;wait 1;show", folder);
			Assert.Contains ("\"" + counter + "\"", continued);
			Assert.Equal (card, App.Card (continued, "(0, 0, 0) mat2a"));
		}
	}

	[Fact]
	public void OtherProductsAndTheLogoOpenTheMakersAddresses ()
	{
		// Each of the two taps writes one url line.
		App.Shows (App.Run ("click URLBtn;click Logo"), "url http://shop.vendor.example\n", "url http://www.vendor-site.example\n");
	}

	[Fact]
	public void QuitAndBackThankTheUserAndQuit ()
	{
		// Quit shows a thank-you toast and then quits. Back on the main menu also quits.
		App.Shows (App.Run ("click QuitBtn;wait 1;show"), "toast Thank you for using", "\nquit\n");
		Assert.EndsWith ("quit\n", App.Run ("key Escape;wait 0.5;show"));
	}

	[Fact]
	public void ContactAndCopyrightOpenTheContactPageAndBackReturns ()
	{
		string output = App.Run ("click ImprintText;wait 0.1;show;click BackBtn;wait 0.1;click CopyrightText;wait 0.1;key Escape;wait 0.1");
		// Each visit loads the portrait contact level 4, and each return loads level 3.
		App.Shows (output, "level 4 mm_imprint_portrait\nlevel 4 mm_imprint_portrait, portrait", "Imprint (0, 2, -0.1) \"www.vendor-site.example\"",
			"level 3 mm_portrait\nlevel 4 mm_imprint_portrait\nlevel 3 mm_portrait\n");
	}

	[Fact]
	public void TurningThePhoneSwapsTheLandscapeAndPortraitLevels ()
	{
		// Landscape swaps level 3 for level 0. Turning the phone on the contact page swaps between
		// levels 2 and 4.
		string output = App.Run ("orient landscape;wait 0.1;show;click ImprintText;wait 0.1;orient portrait;wait 0.1;orient landscape;wait 0.1");
		App.Shows (output, "level 3 mm_portrait\nlevel 0 mm\nlevel 0 mm, landscape 800x480", "PlayBtnText (2.6, 2.5, -0.1) \"Start\"",
			"level 2 mm_imprint\nlevel 4 mm_imprint_portrait\nlevel 2 mm_imprint\n");
	}

	[Fact]
	public void TheMenuKeySlidesTheMenuWithResetLanguagesAndQuit ()
	{
		string folder = App.Folder ();
		// After Play and Back, Menu opens the slide menu with six buttons. DE switches the texts
		// to German, so Play reads Neu starten.
		string output = App.Run ("click PlayBtn;wait 0.5;key Escape;wait 0.2;key Menu;wait 0.6;show;button DE;wait 0.6;show", folder);
		App.Shows (output, "box \nbutton Reset\nbutton EN\nbutton DE\nbutton ES\nbutton FR\nbutton Quit\n", "PlayBtnText (0, 2.5, -0.1) \"Neu starten\"");
		// Everything after the last level 3 load, including the show after DE, holds no box line.
		Assert.DoesNotContain ("\nbox", output.Substring (output.LastIndexOf ("level 3")));
		// Second run on the same folder. The German reset button clears the saved play, so
		// Continue is hidden again and the texts follow the English LANG. Quit then ends the
		// player.
		output = App.Run ("key Menu;wait 0.6;button Neu starten;wait 0.5;show;key Menu;wait 0.6;button Quit;wait 0.5", folder);
		App.Shows (output, "ContinueBtn (100, 1, 0)", "PlayBtnText (0, 0.6, -0.1) \"Start\"", "toast Thank you for using", "quit");
		// The reset removed PlayedAlready from the prefs.
		Assert.DoesNotContain ("PlayedAlready", App.Prefs (folder));
	}
}
