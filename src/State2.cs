/*
 * Holds the state of the S6 solar array mission: three objective flags, the airlock-exit flag, the
 * briefing and escape-menu flags, and time and oxygen figures that are captured once. Start caches
 * the sibling components on the same GameObject. Completing the third objective, or loading the
 * debriefing, captures the figures through FinalizeStats. GetObjectives packages each objective's
 * description, status and point value for display.
 */
using System;
using UnityEngine;

[System.Serializable]
public class State2 : MonoBehaviour
{

    /// <summary>
    /// Points for each objective, reported by GetObjectives. OBJECTIVES_TEXT writes the 100 as
    /// literal text, so it does not follow these fields.
    /// </summary>
    public int VALUE_OF_OBJECTIVE_1 = 100;
    public int VALUE_OF_OBJECTIVE_2 = 100;
    public int VALUE_OF_OBJECTIVE_3 = 100;

    public int EXPECTED_TIME = 300;

    private string OBJECTIVES_TEXT = "Prepare the S6 solar arrays to be unfurled." +
    		"\n\nYou will need to locate and move to the S6 truss." +
    		"\n\nYou will see that two solar arrays are folded up and held closed with blue restraints. You must release the restraint holding each array so that the array can unfold." +
    		"\n\nObjectives:" +
    		"\n\nLocate and move to the S6 truss.  (100 points)" +
    		"\n\nRelease the first restraint.  (100 points)" +
    		"\n\nRelease the second restraint.  (100 points)" +
			"\n\nCompleting the mission quickly while using as little oxygen as possible will improve your score.";
    
    public GameObject mainCamera;
    public GameObject debriefingCamera;
	
	private User user;
	private OxygenSupply oxygenSupply;
	private Inventory2 inventory;
	private MiniMap minimap;
	private ModuleInfo moduleInfo;
	private AudioPlayer2 audioPlayer;
	
	private bool objective1Complete = false;
	private bool objective2Complete = false;
	private bool objective3Complete = false;
	private bool playerHasLeftAirlock = false;

	/// <summary>
	/// Ensures only the first call to FinalizeStats records time and oxygen.
	/// </summary>
	private bool statsFinalized = false;
	
    private bool briefingActive = false;
    private bool escMenuActive = false;
    
    private int timeElapsedInSeconds = 0;
    private float oxygenRemaining = 0;
    
    /// <summary>
    /// Count of restraints, matching the two restraint objectives.
    /// </summary>
    private int numCinchesToRemove = 2;

    // Use this for initialization
    public void Start()
    {
        user = (User) gameObject.GetComponent(typeof(User));
		oxygenSupply = (OxygenSupply) gameObject.GetComponent(typeof(OxygenSupply));
		inventory = (Inventory2) gameObject.GetComponent(typeof(Inventory2));
		minimap = (MiniMap) gameObject.GetComponent(typeof(MiniMap));
		moduleInfo = (ModuleInfo) gameObject.GetComponent(typeof(ModuleInfo));
		audioPlayer = (AudioPlayer2) gameObject.GetComponent(typeof(AudioPlayer2));
		
		Screen.lockCursor = true;
    }

    public void Update()
    {
        // Locks the cursor again after a left-click release, except while the escape menu is open,
        // where the cursor must stay free.
        if (!escMenuActive && Input.GetMouseButtonUp(0))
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

    public void SetObjective2Complete()
    {
        objective2Complete = true;
    }

    public bool GetObjective3Complete()
    {
        return objective3Complete;
    }

    public void SetObjective3Complete()
    {
        objective3Complete = true;
        // Freezes time and oxygen at the moment the last restraint is released, so any delay
        // before debriefing does not count.
        FinalizeStats();
    }

    public bool GetPlayerHasLeftAirlock()
    {
        return playerHasLeftAirlock;
    }

    /// <summary>
    /// The argument is unboxed, so anything other than a boxed bool throws InvalidCastException.
    /// </summary>
    public void SetPlayerHasLeftAirlock(object val)
    {
        playerHasLeftAirlock = (bool) val;
    }

    public void SetReadyToUnstrap(object val)
    {
        // Only true has an effect: it turns on sparkles for every CinchState under "S6_model".
        // False leaves them as they are.
        if ((bool) val)
        {
            foreach(CinchState o in GameObject.Find("S6_model").GetComponentsInChildren(typeof(CinchState)))
            {
                o.ToggleSparkles("Sparkles", true);
            }
        }
    }

    public int GetNumCinchesToRemove()
    {
        return numCinchesToRemove;
    }

    public bool MissionIsComplete()
    {
        return (objective1Complete && objective2Complete && objective3Complete);
    }
    
    public void FinalizeStats()
    {
        if (!statsFinalized) {
	        oxygenRemaining = oxygenSupply.GetRemainingOxygen();
	        // Whole seconds since the level loaded, truncated: 125.9 s is stored as 125.
	        timeElapsedInSeconds = (int) Time.timeSinceLevelLoad;
	        statsFinalized = true;
        }
    }

    public void LoadDebriefingScreen()
    {
        // Captures the figures here if the player debriefs before the third objective; otherwise
        // the earlier values are kept.
        FinalizeStats();

        moduleInfo.SetDoUpdates(false);
        Destroy(mainCamera);
		// Time.timeScale is reset to 1 so the debriefing can lay out even if the game was paused.
		debriefingCamera.active = true;
		
		// Allow debriefing to be formatted.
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
    /// Index 0 to 2 matches objectives 1 to 3, and each status holds the flag's value at call time.
    /// </summary>
    public Boo.Lang.Hash[] GetObjectives()
    {
        Boo.Lang.Hash[] objectives = new Boo.Lang.Hash[3];

        objectives[0] = new Boo.Lang.Hash();
        objectives[0].Add("description", "Move to the S6 truss");
        objectives[0].Add("status", objective1Complete);
        objectives[0].Add("value", VALUE_OF_OBJECTIVE_1);

        objectives[1] = new Boo.Lang.Hash();
        objectives[1].Add("description", "Release the 1st Restraint");
        objectives[1].Add("status", objective2Complete);
        objectives[1].Add("value", VALUE_OF_OBJECTIVE_2);

        objectives[2] = new Boo.Lang.Hash();
        objectives[2].Add("description", "Release the 2nd Restraint");
        objectives[2].Add("status", objective3Complete);
        objectives[2].Add("value", VALUE_OF_OBJECTIVE_3);

        return objectives;
    }

    public bool IsBriefingActive()
    {
        return briefingActive;
    }

    public void SetBriefingActive(object b)
    {
        briefingActive = (bool) b;
    }

    public bool IsEscMenuActive()
    {
        return escMenuActive;
    }

    public void SetEscMenuActive(object b)
    {
        escMenuActive = (bool) b;
    }
    
    /// <summary>
    /// Flips each HUD element on its own, so an element that was already hidden becomes visible
    /// while the others hide.
    /// </summary>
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
