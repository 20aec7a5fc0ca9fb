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
		// This overwrites any earlier time, even a faster one, and so changes whether track 4
		// unlocks.
		PlayerPrefs.SetFloat ("Level3", MyTimer.timer);
		finishBlock.SetActive(false);
	}
}
