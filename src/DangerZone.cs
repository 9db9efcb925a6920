/*
 * Warns the player and drains oxygen while the player's collider, taken from the "Main Camera"
 * object at Start, is inside this trigger. Entry plays a radio call through AudioPlayer4, and
 * every stay callback calls OxygenSupply.Damage.
 */
using UnityEngine;


[System.Serializable]
public class DangerZone : MonoBehaviour
{
	[System.NonSerialized]
	private GameObject mainCamera;
	
	[System.NonSerialized]
	private Collider playerCollider;
	
	[System.NonSerialized]
	private AudioPlayer4 audioPlayer;
	
	[System.NonSerialized]
	private OxygenSupply oxygen;
	
	[System.NonSerialized]
	private bool touched = false;
	
	public virtual void Start()
	{
		mainCamera = GameObject.Find("Main Camera");
		playerCollider = (Collider) mainCamera.GetComponent(typeof(Collider));
		audioPlayer = (AudioPlayer4) mainCamera.GetComponent(typeof(AudioPlayer4));
		oxygen = (OxygenSupply) mainCamera.GetComponent("OxygenSupply");
	}
	
	public virtual void OnTriggerEnter(object playerCollider)
	{
		if (object.Equals(playerCollider, this.playerCollider)) WarnPlayer();
	}
	
	public virtual void OnTriggerStay(object playerCollider)
	{
		if (object.Equals(playerCollider, this.playerCollider)) DamagePlayer();
	}
	
	public virtual void WarnPlayer()
	{
		// The first entry always plays Capcom73; later entries play Capcom74 only when the
		// camera's audio source is silent.
		if (!touched)
		{
			audioPlayer.Play("Capcom73");
		}
		else if (!mainCamera.audio.isPlaying)
		{
			audioPlayer.Play("Capcom74");
		}
		touched = true;
	}
	
	public virtual void DamagePlayer()
	{
		// Runs on each physics step the player spends inside the volume.
		oxygen.Damage();
	}
	
	public virtual void Main()
	{
	}
}
