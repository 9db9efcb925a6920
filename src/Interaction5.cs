/*
 * Drives the switch-box puzzle. A click, Return or Space casts a ray from this transform, and a
 * hit on one of five named colliders toggles the matching switch on the Switches component of the
 * object named by switchbox. Once Switches reports the puzzle solved, objective 2 in State5 is
 * marked complete and further interactions are ignored.
 */
using UnityEngine;


[System.Serializable]
public class Interaction5 : MonoBehaviour
{
	public LayerMask layerMask = 0;
	
	public float reach = 5;
	
	/// <summary>
	/// This name is looked up only in Start, so changing it later has no effect.
	/// </summary>
	public string switchbox = "switch_box1_w_ant1b";
	
	[System.NonSerialized]
	private string SW1 = "SW1Collider";
	
	[System.NonSerialized]
	private string SW2 = "SW2Collider";
	
	[System.NonSerialized]
	private string SW3 = "SW3Collider";
	
	[System.NonSerialized]
	private string SW4 = "SW4Collider";
	
	[System.NonSerialized]
	private string SW5 = "SW5Collider";
	
	[System.NonSerialized]
	private GameObject mainCamera;
	
	[System.NonSerialized]
	private State5 state;
	
	[System.NonSerialized]
	private Inventory5 inventory;
	
	[System.NonSerialized]
	private AudioPlayer5 audioPlayer;
	
	[System.NonSerialized]
	private Switches switches;
	
	[System.NonSerialized]
	private GameObject obj;
	
	[System.NonSerialized]
	private bool solved = false;
	
	public virtual void Start()
	{
		mainCamera = GameObject.Find("Main Camera");
		state = (State5) mainCamera.GetComponent(typeof(State5));
		inventory = (Inventory5) mainCamera.GetComponent(typeof(Inventory5));
		audioPlayer = (AudioPlayer5) mainCamera.GetComponent(typeof(AudioPlayer5));
		switches = (Switches) GameObject.Find(switchbox).GetComponent(typeof(Switches));
	}
	
	public virtual void Update()
	{
		if (Input.GetKeyDown("return") || Input.GetKeyDown("space") || Input.GetMouseButtonUp(0))
		{
			Vector3 fwd = transform.TransformDirection(Vector3.forward);
			RaycastHit hit = default(RaycastHit);
			// Only objects on layerMask within reach units are hit.
			if (Physics.Raycast(transform.position, fwd, out hit, reach, layerMask))
			{
				obj = hit.transform.gameObject;
				this.HandleInteraction(obj);
			}
		}
	}
	
	public virtual void HandleInteraction(object obj)
	{
		if (!solved)
		{
			string n = ((GameObject) obj).name;
			if (n == SW1)
			{
				switches.ToggleSwitch(1);
			}
			else if (n == SW2)
			{
				switches.ToggleSwitch(2);
			}
			else if (n == SW3)
			{
				switches.ToggleSwitch(3);
			}
			else if (n == SW4)
			{
				switches.ToggleSwitch(4);
			}
			else if (n == SW5)
			{
				switches.ToggleSwitch(5);
			}
			// Checked after every hit within reach, including objects that are not switches.
			if (switches.Solved())
			{
				// The solved latch stops objective 2 from being set twice and freezes the
				// switches.
				solved = true;
				//-- Trigger Mission Complete phase-2
				state.SetObjective2Complete();
				Debug.Log("Puzzle solved! Objective 2 complete.");
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
