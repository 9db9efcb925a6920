using UnityEngine;

//Things that need to be synchronized and are affected by the players actions go here:
//Number of points, number of bolts inserted, number of bolts more to install, did mission succeed or fail, etc.
 
[System.Serializable]
public class State1 : MonoBehaviour
{
	//values of objective, used to create final score
	public int VALUE_OF_OBJECTIVE_1 = 100;
	/// <summary>
	/// The three objective values are summed into the final score; the point figures in the
	/// objectives text are written as literal 100s, so changing these values does not update that
	/// text.
	/// </summary>
	public int VALUE_OF_OBJECTIVE_2 = 100;
	public int VALUE_OF_OBJECTIVE_3 = 100;
	/// <summary>
	/// Expected mission length in seconds, read through GetExpectedTime; elapsed time is taken from
	/// timeSinceLevelLoad, so level load counts as time zero.
	/// </summary>
	public int EXPECTED_TIME = 300;//expected time to complete mission (in seconds)
	private string OBJECTIVES_TEXT = "Install the S6 truss."
		+ "\n\nFirst locate and move to the S5 — or Starboard 5 — truss segment. As you make your way there, the station's robotic arm will bring the S6 truss segment in line with S5 in preparation for installation."
		+ "\n\nOnce you are at the work area to monitor clearances, the robotic arm will move the S6 truss segment to 15 centimeters (about 6 inches) from S5. You'll need to take two measurements to verify that the truss segment is aligned."
		+ "\n\nAfter the robotic arm moves the S6 truss segment into its final position, you'll need to use your Pistol Grip Tool to bolt it into place."
		+ "\n\nObjectives:"
		+ "\n\nLocate and move to S5 while the robotic arm gets S6 into position.  (" + 100 + " points)"
		+ "\n\nUse your laser tool to measure the distance between S5 and S6.  (" + 100 + " points)"
		+ "\n\nBolt the S6 Truss into place.  (" + 100 + " points)"
		+ "\n\nCompleting the mission quickly while using as little oxygen as possible will improve your score."; 

	public GameObject mainCamera;
	public GameObject debriefingCamera;

	private User user;
	private OxygenSupply oxygenSupply;
	private Inventory1 inventory;
	private MiniMap minimap;
	private ModuleInfo moduleInfo;
	private AudioPlayer audioPlayer;
		
	private bool objective1Complete = false;
	private bool objective2Complete = false;
	private bool objective3Complete = false;
	
	private bool playerHasLeftAirlock = false;
	
	private bool abortDialogIsActive = false;
	private bool briefingActive = false;
	private bool escMenuActive = false;
		
	private bool readyToMeasure = false;
	
	private bool statsFinalized = false;
	
	/// <summary>
	/// Stays 0 until FinalizeStats runs, so reading it earlier gives zero rather than live time.
	/// </summary>
	private int timeElapsedInSeconds = 0;
	private int numBoltsToInsert = 4;
	private int numBoltsInserted = 0;
	private int numMeasurementsRequired = 2;
	private int numMeasurementsTaken = 0;
	/// <summary>
	/// Stays at the default 0 until FinalizeStats copies the supply's value.
	/// </summary>
	private float oxygenRemaining;
	
	void Start()
	{
		// All these components must sit on the same GameObject as this script, or the fields stay
		// null and later calls fail.
		user = (User)gameObject.GetComponent(typeof(User));
		oxygenSupply = (OxygenSupply)gameObject.GetComponent(typeof(OxygenSupply));
		minimap = (MiniMap)gameObject.GetComponent(typeof(MiniMap));
		inventory = (Inventory1)gameObject.GetComponent(typeof(Inventory1));
		moduleInfo = (ModuleInfo)gameObject.GetComponent(typeof(ModuleInfo));
		audioPlayer = (AudioPlayer)gameObject.GetComponent(typeof(AudioPlayer));
		
		Screen.lockCursor = true;

	}
	
	void Update()
	{		
		// Clicking relocks the cursor only while the escape menu is closed, so the menu keeps a
		// free cursor.
		if(!escMenuActive)
			if(Input.GetMouseButtonUp(0))
				Screen.lockCursor = true;
	}

	public string GetObjectivesText()
	{
		return OBJECTIVES_TEXT;
	}
	
	public bool GetObjective1Complete()
	{
		return objective1Complete;
	}
	
	public void SetObjective1Complete()
	{
		objective1Complete = true;
	}
	
	public bool GetObjective2Complete()
	{
		return objective2Complete;
	}
	
	/// <summary>
	/// Completing the measurement objective turns on sparkles on every bolt under "s5" to show
	/// where to bolt next.
	/// </summary>
	public void SetObjective2Complete()
	{
		objective2Complete = true;
		
		foreach(BoltState boltState in GameObject.Find("s5").GetComponentsInChildren(typeof(BoltState)))
		{
			// ToggleSparkles flips state, so a second call to this method turns the sparkles back
			// off.
			boltState.ToggleSparkles();
		}
		
	}
	
	public bool GetObjective3Complete()
	{
		return objective3Complete;
	}
	
	public void SetObjective3Complete()
	{
		objective3Complete = true;
	}
	
