using UnityEngine;

/// <summary>
/// Track 3 is a single run, so the first exit from the trigger finishes the race.
/// </summary>
public class FinishLevel3 : MonoBehaviour {

	public GameObject finishBlock;
	public GameObject finish;
	public Canvas RCCMenu;
	public Canvas PauseMenu;
	public Canvas FinishMenu;

	// Use this for initialization
	void Start () {
		
		FinishMenu = FinishMenu.GetComponent<Canvas> ();
		RCCMenu = RCCMenu.GetComponent<Canvas> ();
		PauseMenu = PauseMenu.GetComponent<Canvas> ();
		FinishMenu.enabled = false;
		
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	void OnTriggerExit(Collider finish)
	{
		FinishMenu.enabled = true;
		RCCMenu.enabled = false;
		PauseMenu.enabled = false;
		// Only a first or faster time is saved, so a slower run or a later exit keeps the best
		// time that decides whether track 4 unlocks.
		if (PlayerPrefs.GetFloat ("Level3", 0) == 0 || MyTimer.timer < PlayerPrefs.GetFloat ("Level3", 0)) {
			PlayerPrefs.SetFloat ("Level3", MyTimer.timer);
		}
		finishBlock.SetActive(false);
	}
}
