/*
 * Trigger volume that tells the State3 on the "Main Camera" object that the player has entered the
 * airlock, whatever enters it, since the argument is never read.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AirlockEntryTrigger3 : MonoBehaviour
{

    private State3 state;
    private Collider playerCollider;

    // Use this for initialization
    public void Start()
    {
		GameObject player = GameObject.Find("Main Camera");
		
        state = (State3) player.GetComponent(typeof(State3));
        playerCollider = (Collider) player.GetComponent(typeof(Collider));
    }

    public void OnTriggerEnter(object playerCollider)
    {
        state.PlayerHasEnteredAirlock();
    }
}
