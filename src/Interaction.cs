/*
 * On Enter, Space or a mouse release, casts a ray along the camera's forward axis and hands the
 * first hit on layerMask to HandleInteraction. That coroutine checks the held tool through
 * Inventory1 and progress through State1, then updates an arrow or a bolt. State1 keeps the
 * counters; this class only increments them and completes an objective when a count reaches its
 * requirement. The debriefing loads ten seconds after the last bolt.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Spacewalk 1's tool use: the measuring tool on an arrow while in the measurement zone, then the
/// Pistol Grip Tool on each bolt once both measurements are taken.
/// </summary>
[System.Serializable]
public class Interaction : MonoBehaviour
{
	/// <summary>
	/// A mask of zero hits nothing; Scenes sets it to the Reachable layer.
	/// </summary>
	public LayerMask layerMask = 0;
	public float reach = 5.0f;
	private State1 state;
	private Inventory1 inventory;
	/// <summary>
	/// These strings must equal the names in Inventory1's toolset.
	/// </summary>
	private string PGT = "Pistol Grip Tool";
	private string RULER = "Measuring Tool";
	
	public void Start ()
	{
		GameObject mainCamera = GameObject.Find ("Main Camera");
		state = mainCamera.GetComponent<State1> ();
		inventory = mainCamera.GetComponent<Inventory1> ();
	}
	
	public void Update ()
	{
		if (Input.GetKeyDown ("return") || Input.GetKeyDown ("space") || Input.GetMouseButtonUp (0))
		{
			Vector3 fwd = transform.TransformDirection (Vector3.forward);
			RaycastHit rh;
			if (Physics.Raycast (transform.position, fwd, out rh, reach, layerMask))
				StartCoroutine (HandleInteraction (rh.transform.gameObject));
		}
	}
	
	public IEnumerator HandleInteraction (object obj)
	{
		GameObject target = (GameObject)obj;
		DimensionArrowState arrow = target.GetComponent<DimensionArrowState> ();
		BoltState bolt = target.GetComponent<BoltState> ();
		
		// Measure comes last in the condition, so an arrow is marked measured only when the tool
		// and the zone both allow it.
		if (arrow != null && object.Equals (inventory.GetActiveToolName (), RULER) && state.GetReadyToMeasure () && arrow.Measure ())
		{
			state.AugmentNumMeasurementsTaken ();
			if (state.GetNumMeasurementsTaken () == state.GetNumMeasurementsRequired ())
				state.SetObjective2Complete ();
		}
		else if (bolt != null && object.Equals (inventory.GetActiveToolName (), PGT) && state.GetObjective2Complete () && bolt.Insert ())
		{
			state.AugmentNumBoltsInserted ();
			if (state.GetNumBoltsInserted () == state.GetNumBoltsToInsert ())
			{
				state.SetObjective3Complete ();
				// Waits ten seconds after the last bolt before loading the debriefing.
				yield return new WaitForSeconds (10);
				state.LoadDebriefingScreen ();
			}
		}
	}
}
