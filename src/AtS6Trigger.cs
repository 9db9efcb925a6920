/*
 * Reacts to the player entering and leaving the S6 area: the first entry marks objective 1
 * complete, allows unstrapping and queues two clips, while each exit before mission completion
 * queues two other clips. Start must run first, since both handlers use what it caches.
 */
using UnityEngine;

[System.Serializable]
public class AtS6Trigger : MonoBehaviour {

	private State2 state;
	private Collider playerCollider;
	private AudioPlayer2 audioPlayer;

	private Alert alert;

	private object arrivedAtS6;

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
		// The flag starts null, which Convert.ToBoolean reads as false, so this block runs only on
		// the first entry.
		if (!System.Convert.ToBoolean(arrivedAtS6)){
			arrivedAtS6 = true;
			state.SetObjective1Complete();
			state.SetReadyToUnstrap(true);
			audioPlayer.Play ("Capcom10");
			audioPlayer.Play ("Capcom11");
		}
	}
	
	public void OnTriggerExit (object playerCollider)
	{
		if (!state.MissionIsComplete()){
			audioPlayer.Play("Capcom42");
			audioPlayer.Play("Capcom100");
		}
	}
}
