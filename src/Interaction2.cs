/*
 * Turns a confirm key or left click into an interaction with whatever the forward ray hits within
 * reach, applying the cinch rules with the hand tool. Opening a cinch starts its use coroutine;
 * clicking its strap afterwards removes it, and the count left against the mission total picks the
 * objective.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Interaction2 : MonoBehaviour
{
	public LayerMask layerMask = 0;
	public float reach = 5.0f;
	private GameObject mainCamera;
	private State2 state;
	private Inventory2 inventory;
	private Alert alert;
	private AudioPlayer2 audioPlayer;
	private string PGT = "Pistol Grip Tool";
	private string RULER = "Measuring Tool";
	private string HAND = "Hand Power";
	private string NONE = "";
	private string CINCH = "Cinch_strap";
	private int numCinchesRemoved = 0;
	private int numCinchesOpened = 0;
	
	public void Start ()
	{
		mainCamera = GameObject.Find ("Main Camera");
		state = mainCamera.GetComponent<State2> ();
		inventory = mainCamera.GetComponent<Inventory2> ();
		alert = mainCamera.GetComponent<Alert> ();
		audioPlayer = mainCamera.GetComponent<AudioPlayer2> ();
	}
	
	public void Update ()
	{
		Vector3 forward = transform.TransformDirection (Vector3.forward);
		Debug.DrawRay (transform.position, forward * reach, Color.white);
		
		if (Input.GetKeyDown ("return") || Input.GetKeyDown ("space") || Input.GetMouseButtonUp (0))
		{
			RaycastHit rh;
			if (Physics.Raycast (transform.position, forward, out rh, reach, layerMask))
			{
				GameObject obj = rh.transform.gameObject;
				// Run as a coroutine so the final case can wait before loading the debriefing
				// without blocking Update.
				StartCoroutine(HandleInteraction (obj));
			}
		}
	}
	
	public IEnumerator HandleInteraction (object obj)
	{
		GameObject target = (GameObject)obj;
		
		if (target.name == "strapW2a")
		{
			// Any tool other than Hand Power, including the empty slot, plays Capcom23 instead.
			if (object.Equals (inventory.GetActiveToolName (), HAND))
			{
				// The strap collider sits on a child, so its CinchState is read from the parent.
				GameObject newObject = target.transform.parent.gameObject;
				CinchState cs = newObject.GetComponent<CinchState> ();
				
				if (cs.GetObjectHasBeenUsed () && !cs.GetObjectHasBeenUnfurled ())
				{
					cs.SetVisible (false);
					
					numCinchesRemoved++;
					
					// Example: with 2 cinches to remove, the first removal leaves 1 and completes
					// objective 2, the second leaves 0 and completes objective 3; other counts do
					// nothing.
					int numCinchesToGo = state.GetNumCinchesToRemove () - numCinchesRemoved;
				
					switch (numCinchesToGo)
					{
						case 0:
							state.SetObjective3Complete ();
							audioPlayer.Play ("Capcom18");
							cs.ToggleSparkles ("SecondarySparkles", false);
							cs.UnfurlArray ();
						
							// This wait runs on this component, so the cinch's StopAllCoroutines
							// in UnfurlArray does not cancel it.
							yield return new WaitForSeconds (60);
						
							state.LoadDebriefingScreen ();
							break;
						
						case 1:
							state.SetObjective2Complete ();
							audioPlayer.Play ("Capcom13");
							cs.ToggleSparkles ("SecondarySparkles", false);
							cs.UnfurlArray ();
							break;
						
						default:
							break;
					}
				}
			}
			else
				audioPlayer.Play ("Capcom23");
		}
		else if (target.name == CINCH)
		{
			CinchState cinchState = target.GetComponent<CinchState> ();
			
			if (!cinchState.GetObjectHasBeenUsed ())
			{
				if (object.Equals (inventory.GetActiveToolName (), HAND))
				{
					// Started on the cinch itself so that its later UnfurlArray can stop it.
					cinchState.StartCoroutine (cinchState.UseObject ());
					
					numCinchesOpened++;
			
					// Counts openings across all cinches; only the first and second play a line.
					switch (numCinchesOpened)
					{
						case 1:
							audioPlayer.Play ("Capcom12");
							break;
						case 2:
							audioPlayer.Play ("Capcom14");
							break;
						default:
							break;
					}
				}
				else
					audioPlayer.Play ("Capcom23");
			}
		}
		else
			Debug.Log ("Can't interact with " + target.name);
	}
}
