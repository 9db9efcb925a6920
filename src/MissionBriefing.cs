using System.Collections;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Plays the mission briefing through the mission's audio player at the start, and again on P.
/// While it plays, the ESC menu stays shut and the oxygen supply and its clock are frozen.
/// </summary>
[System.Serializable]
public class MissionBriefing : MonoBehaviour {

	// Names of the audio player's lines, in the order they play; each scene sets its own.
	public string[] lines = new string[0];

	private object audioPlayer;
	private object state;
	private OxygenSupply oxygenSupply;
	private bool playing = false;

	public void Start () {
		LevelInfo info = (LevelInfo)GetComponent(typeof(LevelInfo));
		audioPlayer = info.GetAudioPlayer();
		state = info.GetStateObject();
		oxygenSupply = (OxygenSupply)GetComponent(typeof(OxygenSupply));
		StartCoroutine(Brief());
	}

	public void Update () {
		if (Input.GetKeyUp("p") && !playing) StartCoroutine(Brief());
	}

	public IEnumerator Brief () {
		playing = true;
		UnityRuntimeServices.Invoke(state, "SetBriefingActive", new object[] {true}, typeof(MonoBehaviour));
		oxygenSupply.Freeze(true);
		foreach (string line in lines) {
			// Each line starts when the clip before it has finished.
			while (audio.isPlaying) yield return null;
			UnityRuntimeServices.Invoke(audioPlayer, "Play", new object[] {line}, typeof(MonoBehaviour));
		}
		while (audio.isPlaying) yield return null;
		oxygenSupply.Freeze(false);
		UnityRuntimeServices.Invoke(state, "SetBriefingActive", new object[] {false}, typeof(MonoBehaviour));
		playing = false;
	}
}
