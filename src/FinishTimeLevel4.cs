using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the saved Level4 time, falling back to MyTimer.timer if none is stored.
/// </summary>
public class FinishTimeLevel4 : MonoBehaviour {

	public Text youTimer;

	// Use this for initialization
	void Start () {
		youTimer = youTimer.GetComponent<Text> ();
	}
	
	// Update is called once per frame
	void Update () {
		youTimer.text = "" + PlayerPrefs.GetFloat ("Level4",MyTimer.timer);
	}
}
