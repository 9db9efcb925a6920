using UnityEngine;


/// <summary>
/// Trigger around the work area: entering starts the repair briefing once and then enlarges the
/// volume; leaving before the mission is complete warns the player.
/// </summary>
[System.Serializable]
public class WorkAreaTrigger : MonoBehaviour
{
	[System.NonSerialized]
	private Collider playerCollider;
	
	[System.NonSerialized]
	private AudioPlayer4 audioPlayer;
	
	[System.NonSerialized]
	private State4 state;
	
	[System.NonSerialized]
	private bool played1 = false;
	
	//-- generic trigger volumes
	public virtual void Start()
	{
		GameObject obj = GameObject.Find("Main Camera");
		playerCollider = (Collider) obj.GetComponent(typeof(Collider));
		audioPlayer = (AudioPlayer4) obj.GetComponent(typeof(AudioPlayer4));
		state = (State4) obj.GetComponent(typeof(State4));
	}
	
	//-- What to do when player enters trigger zone
	public virtual void OnTriggerEnter(object playerCollider)
	{
   		if (!played1)
		{
			//-- Play Sound
			audioPlayer.Play("Capcom66");
			audioPlayer.Play("Capcom72");
			
			//-- Change the trigger volume
			transform.localScale = new Vector3(27, 18, 28);
			transform.localPosition = new Vector3(-129.7278f, 3.4f, 39.58435f);
			played1 = true;
		}
	}
	
	//-- What to do when player exits trigger zone
	public virtual void OnTriggerExit(object playerCollider)
	{
		// No drifting warning once both objectives are done.
		if (!state.MissionIsComplete())
		{
			audioPlayer.Play("Capcom42"); //You're drifting, astronaut! You need to get back to the work area.
			audioPlayer.Play("Capcom100"); //Press Z to stabilize yourself, then use your minimap to find your way back.
		}
	}
	
	public virtual void Main()
	{
	}
}
