/*
 * Drives the built player through App.Run with command scripts, then checks its printed lines and
 * saved PlayerPrefs for the card levels: counting, swiping, flipping, zooming, deleting and
 * undoing, shaking, the dictionary button, the card menu and Back. Most tests start from the main
 * menu with Play. The far delete and undo cases instead write a PlayerPrefs file through Deck and
 * enter with Continue, so they start at a chosen card. Each run gets a fresh folder unless a test
 * passes one, either to read what was saved or to run the player again on it.
 */
using System.Linq;
using Xunit;

// Jobs 9 to 17: the card levels, through the player.
public class CardTests
{
	/// <summary>
	/// Clicks the Play button and waits 1.5 seconds before the test's own commands, giving the
	/// cards level time to load.
	/// </summary>
	const string Play = "click PlayBtn;wait 1.5;";

	[Fact]
	public void AFreshDeckCountsFiftyFadesTheMessageAndShowsTheTip ()
	{
		// The first show comes right after entering. The second comes eight seconds later and must
		// hold the message at alpha 0, directly followed by the tip line.
		string output = App.Run (Play + "show;wait 8;show");
		App.Shows (output, "counter (0.5, 0.95, 0) \"1/50\"", "message (0.5, 0.92, 0) \"Tap a card to flip it\" alpha 1",
			"message (0.5, 0.92, 0) \"Tap a card to flip it\" alpha 0\ntip (0.5, 0.3, 0) \"Swipe to see the next card\" alpha 1");
	}

	[Fact]
	public void SwipingMovesThroughTheDeckToTheLastCard ()
	{
		string folder = App.Folder ();
		// One swipe left by 300. The folder is kept so the prefs can be read after the run.
		string output = App.Run (Play + "drag -300;wait 3;show", folder);
		App.Shows (output, "counter (0.5, 0.95, 0) \"2/50\"", "scroll/3/QuadFront (8, 0, 0) mat3a 003_front");
		// A swipe that stays inside the deck must not vibrate.
		Assert.DoesNotContain ("vibrate", output);
		// The position is saved as card 2 without any Back key.
		Assert.Contains ("\"Last\":2", App.Prefs (folder));

		// Starts at card 1 and first drags right, the way there is no card. It then drags left 26
		// times by 600 to reach the end of the deck.
		output = App.Run (Play + "drag 300;wait 2;" + string.Concat (Enumerable.Repeat ("drag -600;wait 2;", 26)) + "show");
		App.Shows (output, "vibrate 80\n", "counter (0.5, 0.95, 0) \"50/50\"", "\"Shake your phone to mix cards\"", "scroll/50/QuadFront (0, 0, 0)");
		// Split gives one more piece than there are matches, so this asserts exactly two vibrate
		// lines.
		Assert.Equal (2, output.Split ("vibrate").Length - 1);
	}

	[Fact]
	public void TappingACardFlipsItAndTappingAgainTurnsItBack ()
	{
		// Flips card 1 and moves to card 2. It then taps card 2 twice with a show after each tap,
		// so its front appears turned by 180 and then unturned.
		string output = App.Run (Play + "click 1;wait 1;show;drag -300;wait 3;click 2;wait 1;show;click 2;wait 1;show");
		App.Shows (output, "scroll/1/QuadFront (0, 0, 0) rot 180 mat2a 001_front", "counter (0.5, 0.95, 0) \"2/50\"",
			"scroll/2/QuadFront (0, 0, 0) rot 180 mat2a", "scroll/2/QuadFront (0, 0, 0) mat2a");
	}

