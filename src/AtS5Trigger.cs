using UnityEngine;

/// <summary>
/// The measurement zone by S5: arriving completes objective 1, and measuring is possible while the
/// player stays inside.
/// </summary>
[System.Serializable]
public class AtS5Trigger : MonoBehaviour {

	private State1 state;

	public void Start () {
		state = (State1)GameObject.Find ("Main Camera").GetComponent(typeof(State1));
	}

	public void OnTriggerEnter (object playerCollider)
	{
		if (!state.GetObjective1Complete())
			state.SetObjective1Complete();
		state.SetReadyToMeasure(true);
	}
	
	public void OnTriggerExit (object playerCollider)
	{
		state.SetReadyToMeasure(false);
	}
}
