/*
 * Lets the player work on the torn solar panel by looking at a part and clicking or pressing
 * Return or Space. Update casts a ray from this transform, and HandleInteraction runs as a
 * coroutine that matches the hit object's name to a cuff or a line. It passes that step to
 * ArrayState, and a true result plays the matching radio call. Pulling the right line completes
 * objective 2 in State4 and, after a pause, opens the debriefing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


[System.Serializable]
public class Interaction4 : MonoBehaviour
{
	public LayerMask layerMask = 0;
	
	public float reach = 5;
	
	[System.NonSerialized]
	private string L_CUFF = "CuffLeftCollider";
	
	[System.NonSerialized]
	private string R_CUFF = "CuffRightCollider";
	
	[System.NonSerialized]
	private string L_LINE = "RopeLeftCollider";
	
	[System.NonSerialized]
	private string R_LINE = "RopeRightCollider";
	
	[System.NonSerialized]
	private GameObject mainCamera;
	
	[System.NonSerialized]
	private State4 state;
	
	[System.NonSerialized]
	private Inventory4 inventory;
	
	[System.NonSerialized]
	private AudioPlayer4 audioPlayer;
	
	[System.NonSerialized]
	private ArrayState panelState;
	
	public virtual void Start()
	{
		mainCamera = GameObject.Find("Main Camera");
		state = (State4) mainCamera.GetComponent(typeof(State4));
		inventory = (Inventory4) mainCamera.GetComponent(typeof(Inventory4));
		audioPlayer = (AudioPlayer4) mainCamera.GetComponent(typeof(AudioPlayer4));
		panelState = (ArrayState) GameObject.Find("Cut_solar_5b").GetComponent("ArrayState");
	}
	
	public virtual void Update()
	{
		if (Input.GetKeyDown("return") || Input.GetKeyDown("space") || Input.GetMouseButtonUp(0))
		{
			Vector3 fwd = transform.TransformDirection(Vector3.forward);
			RaycastHit hit = default(RaycastHit);
			// Only objects on layerMask within reach units count.
			if (Physics.Raycast(transform.position, fwd, out hit, reach, layerMask))
			{
				GameObject obj = hit.transform.gameObject;
				StartCoroutine(HandleInteraction(obj));
			}
		}
	}
	
	/// <summary>
	/// Runs as a coroutine so the right-line branch can pause between its steps.
	/// </summary>
	public virtual IEnumerator HandleInteraction(object obj)
	{
		string n = ((GameObject) obj).name;
		if (n == L_CUFF)
		{
			if (panelState.PlaceLeftCuff())
			{
				audioPlayer.Play("Capcom67");
			}
		}
		else if (n == R_CUFF)
		{
			if (panelState.PlaceRightCuff())
			{
				audioPlayer.Play("Capcom68");
			}
		}
		else if (n == L_LINE)
		{
			if (panelState.PullLeftLine())
			{
				audioPlayer.Play("Capcom69");
			}
		}
		else if (n == R_LINE)
		{
			if (panelState.PullRightLine())
			{
				audioPlayer.Play("Capcom70");
				yield return new WaitForSeconds(0.5f);
				audioPlayer.Play("Capcom71");
				
				//-- Trigger Mission Complete phase-2
				state.SetObjective2Complete();
				// Ten seconds pass between completing the objective and leaving for the
				// debriefing; SetObjective2Complete has already fixed the statistics.
				yield return new WaitForSeconds(10);
				
				//-- Go to the debrief the mission screen
				state.LoadDebriefingScreen();
			}
		}
		yield break;
	}
	
	public virtual void Main()
	{
	}
}
