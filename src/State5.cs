/*
 * Holds mission progress and end-of-mission statistics for the player object and coordinates the
 * HUD components beside it. Start collects those sibling components from the same GameObject, so
 * the methods that use them rely on Start having run. Objectives are set through the SetObjective
 * methods and read back either as flags or as a list of description, status and value hashes.
 * FinalizeStats records the remaining oxygen and the elapsed time once. This happens when
 * objective 3 completes or when the debriefing screen loads, whichever comes first.
 */
#pragma warning disable 168
#pragma warning disable 219


using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using UnityScript;

[System.Serializable]
public class State5  : MonoBehaviour
{
	/// <summary>
	/// Points for each objective, reported by GetObjectives. OBJECTIVES_TEXT states its point
	/// values separately and does not read these fields.
	/// </summary>
	public int VALUE_OF_OBJECTIVE_1;

	public int VALUE_OF_OBJECTIVE_2;

	public int VALUE_OF_OBJECTIVE_3;

	/// <summary>
	/// Expected mission length in seconds, returned by GetExpectedTime.
	/// </summary>
	public int EXPECTED_TIME;

	private string OBJECTIVES_TEXT;

	public GameObject mainCamera;

	public GameObject debriefingCamera;

	private User user;

	private OxygenSupply oxygenSupply;

	private Inventory5 inventory;

	private AudioPlayer5 audioPlayer;

	private MiniMap minimap;

	private ModuleInfo moduleInfo;

	private bool objective1Complete;

	private bool objective2Complete;

	private bool objective3Complete;

	private bool playerHasLeftAirlock;

	private bool statsFinalized;

	private bool briefingActive;

	private bool escMenuActive;

	private int timeElapsedInSeconds;

	private float oxygenRemaining;

	public State5() {
		this.VALUE_OF_OBJECTIVE_1 = 100;
		this.VALUE_OF_OBJECTIVE_2 = 100;
		this.VALUE_OF_OBJECTIVE_3 = 100;
		this.EXPECTED_TIME = 300;
		this.OBJECTIVES_TEXT = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Communication with the ground has been cut off.", "\n\nIn order to restore it you\'ll need to locate an auxiliary antenna and "), "bring it online by supplying the correct voltage. Test the new transmission "), "link with your AWESOME tool to ensure that communication has been restored."), "\n\nObjectives:"), "\n\nLocate the Antenna.  (100 points)"), "\n\nBring the Antenna Online.  (100 points)"), "\n\nVerify the Link is Active.  (100 points)"), "\n\nCompleting the mission quickly while using as little oxygen as possible will improve your score.");
		this.objective1Complete = false;
		this.objective2Complete = false;
		this.objective3Complete = false;
		this.playerHasLeftAirlock = false;
		this.statsFinalized = false;
		this.briefingActive = false;
		this.escMenuActive = false;
		this.timeElapsedInSeconds = 0;
	}

	public virtual void Start()
	{
		this.user = (User)gameObject.GetComponent(typeof(User));
		this.oxygenSupply = (OxygenSupply)gameObject.GetComponent(typeof(OxygenSupply));
		this.inventory = (Inventory5)gameObject.GetComponent(typeof(Inventory5));
		this.audioPlayer = (AudioPlayer5)gameObject.GetComponent(typeof(AudioPlayer5));
		this.minimap = (MiniMap)gameObject.GetComponent(typeof(MiniMap));
		this.moduleInfo = (ModuleInfo)gameObject.GetComponent(typeof(ModuleInfo));
		Screen.lockCursor = true;
	}

	public virtual string GetObjectivesText()
	{
		return this.OBJECTIVES_TEXT;
	}

	public virtual bool GetObjective1Complete()
	{
		return this.objective1Complete;
	}

	public virtual void SetObjective1Complete()
	{
		this.objective1Complete = true;
	}

	public virtual bool GetObjective2Complete()
	{
		return this.objective2Complete;
	}

	public virtual void SetObjective2Complete()
	{
		this.objective2Complete = true;
	}

	public virtual bool GetObjective3Complete()
	{
		return this.objective3Complete;
	}

