/*
 * Plays one capcom clip the first time the player enters this trigger, chosen by whether the
 * State2 component on the Main Camera reports objective 2 complete.
 */
using UnityEngine;

[System.Serializable]
public class AtWorkSite : MonoBehaviour {
	
	private State2 state;
	private Collider playerCollider;
	private AudioPlayer2 audioPlayer;
	
	private Alert alert;
	
	private object arrivedAtSite;

	// Use this for initialization
	public void Start () {
		GameObject main = GameObject.Find ("Main Camera");
		state = (State2)main.GetComponent(typeof(State2));
		playerCollider = (Collider)main.GetComponent(typeof(Collider));
		alert = (Alert)main.GetComponent(typeof(Alert));
		audioPlayer = (AudioPlayer2)main.GetComponent(typeof(AudioPlayer2));
	}
	
	public void OnTriggerEnter (object playerCollider)
	{
		// A null flag counts as false, so only the first entry plays anything, and later entries
		// do nothing even after objective 2 changes.
		if (!System.Convert.ToBoolean(arrivedAtSite)){
			arrivedAtSite = true;
			if (state.GetObjective2Complete())
				audioPlayer.Play ("Capcom17");
			else
				audioPlayer.Play ("Capcom16");
		}
	}
}
