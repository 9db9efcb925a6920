/*
 * Trigger volume that sets the "player has left the airlock" flag in State3 when anything leaves
 * it. Start caches State3, a Collider and AudioPlayer3 from the "Main Camera" object, but only
 * State3 is used.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AirlockExitTrigger3 : MonoBehaviour
{

    private State3 state;
    private Collider playerCollider;
	private AudioPlayer3 audioPlayer;
	
	// Use this for initialization
    public void Start()
    {
		GameObject player = GameObject.Find("Main Camera");
		
        state = (State3) player.GetComponent(typeof(State3));
        playerCollider = (Collider) player.GetComponent(typeof(Collider));
		audioPlayer = (AudioPlayer3) player.GetComponent(typeof(AudioPlayer3));
    }
	
    public void OnTriggerExit(object playerCollider)
    {
        state.SetPlayerHasLeftAirlock(true);
    }
}