	[Fact]
	public void DoubleTapsAndPinchesZoomWithinBoundsAndANewCardZoomsOut ()
	{
		// Six shows in order: after a double tap, another double tap, pinch 150, pinch -180, a
		// double tap, and two swipes to a new card.
		string output = App.Run (Play + "click 1;click 1;wait 1;show;click 1;click 1;wait 1;show;pinch 150;show;pinch -180;show;click 1;click 1;wait 1;show;drag -400;drag -400;wait 3;show");
		string[] fovs = System.Text.RegularExpressions.Regex.Matches (output, @"fov (\d+)").Select (m => m.Groups[1].Value).ToArray ();
		// Each show prints one fov. A double tap toggles between 60 and 36. Pinching by 150 from
		// 60 ends at 36, and by -180 ends at 72. Reaching another card resets to 60.
		Assert.Equal (new[] { "36", "60", "36", "72", "36", "60" }, fovs);
		// None of the double taps may flip a card.
		Assert.DoesNotContain ("rot", output);
	}

	[Fact]
	public void TheDeleteIconRemovesTheCardAndUndoBringsItBack ()
	{
		// Three shows: after the first tap on the delete icon, after the second tap, and after
		// undo.
		string output = App.Run (Play + "click delete;wait 1;show;click delete;wait 1.5;show;click undo;wait 3;show");
		// After one tap the card is still counted and its front shows m_Mat. After the second tap
		// the counter drops to 1/49 and the undo icon stands at (0, 0.07, -5).
		App.Shows (output, "counter (0.5, 0.95, 0) \"1/50\"", "scroll/1/QuadFront (0, 0, 0) m_Mat",
			"counter (0.5, 0.95, 0) \"1/49\"", "undo (0, 0.07, -5)", "scroll/2/QuadFront (0, 0, 0) mat2a");
		// App.Card reads only the last show, so this checks that undo puts card 1 back in the
		// centre.
		Assert.Equal ("1", App.Card (output, "(0, 0, 0) mat2a"));
		// In the last show the counter is back at 1/50, the undo icon is moved to (100, 100, 0),
		// and card 2 sits on the right again.
		App.Shows (output.Substring (output.LastIndexOf ("fov")), "\"1/50\"", "undo (100, 100, 0)", "scroll/2/QuadFront (8, 0, 0) mat3a");
		// The last card, deleted while zoomed in: the view goes back to the new last card.
		output = App.Run ("click ContinueBtn;wait 1.5;click 50;click 50;wait 1;click delete;click delete;wait 3;show", Deck (50));
		// Deleting card 50 leaves 49 cards, with card 49 centred.
		App.Shows (output, "\"49/49\"", "scroll/49/QuadFront (0, 0, 0) mat2a");
		// The second to last card, brought back from far away: no stray card, and the last card moves on.
		string farUndo = "click ContinueBtn;wait 1.5;click delete;click delete;wait 1;" + string.Concat (Enumerable.Repeat ("drag 600;wait 1;", 9)) + "click undo;wait 0.05;show;wait 5;show";
		// Starts at card 49, deletes it, swipes right nine times, then undoes.
		output = App.Run (farUndo, Deck (49));
		// The paperMat material must not appear in any show of this run.
		Assert.DoesNotContain ("paperMat", output);
		// App.Shows checks each line anywhere in the output, not in order. The shows 0.05 and 5
		// seconds after undo must together hold all four lines.
		App.Shows (output, "scroll/50/QuadFront (0, 0, 0) mat2a", "\"49/50\"", "scroll/49/QuadFront (0, 0, 0) mat2a", "scroll/50/QuadFront (8, 0, 0) mat3a");
		// The last card, brought back from far away, comes back with its face.
		output = App.Run (farUndo, Deck (50));
		// Only the last show is searched, so the restored card 50 must be centred there with its
		// 050_front face.
		App.Shows (output.Substring (output.LastIndexOf ("fov")), "\"50/50\"", "scroll/50/QuadFront (0, 0, 0) mat2a 050_front");
	}

	[Fact]
	public void ShakingShufflesTheDeckAndAShortShakeAsksForMore ()
	{
		string folder = App.Folder ();
		// A 0.05 shake only asks for more. A 0.5 shake shuffles and is shown at once and again 2.5
		// seconds later. Menu then leaves the deck.
		string output = App.Run (Play + "shake 0.05;wait 1.5;show;shake 0.5;show;wait 2.5;show;key Menu", folder);
		// Particles emit at rate 3 during the shuffle and at rate 0 once it is over.
		App.Shows (output, "\"Shake some more to mix\"", "particles (0, 0, 0) rate 3", "1/QuadFront (0, ", "particles (0, 0, 0) rate 0");
		// The object in the centre in the last show is still scroll/1.
		Assert.Equal ("1", App.Card (output, "(0, 0, 0) mat2a"));
		// The saved names no longer begin in counting order, so the shuffled order was written.
		Assert.DoesNotContain ("\"1 2 3 4 5 6 7 8 9 10 ", App.Prefs (folder));
	}

