/*
 * Drives the main menu: it shows each track's saved best time, locks or unlocks track buttons from
 * the previous track's best time, pages through the track-select canvases, and loads a chosen
 * scene or quits. Start caches the components, writes the times once and hides every canvas except
 * the start screen, so times saved later appear only when this scene starts again. Update
 * re-evaluates all nine locks every frame. The public methods switch which canvas is enabled and
 * whether the start and exit buttons respond.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

	/// <summary>
	/// Played by AudioPlay at this object's position.
	/// </summary>
	public AudioClip click;
	/// <summary>
	/// Each locked image covers its track button; enabled means locked, and Update rewrites all of
	/// them every frame.
	/// </summary>
	public Image locked2;
	public Image locked3;
	public Image locked4;
	public Image locked5;
	public Image locked6;
	public Image locked7;
	public Image locked8;
	public Image locked9;
	public Image locked10;

	public Button no;
	public Button yes;
	public Button start;
	public Button exit;
	public Button back;
	public Button next;
	public Button previous;

	public Button level1;
	public Button level2;
	public Button level3;
	public Button level4;
	public Button level5;
	public Button level6;
	public Button level7;
	public Button level8;
	public Button level9;
	public Button level10;

	public Canvas quitMenu;
	public Canvas levelMenu;
	public Canvas levelPage2;
	public Canvas levelPage3;
	public Canvas levelPage4;
	public Canvas levelPage5;

	public Text timeText;
	public Text level2Time;

	/// <summary>
	/// Threshold set in the Inspector: track 2 opens when the stored Level1 time is at or below it.
	/// Each later levelNUnlock pairs with the time of track N-1 in the same way.
	/// </summary>
	public float level2Unlock;
	/// <summary>
	/// Holds the last Level1 time that met the threshold. It is overwritten only when the threshold
	/// is met again, so a later time above the threshold does not clear it.
	/// </summary>
	private float level2Test;

	public float level3Unlock;
	private float level3Test;
	
	public float level4Unlock;
	private float level4Test;
	
	public float level5Unlock;
	private float level5Test;
	
	public float level6Unlock;
	private float level6Test;
	
	public float level7Unlock;
	private float level7Test;
	
	public float level8Unlock;
	private float level8Test;
	
	public float level9Unlock;
	private float level9Test;
	
	public float level10Unlock;
	private float level10Test;

	public Text level3Time;
	public Text level4Time;
	public Text level5Time;
	public Text level6Time;
	public Text level7Time;
	public Text level8Time;
	public Text level9Time;
	public Text level10Time;

	/// <summary>
	/// Shown by each Level method before its scene load starts.
	/// </summary>
	public Canvas loadingImage;

	// Use this for initialization
	void Start () {
		levelPage2 = levelPage2.GetComponent<Canvas> ();
		levelPage3 = levelPage3.GetComponent<Canvas> ();
		levelPage4 = levelPage4.GetComponent<Canvas> ();
		levelPage5 = levelPage5.GetComponent<Canvas> ();
		next = next.GetComponent<Button> ();
		previous = previous.GetComponent<Button> ();

		loadingImage = loadingImage.GetComponent<Canvas> ();

		level2Time = level2Time.GetComponent<Text> ();
		level3Time = level3Time.GetComponent<Text> ();
		level4Time = level4Time.GetComponent<Text> ();
		level5Time = level5Time.GetComponent<Text> ();
		level6Time = level6Time.GetComponent<Text> ();
		level7Time = level7Time.GetComponent<Text> ();
		level8Time = level8Time.GetComponent<Text> ();
		level9Time = level9Time.GetComponent<Text> ();
		level10Time = level10Time.GetComponent<Text> ();
		timeText = timeText.GetComponent<Text>();
		// GetFloat falls back to the current MyTimer.timer value when a track has no saved key, so
		// an unplayed track shows that number instead of a blank.
		timeText.text = "" + PlayerPrefs.GetFloat ("Level1",MyTimer.timer);
		level2Time.text = "" + PlayerPrefs.GetFloat ("Level2",MyTimer.timer);
		level3Time.text = "" + PlayerPrefs.GetFloat ("Level3",MyTimer.timer);
		level4Time.text = "" + PlayerPrefs.GetFloat ("Level4",MyTimer.timer);
		level5Time.text = "" + PlayerPrefs.GetFloat ("Level5",MyTimer.timer);
		level6Time.text = "" + PlayerPrefs.GetFloat ("Level6",MyTimer.timer);
		level7Time.text = "" + PlayerPrefs.GetFloat ("Level7",MyTimer.timer);
		level8Time.text = "" + PlayerPrefs.GetFloat ("Level8",MyTimer.timer);
		level9Time.text = "" + PlayerPrefs.GetFloat ("Level9",MyTimer.timer);
		level10Time.text = "" + PlayerPrefs.GetFloat ("Level10",MyTimer.timer);

		levelMenu = levelMenu.GetComponent<Canvas> ();
		quitMenu = quitMenu.GetComponent<Canvas> ();
		no = no.GetComponent<Button> ();
		yes = yes.GetComponent<Button> ();
		start = start.GetComponent<Button> ();
		exit = exit.GetComponent<Button> ();
		back = back.GetComponent<Button> ();

		level1 = level1.GetComponent<Button> ();
		level2 = level2.GetComponent<Button> ();
		level3 = level3.GetComponent<Button> ();
		level4 = level4.GetComponent<Button> ();
		level5 = level5.GetComponent<Button> ();
		level6 = level6.GetComponent<Button> ();
		level7 = level7.GetComponent<Button> ();
		level8 = level8.GetComponent<Button> ();
		level9 = level9.GetComponent<Button> ();
		level10 = level10.GetComponent<Button> ();

		// Only the start screen remains visible: level pages, quit dialog and loading canvas start
		// hidden, and tracks 2 to 10 start locked until the first Update.
		levelMenu.enabled = false;
		quitMenu.enabled = false;

		loadingImage.enabled = false;

		locked2.enabled = true;
		locked3.enabled = true;
		locked4.enabled = true;
		locked5.enabled = true;
		locked6.enabled = true;
		locked7.enabled = true;
		locked8.enabled = true;
		locked9.enabled = true;
		locked10.enabled = true;

		levelPage2.enabled = false;
		levelPage3.enabled = false;
		levelPage4.enabled = false;
		levelPage5.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		// This first check only records the previous track's time when it meets the threshold. The
		// lock state it sets is overwritten by the second check, which alone decides the state
		// each frame. Example: level2Unlock 60 and a Level1 time of 45.5 give level2Test 45.5, so
		// track 2 unlocks. A time of 70 leaves level2Test at its last value, 0 if never met, so
		// the track stays locked.
		if (level2Unlock >= PlayerPrefs.GetFloat ("Level1",MyTimer.timer)) {
			level2Test = PlayerPrefs.GetFloat ("Level1",MyTimer.timer);
			locked2.enabled = false;
			// Disabling the Button component stops it reacting to clicks.
			level2.enabled = true;
		} else {
			locked2.enabled = true;
			level2.enabled = false;
		}
		// Zero means no qualifying time has been recorded. A stored time of exactly 0 also passes
		// the threshold check but still leaves the track locked.
		if(level2Test == 0)
		{
			locked2.enabled = true;
			level2.enabled = false;
		}
		else
		{
			locked2.enabled = false;
			level2.enabled = true;
		}

		// The same two-step rule repeats for each later track: track N reads the Level(N-1) key,
		// its own levelNUnlock and its own levelNTest.
		if (level3Unlock >= PlayerPrefs.GetFloat ("Level2",MyTimer.timer)) {
			level3Test = PlayerPrefs.GetFloat ("Level2",MyTimer.timer);
			locked3.enabled = false;
			level3.enabled = true;
		} else {
			locked3.enabled = true;
			level3.enabled = false;
		}
		if(level3Test == 0)
		{
			locked3.enabled = true;
			level3.enabled = false;
		}
		else
		{
			locked3.enabled = false;
			level3.enabled = true;
		}

		if (level4Unlock >= PlayerPrefs.GetFloat ("Level3",MyTimer.timer)) {
			level4Test = PlayerPrefs.GetFloat ("Level3",MyTimer.timer);
			locked4.enabled = false;
			level4.enabled = true;
		} else {
			locked4.enabled = true;
			level4.enabled = false;
		}
		if(level4Test == 0)
		{
			locked4.enabled = true;
			level4.enabled = false;
		}
		else
		{
			locked4.enabled = false;
			level4.enabled = true;
		}

		if (level5Unlock >= PlayerPrefs.GetFloat ("Level4",MyTimer.timer)) {
			level5Test = PlayerPrefs.GetFloat ("Level4",MyTimer.timer);
			locked5.enabled = false;
			level5.enabled = true;
		} else {
			locked5.enabled = true;
			level5.enabled = false;
		}
		if(level5Test == 0)
		{
			locked5.enabled = true;
			level5.enabled = false;
		}
		else
		{
			locked5.enabled = false;
			level5.enabled = true;
		}

		if (level6Unlock >= PlayerPrefs.GetFloat ("Level5",MyTimer.timer)) {
			level6Test = PlayerPrefs.GetFloat ("Level5",MyTimer.timer);
			locked6.enabled = false;
			level6.enabled = true;
		} else {
			locked6.enabled = true;
			level6.enabled = false;
		}
		if(level6Test == 0)
		{
			locked6.enabled = true;
			level6.enabled = false;
		}
		else
		{
			locked6.enabled = false;
			level6.enabled = true;
		}

		if (level7Unlock >= PlayerPrefs.GetFloat ("Level6",MyTimer.timer)) {
			level7Test = PlayerPrefs.GetFloat ("Level6",MyTimer.timer);
			locked7.enabled = false;
			level7.enabled = true;
		} else {
			locked7.enabled = true;
			level7.enabled = false;
		}
		if(level7Test == 0)
		{
			locked7.enabled = true;
			level7.enabled = false;
		}
		else
		{
			locked7.enabled = false;
			level7.enabled = true;
		}

		if (level8Unlock >= PlayerPrefs.GetFloat ("Level7",MyTimer.timer)) {
			level8Test = PlayerPrefs.GetFloat ("Level7",MyTimer.timer);
			locked8.enabled = false;
			level8.enabled = true;
		} else {
			locked8.enabled = true;
			level8.enabled = false;
		}
		if(level8Test == 0)
		{
			locked8.enabled = true;
			level8.enabled = false;
		}
		else
		{
			locked8.enabled = false;
			level8.enabled = true;
		}

		if (level9Unlock >= PlayerPrefs.GetFloat ("Level8",MyTimer.timer)) {
			level9Test = PlayerPrefs.GetFloat ("Level8",MyTimer.timer);
			locked9.enabled = false;
			level9.enabled = true;
		} else {
			locked9.enabled = true;
			level9.enabled = false;
		}
		if(level9Test == 0)
		{
			locked9.enabled = true;
			level9.enabled = false;
		}
		else
		{
			locked9.enabled = false;
			level9.enabled = true;
		}

		if (level10Unlock >= PlayerPrefs.GetFloat ("Level9",MyTimer.timer)) {
			level10Test = PlayerPrefs.GetFloat ("Level9",MyTimer.timer);
			locked10.enabled = false;
			level10.enabled = true;
		} else {
			locked10.enabled = true;
			level10.enabled = false;
		}
		if(level10Test == 0)
		{
			locked10.enabled = true;
			level10.enabled = false;
		}
		else
		{
			locked10.enabled = false;
			level10.enabled = true;
		}
	}

	/// <summary>
	/// Page 1 is levelMenu and pages 2 to 5 are levelPage2 to levelPage5. Each Previous or Next
	/// method enables one page and disables only the canvases it names.
	/// </summary>
	public void PreviousButton()
	{
		levelMenu.enabled = true;
		levelPage2.enabled = false;
	}

	public void PreviousButton2()
	{
		levelMenu.enabled = false;
		levelPage2.enabled = true;
		levelPage3.enabled = false;
	}

	public void PreviousButton3()
	{
		levelMenu.enabled = false;
		levelPage2.enabled = false;
		levelPage3.enabled = true;
		levelPage4.enabled = false;
	}

	public void PreviousButton4()
	{
		levelMenu.enabled = false;
		levelPage2.enabled = false;
		levelPage3.enabled = false;
		levelPage4.enabled = true;
		levelPage5.enabled = false;
	}
	
	/// <summary>
	/// Goes from the first page to page 2. Pages 3 to 5 are not touched here, since levelMenu can
	/// only be reached with them already closed by PreviousButton or BacktoMenu.
	/// </summary>
	public void NextButton()
	{
		levelMenu.enabled = false;
		levelPage2.enabled = true;
	}
	
	public void NextButton2()
	{
		levelMenu.enabled = false;
		levelPage2.enabled = false;
		levelPage3.enabled = true;
	}
	
	public void NextButton3()
	{
		levelMenu.enabled = false;
		levelPage2.enabled = false;
		levelPage3.enabled = false;
		levelPage4.enabled = true;
	}
	
	public void NextButton4()
	{
		levelMenu.enabled = false;
		levelPage2.enabled = false;
		levelPage3.enabled = false;
		levelPage4.enabled = false;
		levelPage5.enabled = true;
	}

	public void AudioPlay()
	{
		// PlayClipAtPoint plays through a temporary audio source, so no AudioSource is needed on
		// this object.
		AudioSource.PlayClipAtPoint(click, this.transform.position);
	}

	/// <summary>
	/// The scene name, not the method number, decides what loads: Level2 opens Level(3) while
	/// Level3 opens Level(2). Changing a button's target means editing the string here.
	/// </summary>
	public void Level2()
	{
		loadingImage.enabled = true;
		// The loading canvas is enabled on the line before, so it is visible when the load call
		// begins.
		Application.LoadLevel("Level(3)");
	}

	public void Level1()
	{
		loadingImage.enabled = true;
		Application.LoadLevel("LevelOne");
	}

	public void Level3()
	{
		loadingImage.enabled = true;
		Application.LoadLevel("Level(2)");
	}

	public void Level4()
	{
		loadingImage.enabled = true;
		Application.LoadLevel("ForestLevel");
	}

	public void Level5()
	{
		loadingImage.enabled = true;
		Application.LoadLevel("Level(3)reverse");
	}

	public void Level6()
	{
		loadingImage.enabled = true;
		Application.LoadLevel("ForestLevelReverse");
	}

	public void Level7()
	{
		loadingImage.enabled = true;
		Application.LoadLevel("Level7");
	}

	public void Level8()
	{
		loadingImage.enabled = true;
		Application.LoadLevel("Level(7)reverse");
	}

	public void Level9()
	{
		loadingImage.enabled = true;
		Application.LoadLevel("Level9");
	}

	public void Level10()
	{
		loadingImage.enabled = true;
		Application.LoadLevel("Level(10)");
	}

	/// <summary>
	/// Hides the start and exit buttons behind the quit dialog; ButtonNo reverses exactly these
	/// three changes.
	/// </summary>
	public void ExitPress()
	{
		quitMenu.enabled = true;
		start.enabled = false;
		exit.enabled = false;
	}
	
	/// <summary>
	/// Start and exit stay disabled while the player browses tracks, until BacktoMenu re-enables
	/// them.
	/// </summary>
	public void StartLevel()
	{
		levelMenu.enabled = true;
		start.enabled = false;
		exit.enabled = false;
	}

	public void ButtonYes()
	{
		// Application.Quit closes a built player and does nothing in the editor; ExitGame behaves
		// the same way.
		Application.Quit ();
	}
	
	public void ButtonNo()
	{
		quitMenu.enabled = false;
		start.enabled = true;
		exit.enabled = true;
	}

	public void ExitGame()
	{
		Application.Quit();
	}

	/// <summary>
	/// Closes every track page at once, whichever one was open, so it works from any page and
	/// returns to the start screen.
	/// </summary>
	public void BacktoMenu()
	{
		levelMenu.enabled = false;
		levelPage2.enabled = false;
		levelPage3.enabled = false;
		levelPage4.enabled = false;
		levelPage5.enabled = false;
		start.enabled = true;
		exit.enabled = true;
	}
}
