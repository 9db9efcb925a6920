/*
 * Marks objective 1 of State5 complete the first time anything enters this object's trigger
 * volume. Start caches State5, the collider and AudioPlayer5 from the object named "Main Camera",
 * but only State5 is used.
 */
using UnityEngine;


[System.Serializable]
public class AntennaLocation : MonoBehaviour
{
	[System.NonSerialized]
	private State5 state;
	
	[System.NonSerialized]
	private Collider playerCollider;
	
	[System.NonSerialized]
	private AudioPlayer5 audioPlayer;
	
	[System.NonSerialized]
	private bool arrivedAtSite;
	
	public virtual void Start()
	{
		GameObject obj = GameObject.Find("Main Camera");
		state = (State5) obj.GetComponent(typeof(State5));
		playerCollider = (Collider) obj.GetComponent(typeof(Collider));
		audioPlayer = (AudioPlayer5) obj.GetComponent(typeof(AudioPlayer5));
	}
	
	public virtual void OnTriggerEnter(object playerCollider)
	{
		// The arrivedAtSite latch makes every later entry do nothing.
		if (!arrivedAtSite)
		{
			arrivedAtSite = true;
			//-- Trigger Mission Complete phase-1
			state.SetObjective1Complete();
			Debug.Log("Antenna located. Objective 1 complete.");
		}
	}
	
	public virtual void Main()
	{
	}
}
