/*
 * Tests the title menu, track unlocking, the race clock and the finish-line scripts by driving a
 * Game through Load, Frame and Command and reading its scripts' public fields by reflection. xUnit
 * makes a new instance for each test, so the constructor clears the preferences file and resets
 * the static clock, the pending scene, the quit flag and the frame time before every test. Field
 * and On read whatever scene the last Load or Command left in game.scripts. Printed captures
 * console output, where clip playback and the whole Main loop report.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tests share the preferences file and the engine's static state.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// What the game does, each part run on scenes that example/ builds, from no saved times.
/// </summary>
public class GameTests {
	readonly Game game = new Game ();

	public GameTests () {
		// File.Delete does nothing when the file is absent, so the first test starts the same way
		// as later ones.
		File.Delete (PlayerPrefs.path);
		MyTimer.timer = 0;
		Application.levelToLoad = null;
		Application.quitting = false;
		Time.deltaTime = 0;
	}

	/// <summary>
	/// Index 0 is the scene's own script, since Game lists it first; index 1 is the next one, such
	/// as a track's FinishTime script.
	/// </summary>
	T Field<T> (string name, int script = 0) {
		return (T)game.scripts[script].GetType ().GetField (name).GetValue (game.scripts[script]);
	}

	/// <summary>
	/// Console.Out is restored in finally, so a failing assertion inside run still leaves the
	/// console as it was.
	/// </summary>
	static string Printed (Action run) {
		var output = new StringWriter ();
		var console = Console.Out;
		Console.SetOut (output);
		try {
			run ();
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	/// <summary>
	/// Canvas, Button, Text and Image all derive from Behaviour, so this one check covers menus,
	/// buttons and labels.
	/// </summary>
	bool On (string name) {
		return Field<Behaviour> (name).enabled;
	}

	/// <summary>
	/// Runs one frame after Start, as Main does, so anything set in Update is in place before a
	/// test asserts.
	/// </summary>
	void Title () {
		game.Load ("Title");
		game.Frame ();
	}

	[Fact]
	public void TitleShowsSavedTimesAndHidesEverythingButItsButtons () {
		PlayerPrefs.SetFloat ("Level1", 42);
		PlayerPrefs.SetFloat ("Level10", 7.5f);
		MyTimer.timer = 3;
		game.Load ("Title");

		Assert.Equal ("42", Field<Text> ("timeText").text);
		Assert.Equal ("7.5", Field<Text> ("level10Time").text);
		// Tracks 2 to 9 have no saved time here, and the test expects their labels to show the
		// race clock, 3.
		foreach (var n in Enumerable.Range (2, 8))
			Assert.Equal ("3", Field<Text> ("level" + n + "Time").text);
		foreach (var name in new[] { "levelMenu", "levelPage2", "levelPage3", "levelPage4", "levelPage5", "quitMenu", "loadingImage" })
			Assert.False (On (name), name);
		foreach (var n in Enumerable.Range (2, 9))
			Assert.True (On ("locked" + n));
	}

	[Theory]
	[InlineData (0)]
	[InlineData (1)]
	public void EachTrackUnlocksAtOrBelowTheLimitOnTheTrackBefore (int atLimit) {
		// Every other track is saved at the limit, the rest just above it.
		foreach (var n in Enumerable.Range (1, 9))
			PlayerPrefs.SetFloat ("Level" + n, n % 2 == atLimit ? Game.UnlockLimit : Game.UnlockLimit + 0.5f);
		Title ();

		foreach (var n in Enumerable.Range (2, 9)) {
			var unlocked = (n - 1) % 2 == atLimit;
			Assert.Equal (!unlocked, On ("locked" + n));
			Assert.Equal (unlocked, On ("level" + n));
		}
	}

	[Fact]
	public void NoSavedTimeKeepsEveryTrackLocked () {
		Title ();

		foreach (var n in Enumerable.Range (2, 9)) {
			Assert.True (On ("locked" + n));
			Assert.False (On ("level" + n));
		}
		// Run refuses the click before invoking Level3, so levelToLoad stays null and Command
		// returns Run's message unchanged.
		Assert.Equal ("The button level3 is disabled.", game.Command ("Level3"));
		Assert.False (On ("loadingImage"));
	}

	[Fact]
	public void PagesOpenMoveAndCloseBackToTheMenu () {
		var pages = new[] { "levelMenu", "levelPage2", "levelPage3", "levelPage4", "levelPage5" };
		var clicks = new[] { "StartLevel", "NextButton", "NextButton2", "NextButton3", "NextButton4", "PreviousButton4", "PreviousButton3", "PreviousButton2", "PreviousButton" };
		var shown = new[] { 0, 1, 2, 3, 4, 3, 2, 1, 0 };
		Title ();

		for (var i = 0; i < clicks.Length; i++) {
			Assert.Null (game.Command (clicks[i]));
			Assert.True (On (pages[shown[i]]), clicks[i]);
			Assert.False (On ("start") || On ("exit"));
		}
		// The pages passed on the way back stay shown, as each handler enables only its target.
		game.Command ("NextButton4");
		game.Command ("BacktoMenu");
		Assert.DoesNotContain (pages, On);
		Assert.True (On ("start") && On ("exit"));
	}

	[Fact]
	public void QuitPromptOpensClosesAndQuits () {
		Title ();

		game.Command ("ExitPress");
		Assert.True (On ("quitMenu"));
		Assert.False (On ("start") || On ("exit"));
		game.Command ("ButtonNo");
		Assert.False (On ("quitMenu"));
		Assert.True (On ("start") && On ("exit"));
		Assert.False (Application.quitting);
		// ExitGame is not in Game's button table and does not start with Level, so Run invokes it
		// without a button check.
		game.Command ("ExitGame");
		Assert.True (Application.quitting);
		// The flag is cleared so that the ButtonYes check below proves that ButtonYes quits on its
		// own.
		Application.quitting = false;
		game.Command ("ButtonYes");
		Assert.True (Application.quitting);
	}

	[Theory]
	[InlineData ("Level1", "LevelOne")]
	[InlineData ("Level2", "Level(3)")]
	[InlineData ("Level3", "Level(2)")]
	[InlineData ("Level4", "ForestLevel")]
	[InlineData ("Level5", "Level(3)reverse")]
	[InlineData ("Level6", "ForestLevelReverse")]
	[InlineData ("Level7", "Level7")]
	[InlineData ("Level8", "Level(7)reverse")]
	[InlineData ("Level9", "Level9")]
	[InlineData ("Level10", "Level(10)")]
	public void EachTrackButtonShowsLoadingAndLoadsItsScene (string handler, string scene) {
		// Each time of 1 is under the limit, so every level button is enabled and no click is
		// refused.
		foreach (var n in Enumerable.Range (1, 9))
			PlayerPrefs.SetFloat ("Level" + n, 1);
		Title ();
		// Read before the click, because a successful load replaces game.scripts.
		var loading = Field<Canvas> ("loadingImage");

		// The padding matches the scene name as a whole word in either reply: "Loading X" or "The
		// scene X is not in this build."
		Assert.Contains (" " + scene + " ", game.Command (handler) + " ");
		Assert.True (loading.enabled);
	}

	[Fact]
	public void ClickPlaysTheClipAtTheMenu () {
		Title ();
		game.scripts[0].transform.position = new Vector3 { x = 1, y = 2, z = 3 };

		// Build names the clip after its field, and Vector3.ToString gives the position text.
		Assert.Equal ("Playing click at (1, 2, 3)", Printed (() => game.Command ("AudioPlay")).Trim ());
	}

	[Fact]
	public void RaceClockCountsFromTheTrackStart () {
		// Presetting 99 shows that loading the track resets the clock.
		MyTimer.timer = 99;
		game.Load ("Level(2)");
		// The wait runs Round(2 / 0.02) = 100 frames; Command's extra frame then runs with
		// deltaTime 0. The range allows for float rounding over those 100 additions.
		game.Command ("wait 2");

		Assert.InRange (MyTimer.timer, 1.99f, 2.01f);
	}

	[Fact]
	public void SingleRunFinishesOnTheFirstExit () {
		game.Load ("Level(2)");
		game.Command ("wait 3");
		Assert.False (On ("FinishMenu"));
		Assert.True (Field<GameObject> ("finishBlock").activeSelf);

		game.Command ("cross");
		Assert.True (On ("FinishMenu"));
		Assert.False (On ("RCCMenu") || On ("PauseMenu"));
		Assert.False (Field<GameObject> ("finishBlock").activeSelf);
		// Exact equality holds because frames after the cross run with deltaTime 0.
		Assert.Equal (MyTimer.timer, PlayerPrefs.GetFloat ("Level3", 0));
		Assert.InRange (MyTimer.timer, 2.99f, 3.01f);

		// A later, slower exit keeps the faster time.
		var saved = MyTimer.timer;
		game.Command ("wait 1");
		game.Command ("cross");
		Assert.Equal (saved, PlayerPrefs.GetFloat ("Level3", 0));
	}

	[Theory]
	[InlineData ("ForestLevel", "Level4")]
	[InlineData ("Level(3)reverse", "Level5")]
	[InlineData ("ForestLevelReverse", "Level6")]
	[InlineData ("Level(10)", "Level10")]
	public void LapRaceFinishesOnTheThirdExitOnly (string scene, string key) {
		game.Load (scene);
		game.Frame ();
		Assert.Equal ("1", Field<Text> ("lap").text);

		game.Command ("cross");
		Assert.Equal ("2", Field<Text> ("lap").text);
		Assert.False (Field<GameObject> ("finishBlock").activeSelf);
		Assert.False (On ("FinishMenu"));
		Assert.Equal (0, PlayerPrefs.GetFloat (key, 0));

		game.Command ("wait 4");
		game.Command ("cross");
		Assert.Equal ("3", Field<Text> ("lap").text);
		Assert.True (On ("FinishMenu"));
		Assert.False (On ("RCCMenu") || On ("PauseMenu"));
		var saved = PlayerPrefs.GetFloat (key, 0);
		// The first cross came at clock 0 and the wait added 4 seconds.
		Assert.InRange (saved, 3.99f, 4.01f);

		// Exits after the third neither save again nor change the results.
		game.Command ("wait 1");
		game.Command ("cross");
		Assert.Equal (saved, PlayerPrefs.GetFloat (key, 0));
		Assert.True (On ("FinishMenu"));
		Assert.False (On ("RCCMenu") || On ("PauseMenu"));

		// A slower race later keeps the faster time.
		game.Load (scene);
		game.Command ("wait 5");
		game.Command ("cross");
		game.Command ("cross");
		Assert.Equal (saved, PlayerPrefs.GetFloat (key, 0));
	}

	[Theory]
	[InlineData ("Level(2)", "Level3")]
	[InlineData ("ForestLevel", "Level4")]
	[InlineData ("Level(3)reverse", "Level5")]
	[InlineData ("ForestLevelReverse", "Level6")]
	[InlineData ("Level(10)", "Level10")]
	public void ResultsShowTheSavedTimeElseTheClock (string scene, string key) {
		game.Load (scene);
		game.Command ("wait 1.5");
		// The empty-string concatenation formats the float in the same way the label is expected
		// to show it.
		Assert.Equal ("" + MyTimer.timer, Field<Text> ("youTimer", 1).text);

		PlayerPrefs.SetFloat (key, 33.25f);
		game.Frame ();
		Assert.Equal ("33.25", Field<Text> ("youTimer", 1).text);
	}

	[Fact]
	public void PlayerOpensThePagesAndRacesTrackThreeToItsResults () {
		PlayerPrefs.SetFloat ("Level2", Game.UnlockLimit);
		// Main stops when ReadLine returns null after the last line; the Level2 time at the limit
		// unlocks track 3.
		Console.SetIn (new StringReader ("StartLevel\nNextButton\nPreviousButton\nLevel3\nwait 12.5\ncross\n"));
		var screens = Printed (Game.Main).Trim ().Split ('\n');

		Assert.Contains ("Loading Level(2)", screens);
		// A Level(2) screen has one line per script, so the last three lines are FinishLevel3,
		// FinishTimeLevel3 and MyTimer.
		Assert.Equal ("FinishLevel3: finishBlock=inactive, finish=active, RCCMenu=off, PauseMenu=off, FinishMenu=on", screens[screens.Length - 3]);
		Assert.StartsWith ("FinishTimeLevel3: youTimer=\"12.5", screens[screens.Length - 2]);
		Assert.InRange (PlayerPrefs.GetFloat ("Level3", 0), 12.49f, 12.51f);
	}
}