	public bool GetPlayerHasLeftAirlock()
	{
		return playerHasLeftAirlock;
	}
	
	/// <summary>
	/// Takes object so callers can pass any value; Convert.ToBoolean accepts bools, numbers and
	/// "true"/"false" strings.
	/// </summary>
	public void SetPlayerHasLeftAirlock(object val)
	{
		playerHasLeftAirlock = System.Convert.ToBoolean(val);
	}
	
	public void SetReadyToMeasure(object val)
	{
		readyToMeasure = System.Convert.ToBoolean(val);
		
		//enable arrows if they haven't been already
		//this is worth noting: we just enable the arrows globally. the main state keeps track of whether or not the player is actually able to measure
		//but this way, we don't have to worry about any missed triggers outside of the measurement zone
		//extra note: only enable them if we're setting the value to TRUE
		if(System.Convert.ToBoolean(val))
		{
			foreach(DimensionArrowState arrowState in GameObject.Find("MeasurementZone").GetComponentsInChildren(typeof(DimensionArrowState)))
			{
				arrowState.SetVisible(true);
				arrowState.ToggleSparkles();
			}
		}	
	}
	
	public bool GetReadyToMeasure()
	{
		return readyToMeasure;
	}
	
	public int GetNumBoltsToInsert()
	{
		return numBoltsToInsert;
	}
	
	public int GetNumBoltsInserted()
	{
		return numBoltsInserted;
	}
	
	/// <summary>
	/// No upper bound: the count can exceed numBoltsToInsert if called extra times.
	/// </summary>
	public void AugmentNumBoltsInserted()
	{
		++numBoltsInserted;
	}
	
	public int GetNumMeasurementsRequired()
	{
		return numMeasurementsRequired;
	}
	
	public int GetNumMeasurementsTaken()
	{
		return numMeasurementsTaken;
	}
	
	public void AugmentNumMeasurementsTaken()
	{
		++numMeasurementsTaken;
	}
	
	
	public bool MissionIsComplete()
	{
		// Mission success needs all three objectives, with no check on bolt or measurement counts
		// here.
		return objective1Complete && objective2Complete && objective3Complete;
	}
	
	public void FinalizeStats()
	{
		// Only the first call records oxygen and time, so later calls cannot change the debriefing
		// numbers.
		if(!statsFinalized)
		{
			//stop the clock, these are "current" values which will be displayed
			oxygenRemaining = oxygenSupply.GetRemainingOxygen();
			timeElapsedInSeconds = (int)Time.timeSinceLevelLoad;
			
			//raise flag so that these don't change
			statsFinalized = true;
		}
	}

	public void LoadDebriefingScreen()
	{
		// Stats are frozen before the camera swap so the debriefing shows values at the moment the
		// mission ended.
		FinalizeStats();

		// Stop the orbit and destroy the main camera
		moduleInfo.SetDoUpdates(false);
		Destroy (mainCamera);
		
		// Show the debriefing camera	
		debriefingCamera.active = true;
		// Resets time scale in case a pause set it to zero, so the debriefing screen animates.
		Time.timeScale = 1;
	}
	
	public float GetRemainingOxygen()
	{
		return oxygenRemaining;
	}
	
	public int GetTimeElapsedInSeconds()
	{
		return timeElapsedInSeconds;
	}
	
	public int GetExpectedTime()
	{
		return EXPECTED_TIME;
	}
	
	/// <summary>
	/// Each entry holds "description", "status" and "value" keys in objective order 1 to 3.
	/// </summary>
	public Boo.Lang.Hash[] GetObjectives()
	{
		Boo.Lang.Hash objective1 = new Boo.Lang.Hash();
		objective1.Add("description", "Move to S5");
		objective1.Add("status", objective1Complete);
		objective1.Add("value", VALUE_OF_OBJECTIVE_1);
		
		Boo.Lang.Hash objective2 = new Boo.Lang.Hash();
		objective2.Add("description", "Measure S5 to S6");
		objective2.Add("status", objective2Complete);
		objective2.Add("value", VALUE_OF_OBJECTIVE_2);
		
		Boo.Lang.Hash objective3 = new Boo.Lang.Hash();
		objective3.Add("description", "Bolt Truss");
		objective3.Add("status", objective3Complete);
		objective3.Add("value", VALUE_OF_OBJECTIVE_3);
		
		
		Boo.Lang.Hash[] objectives = {objective1, objective2, objective3};
		
		return objectives;
	}
	
	public bool IsBriefingActive()
	{
		return briefingActive;
	}
	
	public void SetBriefingActive(object b)
	{
		briefingActive = System.Convert.ToBoolean(b);
	}
	
	public bool IsEscMenuActive()
	{
		return escMenuActive;
	}
	
	public void SetEscMenuActive(object b)
	{
		escMenuActive = System.Convert.ToBoolean(b);
	}
	
	public void ToggleInterfaceDisplay()
	{
		oxygenSupply.ToggleDisplay();
		inventory.ToggleDisplay();
		minimap.ToggleDisplay();
		moduleInfo.ToggleDisplay();
		audioPlayer.ToggleDisplay();
	}
	
	public void QuarterTankWarning()
	{
	}
}