	[Fact]
	public void TheDictionaryButtonOpensTheCardsPageInTheLanguagesDictionary ()
	{
		// The first card opens the dictionary's start page, and the second card opens its
		// translation page.
		App.Shows (App.Run (Play + "click www;drag -300;wait 3;click www"), "url http://dictionary.flashdict.example/\n",
			"url http://dictionary.flashdict.example/chinese-english/translation-你好\n");
		// Once the language is changed, the deck of that language opens its own dictionary.
		string output = App.Run (Play + "drag -300;wait 3;click www;key Escape;wait 0.2;key Menu;wait 0.6;button EN;wait 0.6;" + Play + "drag -300;wait 3;click www", lang: "de_DE.UTF-8");
		// Under German LANG the second card opens the German dictionary. After EN is chosen
		// through the main menu and the deck is played again, the same card opens the English
		// page.
		App.Shows (output, "url http://woerterbuch.flashdict.example/chinesisch-deutsch/bedeutung-你好\n", "level 1 cards\nurl http://dictionary.flashdict.example/chinese-english/translation-你好\n");
	}

	[Fact]
	public void TheMenuKeySlidesTheCardMenuWithItsButtons ()
	{
		// Background switches the backdrop to bg2. Restart reloads the cards level and reports the
		// reset. Main menu loads level 3.
		string output = App.Run (Play + "key Menu;wait 0.8;button Background;show;button Restart;wait 0.3;show;key Menu;wait 0.8;button Main menu;wait 0.2");
		App.Shows (output, "bg (0, 0, 5) bg bg2", "level 1 cards\nlevel 1 cards, portrait", "\"All cards have been reset\"", "level 3 mm_portrait\n");
		// Quit in the card menu ends the player, whose last line is quit.
		Assert.EndsWith ("quit\n", App.Run (Play + "key Menu;wait 0.8;button Quit;wait 0.2"));
	}

	// A folder whose saved deck, in order, is at card LAST.
	static string Deck (int last)
	{
		string folder = App.Folder ();
		// PlayedAlready, CardsUp 50 and SaveNames 1 to 50 in counting order, so Continue opens an
		// unshuffled deck at card LAST.
		System.IO.File.WriteAllText (System.IO.Path.Combine (folder, "PlayerPrefs.txt"), "{\"PlayedAlready\":1,\"Last\":" + last
			+ ",\"CardsUp\":50,\"SaveNames\":\"" + string.Join (" ", Enumerable.Range (1, 50)) + "\"}");
		return folder;
	}

	[Fact]
	public void BackSavesTheDeckAndReturnsOrSlidesTheMenuDown ()
	{
		string folder = App.Folder ();
		// Menu opens the card menu. The first Escape closes it rather than leaving, and the second
		// Escape returns to the main menu.
		string output = App.Run (Play + "key Menu;wait 0.8;key Escape;wait 0.8;show;key Escape;wait 0.2", folder);
		// The show after the first Escape must hold no box line.
		Assert.DoesNotContain ("box", output);
		App.Shows (output, "level 1 cards, portrait", "level 3 mm_portrait\n");
		// A shuffle moves to no other card, so only these keys save its order.
		foreach (string key in new[] { "Escape", "Menu", "Home" }) {
			folder = App.Folder ();
			// Shakes, then leaves through one key, with a fresh folder for each key.
			App.Run (Play + "shake 0.5;wait 2.5;key " + key, folder);
			Assert.DoesNotContain ("\"1 2 3 4 5 6 7 8 9 10 ", App.Prefs (folder));
		}
	}
}
