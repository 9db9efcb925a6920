/*
 * Holds the repair mission's state on the camera object: objective flags, UI mode flags, and the
 * final oxygen and time figures for the debriefing. Other scripts set the objectives. Completing
 * objective 2 or 3 freezes the statistics through FinalizeStats, and LoadDebriefingScreen freezes
 * them too before swapping the main camera for the debriefing camera. Start must run first to
 * fetch the sibling components that ToggleInterfaceDisplay and the statistics use.
 */
using UnityEngine;


[System.Serializable]	
public class State4 : MonoBehaviour
{
	public int VALUE_OF_OBJECTIVE_1 = 100;
	
	public int VALUE_OF_OBJECTIVE_2 = 100;
	
	/// <summary>
	/// Set in the inspector; LoadDebriefingScreen destroys it and switches on debriefingCamera in
	/// its place.
	/// </summary>
	public GameObject mainCamera;
	
	public GameObject debriefingCamera;
	
	/// <summary>
	/// Only returned by GetExpectedTime; this class never compares it with the elapsed time.
	/// </summary>
	public int EXPECTED_TIME = 300;
	
	[System.NonSerialized]
	private string OBJECTIVES_TEXT = "One of the solar panels was torn!" + "\n\nYou'll have to ride the Canadarm2 to the worksite and repair the tears." + "\n\nObjectives:" + "\n\nRide the Canadarm2.  (100 points)" + "\n\nRepair the tear.  (100 points)" + "\n\nCompleting the mission quickly while using as little oxygen as possible will improve your score.";
	
	[System.NonSerialized]
	private User user;
	
	[System.NonSerialized]
	private OxygenSupply oxygenSupply;
	
	[System.NonSerialized]
	private Inventory4 inventory;
	
	[System.NonSerialized]
	private AudioPlayer4 audioPlayer;
	
	[System.NonSerialized]
	private MiniMap minimap;
	
	[System.NonSerialized]
	private ModuleInfo moduleInfo;
	
	[System.NonSerialized]
	private bool objective1Complete = false;
	
	[System.NonSerialized]
	private bool objective2Complete = false;
	
	[System.NonSerialized]
	private bool objective3Complete = false;
	
	[System.NonSerialized]
	private bool playerHasLeftAirlock = false;
	
	[System.NonSerialized]
	private bool statsFinalized = false;
	
	[System.NonSerialized]
	private bool briefingActive = false;
	
	[System.NonSerialized]
	private bool escMenuActive = false;
	
	[System.NonSerialized]
	private int timeElapsedInSeconds = 0;
	
	[System.NonSerialized]
	private float oxygenRemaining;
	
	public virtual void Start()
	{
		user = (User) gameObject.GetComponent(typeof(User));
		oxygenSupply = (OxygenSupply) gameObject.GetComponent(typeof(OxygenSupply));
		inventory = (Inventory4) gameObject.GetComponent(typeof(Inventory4));
		audioPlayer = (AudioPlayer4) gameObject.GetComponent(typeof(AudioPlayer4));
		minimap = (MiniMap) gameObject.GetComponent(typeof(MiniMap));
		moduleInfo = (ModuleInfo) gameObject.GetComponent(typeof(ModuleInfo));
		// The cursor starts locked, and Update locks it again after clicks.
		Screen.lockCursor = true;
	}
	
	// *** OBJECTIVES ***
	public virtual string GetObjectivesText()
	{
		return OBJECTIVES_TEXT;
	}
	
	public virtual bool GetObjective1Complete()
	{
		return objective1Complete;
	}
	
	public virtual void SetObjective1Complete()
	{
		objective1Complete = true;
	}
	
	public virtual bool GetObjective2Complete()
	{
		return objective2Complete;
	}
	
	public virtual void SetObjective2Complete()
	{
		objective2Complete = true;
		FinalizeStats();
	}
	
	public virtual bool GetObjective3Complete()
	{
		return objective3Complete;
	}
	
	public virtual void SetObjective3Complete()
	{
		objective3Complete = true;
		FinalizeStats();
	}
	
	public virtual bool MissionIsComplete()
	{
		// Objective 3 does not count toward completion.
		return objective1Complete && objective2Complete;
	}
	
	// *** Calculations for the Debriefing ***********
	public virtual void FinalizeStats()
	{
		// Only the first call records anything, so the figures reflect the first objective
		// completion or debriefing call. Elapsed time is truncated, so 125.9 s becomes 125.
		if (!statsFinalized)
		{
			oxygenRemaining = oxygenSupply.GetRemainingOxygen();
			timeElapsedInSeconds = (int) Time.timeSinceLevelLoad;
			statsFinalized = true;
		}
	}
	
	// Switch to the debriefing camera
	public virtual void LoadDebriefingScreen()
	{
		FinalizeStats();
		// Stops ModuleInfo updates before the cameras change.
		moduleInfo.SetDoUpdates(false);
		Destroy(mainCamera); //-- Remove the main camera...
		debriefingCamera.active = true; //..in order to activate the debriefing cameras
		Time.timeScale = 1; //make sure the time scale is back to normal
	}
	
	// *** Statistics Functions ***********
	public virtual float GetRemainingOxygen()
	{
		return oxygenRemaining;
	}
	
	public virtual int GetTimeElapsedInSeconds()
	{
		return timeElapsedInSeconds;
	}
	
	public virtual int GetExpectedTime()
	{
		return EXPECTED_TIME;
	}
	
	// * to be used sparingly ***
	public virtual Boo.Lang.Hash[] GetObjectives()
	{
		// Built fresh on each call, with the status read at that moment; each entry has
		// description, status and value keys.
		Boo.Lang.Hash h = new Boo.Lang.Hash();
		h.Add("description", "Ride the Canadarm2");
		h.Add("status", objective1Complete);
		h.Add("value", VALUE_OF_OBJECTIVE_1);
		Boo.Lang.Hash i = new Boo.Lang.Hash();
		i.Add("description", "Repair the Tear");
		i.Add("status", objective2Complete);
		i.Add("value", VALUE_OF_OBJECTIVE_2);
		return new Boo.Lang.Hash[] {h, i};
	}
	
	// *** UI States ***********************
	public virtual bool IsBriefingActive()
	{
		return briefingActive;
	}
	
	public virtual void SetBriefingActive(object b)
	{
		briefingActive = (bool) b;
	}
	
	public virtual bool IsEscMenuActive()
	{
		return escMenuActive;
	}
	
	public virtual void SetEscMenuActive(object b)
	{
		escMenuActive = (bool) b;
	}
	
	// *** Oxygen alert *******************
	public virtual void QuarterTankWarning()
	{
	}
	
	// ** UI display ********************
	public virtual void ToggleInterfaceDisplay()
	{
		// Each component flips its own flag, so the parts stay in step only while their flags
		// agree.
		oxygenSupply.ToggleDisplay();
		inventory.ToggleDisplay();
		minimap.ToggleDisplay();
		moduleInfo.ToggleDisplay();
		audioPlayer.ToggleDisplay();
	}
	
	public virtual void Update()
	{
		// Any left-click locks the cursor again unless the escape menu is open.
		if (!escMenuActive && Input.GetMouseButtonUp(0))
		{
			Screen.lockCursor = true;
		}
	}
	
	public virtual void Main()
	{
	}
}
