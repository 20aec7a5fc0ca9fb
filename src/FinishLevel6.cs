using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts laps for track 6. The third trigger exit saves a first or faster time, the best one
/// deciding whether track 7 unlocks.
/// </summary>
public class FinishLevel6 : MonoBehaviour {

	public GameObject finishBlock;
	public GameObject finish;
	public Canvas RCCMenu;
	public Canvas PauseMenu;
	public Canvas FinishMenu;

	public int laps;
	public Text lap;

	// Use this for initialization
	void Start () {

		lap = lap.GetComponent<Text> ();

		FinishMenu = FinishMenu.GetComponent<Canvas> ();
		RCCMenu = RCCMenu.GetComponent<Canvas> ();
		PauseMenu = PauseMenu.GetComponent<Canvas> ();
		FinishMenu.enabled = false;
		laps = 1;
		
	}
	
	// Update is called once per frame
	void Update () {
		lap.text = "" + laps;
	}

	void OnTriggerExit(Collider finish)
	{
		// The second crossing hides finishBlock and the third saves a first or faster time and
		// swaps the race menus for the results.
		laps++;
		if (laps == 2) {
			finishBlock.SetActive (false);
		}
		if (laps == 3) {
			FinishMenu.enabled = true;
			RCCMenu.enabled = false;
			PauseMenu.enabled = false;
			if (PlayerPrefs.GetFloat("Level6",0) == 0 || MyTimer.timer < PlayerPrefs.GetFloat("Level6",0)) {
				PlayerPrefs.SetFloat("Level6",MyTimer.timer);
			}
			finishBlock.SetActive (false);
		}
	}
}
