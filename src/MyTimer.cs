using UnityEngine;

/// <summary>
/// The race clock of a track scene: holds the seconds since the track started.
/// </summary>
public class MyTimer : MonoBehaviour {

	public static float timer;

	// Use this for initialization
	void Start () {
		timer = 0;
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
	}
}