	public virtual void SetObjective3Complete()
	{
		this.objective3Complete = true;
		// Completing objective 3 freezes the stats at this moment, so time and oxygen used
		// afterwards are not counted.
		this.FinalizeStats();
	}

	public virtual bool MissionIsComplete()
	{
		// Only the first two objectives decide completion; objective 3 is not required.
		return this.objective1Complete && this.objective2Complete;
	}

	public virtual void FinalizeStats()
	{
		// This guard makes the stats write-once. A later call, such as from LoadDebriefingScreen
		// after objective 3, keeps the first values.
		if (!(this.statsFinalized))
		{
			this.oxygenRemaining = this.oxygenSupply.GetRemainingOxygen();
			// Seconds since the level loaded, truncated: 125.9 s gives 125.
			this.timeElapsedInSeconds = (int)Time.timeSinceLevelLoad;
			this.statsFinalized = true;
		}
	}

	public virtual void LoadDebriefingScreen()
	{
		// Stats are frozen first, then module updates stop and the main camera is destroyed. The
		// debriefing camera is activated next, and timeScale is set back to 1 so time runs
		// normally.
		this.FinalizeStats();
		this.moduleInfo.SetDoUpdates(false);
		UnityEngine.Object.Destroy(this.mainCamera);
		this.debriefingCamera.active = true;
		Time.timeScale = 1;
	}

	public virtual float GetRemainingOxygen()
	{
		return this.oxygenRemaining;
	}

	public virtual int GetTimeElapsedInSeconds()
	{
		return this.timeElapsedInSeconds;
	}

	public virtual int GetExpectedTime()
	{
		return this.EXPECTED_TIME;
	}

	/// <summary>
	/// Builds new hashes on every call, so status reflects the flags at call time. Editing the
	/// returned hashes does not change the state.
	/// </summary>
	public virtual Boo.Lang.Hash[] GetObjectives()
	{
		var objective1 = new Boo.Lang.Hash();
		objective1.Add("description", "Locate the Antenna");
		objective1.Add("status", this.objective1Complete);
		objective1.Add("value", this.VALUE_OF_OBJECTIVE_1);
		var objective2 = new Boo.Lang.Hash();
		objective2.Add("description", "Bring the Antenna Online");
		objective2.Add("status", this.objective2Complete);
		objective2.Add("value", this.VALUE_OF_OBJECTIVE_2);
		var objective3 = new Boo.Lang.Hash();
		objective3.Add("description", "Verify the Link is Active.");
		objective3.Add("status", this.objective3Complete);
		objective3.Add("value", this.VALUE_OF_OBJECTIVE_3);
		return new Boo.Lang.Hash[] {objective1, objective2, objective3};
	}

	public virtual bool IsBriefingActive()
	{
		return this.briefingActive;
	}

	public virtual void SetBriefingActive(object b)
	{
		// The argument arrives as an object and is unboxed to a bool.
		this.briefingActive = RuntimeServices.UnboxBoolean(b);
	}

	public virtual bool IsEscMenuActive()
	{
		return this.escMenuActive;
	}

	public virtual void SetEscMenuActive(object b)
	{
		this.escMenuActive = RuntimeServices.UnboxBoolean(b);
	}

	public virtual void QuarterTankWarning()
	{
	}

	public virtual void ToggleInterfaceDisplay()
	{
		// Flips five HUD components together. Each keeps its own flag, so they stay in step only
		// if none was toggled on its own.
		this.oxygenSupply.ToggleDisplay();
		this.inventory.ToggleDisplay();
		this.minimap.ToggleDisplay();
		this.moduleInfo.ToggleDisplay();
		this.audioPlayer.ToggleDisplay();
	}

	public virtual void Update()
	{
		// While the Esc menu is open, clicks leave the cursor free. Otherwise a left-button
		// release locks it again.
		if (!this.escMenuActive)
		{
			if (Input.GetMouseButtonUp(0))
			{
				Screen.lockCursor = true;
			}
		}
	}

	public virtual void Main()
	{
	}
}
#pragma warning restore 168
#pragma warning restore 219
