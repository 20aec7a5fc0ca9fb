using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts crossings of the finish trigger for track 10 and saves a first or faster time once the
/// race is complete.
/// </summary>
public class FinishLevel10 : MonoBehaviour {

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
		// The count starts at 1 so the display reads lap 1 before the first crossing.
		laps = 1;
		
	}
	
	// Update is called once per frame
	void Update () {
		lap.text = "" + laps;
	}

	/// <summary>
	/// Each exit from the trigger counts once. The second exit removes the block and the third one
	/// saves a first or faster time and shows the results.
	/// </summary>
	void OnTriggerExit(Collider finish)
	{
		laps++;
		if (laps == 2) {
			finishBlock.SetActive (false);
		}
		if (laps == 3) {
			FinishMenu.enabled = true;
			RCCMenu.enabled = false;
			PauseMenu.enabled = false;
			if (PlayerPrefs.GetFloat("Level10",0) == 0 || MyTimer.timer < PlayerPrefs.GetFloat("Level10",0)) {
				PlayerPrefs.SetFloat("Level10",MyTimer.timer);
			}
			finishBlock.SetActive (false);
		}
	}
}
