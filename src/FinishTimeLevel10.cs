using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the time saved under the Level10 key, or MyTimer.timer if nothing has been saved yet.
/// </summary>
public class FinishTimeLevel10 : MonoBehaviour {

	public Text youTimer;

	// Use this for initialization
	void Start () {
		youTimer = youTimer.GetComponent<Text> ();
	}
	
	// Update is called once per frame
	void Update () {
		youTimer.text = "" + PlayerPrefs.GetFloat ("Level10",MyTimer.timer);
	}
}
