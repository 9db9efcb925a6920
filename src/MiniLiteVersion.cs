/*
 * These components drive spacewalk missions in Unity. State3 holds mission flags and stats for a
 * tool-gathering mission; it pauses the game for the abort dialog and freezes time and oxygen for
 * the debriefing. ToolState scatters each collectible tool into a random zone with drift and spin.
 * ArmEmbark and ArmDebark parent the player camera to an animated arm and later release it.
 * ArrayState lets the repair steps happen only in their set order, and AudioPlayer4 plays clips
 * looked up by name, deferring calls while a clip plays and showing captions.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class State3 : MonoBehaviour {
	/// <summary>
	/// Reported as the "value" entry of the single hash returned by GetObjectives.
	/// </summary>
	public int	VALUE_OF_OBJECTIVE_1 = 100;
	public int EXPECTED_TIME = 300;
	private string OBJECTIVES_TEXT = "Your tools have escaped!" + "\n\nGather as many tools as you can before returning to the airlock." + "\n\nDon't run out of air!" + "\n\nEach tool is worth 100 points. Choose your path wisely.";
	/// <summary>
	/// LoadDebriefingScreen destroys mainCamera and activates debriefingCamera in its place.
	/// </summary>
	public GameObject mainCamera;
	public GameObject debriefingCamera;

	// Components
	private User user;
	/// <summary>
	/// All of these are fetched from this same GameObject in Start, so any method that uses them
	/// before Start has run meets null references.
	/// </summary>
	private OxygenSupply oxygenSupply;
	private Inventory3 inventory;
	private AudioPlayer3 audioPlayer;
	private MiniMap minimap;
	private ModuleInfo moduleInfo;
	
	// Objective state
	private bool objective1Complete = false;
	/// <summary>
	/// Set from outside; ShowAbortDialog clears it, so re-entering the airlock does nothing until
	/// it is set true again.
	/// </summary>
	private bool playerHasLeftAirlock = false;
	
	// Stats
	private bool statsFinalized = false;
	private bool briefingActive = false;
	private bool escMenuActive = false;
	private bool abortMenuActive = false;
	private int timeElapsedInSeconds = 0;
	/// <summary>
	/// Filled only by FinalizeStats, so GetRemainingOxygen returns 0 until then.
	/// </summary>
	private float oxygenRemaining;
	private int numToolsCollected = 0;
	
	public void Start() {
		user =				GetComponent<User>();
		oxygenSupply =		GetComponent<OxygenSupply>();
		inventory =			GetComponent<Inventory3>();
		audioPlayer =		GetComponent<AudioPlayer3>();
		minimap =			GetComponent<MiniMap>();
		moduleInfo =		GetComponent<ModuleInfo>();
		
		Screen.lockCursor = true;
	}
	
	public string GetObjectivesText() {
		return OBJECTIVES_TEXT;
	}
	
	public bool GetObjective1Complete() {
		return objective1Complete;
	}
	
	public void SetObjective1Complete() {
		objective1Complete = true;
	}
	
	public bool GetPlayerHasLeftAirlock() {
		return playerHasLeftAirlock;
	}
	
	/// <summary>
	/// Convert.ToBoolean accepts bools, numbers and strings such as "true"; a value it cannot
	/// convert throws.
	/// </summary>
	public void SetPlayerHasLeftAirlock(object val) {
		playerHasLeftAirlock = System.Convert.ToBoolean(val);
	}
	
	/// <summary>
	/// The dialog and Capcom106 clip fire only if the player had left the airlock, which stops the
	/// dialog at mission start.
	/// </summary>
	public void PlayerHasEnteredAirlock() {
		if (playerHasLeftAirlock) {
			ShowAbortDialog();
			audioPlayer.Play("Capcom106");
		}
	}
	
	/// <summary>
	/// Setting timeScale to 0 halts physics and scaled time. ToggleInterfaceDisplay flips each HUD
	/// part, so this must be paired with DismissAbortDialog to flip them back. Calling it twice in
	/// a row would show the HUD again.
	/// </summary>
	public void ShowAbortDialog() {
		abortMenuActive = true;
		playerHasLeftAirlock = false;
		Time.timeScale = 0f;
		ToggleInterfaceDisplay();
		((Behaviour)gameObject.GetComponent("AbortMissionDialog3")).enabled = true;
		((Behaviour)gameObject.GetComponent("FreeMouseLook")).enabled = false;
		Screen.lockCursor = false;
	}
	
	/// <summary>
	/// Undoes ShowAbortDialog step for step; resuming at timeScale 1 assumes the game ran at normal
	/// speed before the pause.
	/// </summary>
	public void DismissAbortDialog() {
		abortMenuActive = false;
		Time.timeScale = 1f;
		ToggleInterfaceDisplay();
		((Behaviour)gameObject.GetComponent("AbortMissionDialog3")).enabled = false;
		((Behaviour)gameObject.GetComponent("FreeMouseLook")).enabled = true;
		Screen.lockCursor = true;
	}
	
	public int GetNumToolsCollected() {
		return numToolsCollected;
	}
	
	public void SetNumToolsCollected(object n) {
		numToolsCollected = System.Convert.ToInt32(n);
	}
	
	/// <summary>
	/// The mission counts as complete exactly when objective 1 is; collected tools play no part.
	/// </summary>
	public bool MissionIsComplete() {
		return objective1Complete;
	}
	
	/// <summary>
	/// The first call takes a snapshot and later calls do nothing, so the debriefing keeps its
	/// figures. The float is truncated: 125.9 seconds gives 125. In a checked context an
	/// out-of-range float throws OverflowException.
	/// </summary>
	public void FinalizeStats() {
		if (!statsFinalized) {
			oxygenRemaining = oxygenSupply.GetRemainingOxygen();
			timeElapsedInSeconds = checked((int)Time.timeSinceLevelLoad);
			statsFinalized = true;
		}
	}
	
	/// <summary>
	/// Stats are frozen first so the recorded time excludes the debriefing. timeScale is reset
	/// because the abort dialog may have left it at 0.
	/// </summary>
	public void LoadDebriefingScreen() {
		FinalizeStats();
		moduleInfo.SetDoUpdates(false);
		Destroy(mainCamera);
		debriefingCamera.active = true;
		Time.timeScale = 1f;
	}
	
	public float GetRemainingOxygen() {
		return oxygenRemaining;
	}
	
	public int GetTimeElapsedInSeconds() {
		return timeElapsedInSeconds;
	}
	
	public int GetExpectedTime() {
		return EXPECTED_TIME;
	}
	
	/// <summary>
	/// Returns a one-element array whose hash has keys description, status (the current completion
	/// flag) and value.
	/// </summary>
	public Boo.Lang.Hash[] GetObjectives() {
		Boo.Lang.Hash objective1 = new Boo.Lang.Hash();
		objective1.Add("description", "Return to Airlock");
		objective1.Add("status", objective1Complete);
		objective1.Add("value", VALUE_OF_OBJECTIVE_1);
		return new Boo.Lang.Hash[] { objective1 };
	}
	
	public bool IsBriefingActive() {
		return briefingActive;
	}
	
	public void SetBriefingActive(object b) {
		briefingActive = System.Convert.ToBoolean(b);
	}
	
	public bool IsEscMenuActive() {
		return escMenuActive;
	}
	
	public void SetEscMenuActive(object b) {
		escMenuActive = System.Convert.ToBoolean(b);
	}
	
	/// <summary>
	/// Both clips are requested in order in the same call.
	/// </summary>
	public void QuarterTankWarning() {
		audioPlayer.Play("Capcom47");
		audioPlayer.Play("Capcom48");
	}
	
	/// <summary>
	/// Each call inverts every HUD part's visibility rather than setting it, so calls must come in
	/// pairs to restore the previous state.
	/// </summary>
	public void ToggleInterfaceDisplay() {
		oxygenSupply.ToggleDisplay();
		inventory.ToggleDisplay();
		minimap.ToggleDisplay();
		moduleInfo.ToggleDisplay();
		audioPlayer.ToggleDisplay();
	}
	
	public void Update() {
		// Don't go into mouse look while various dialogs are active.
		if (!escMenuActive && !abortMenuActive && Input.GetMouseButtonUp(0)) {
			Screen.lockCursor = true;
		}
	}
}

[System.Serializable]
[RequireComponent(typeof(Rigidbody))]
public class ToolState : MonoBehaviour {
	public int value = 100;
	public string toolName;
	public Texture toolIcon;
	private Vector3 initialLocation;
	private Vector3 drift;
	private float MAX_VELOCITY = 0.2f;
	private LevelInfo info;
	/// <summary>
	/// Held as object and called by reflection. If the returned object has no public AddToHUD,
	/// GetMethod gives null and Collect throws.
	/// </summary>
	private object inventory;

	/// <summary>
	/// Position, velocity and spin are all randomized before LevelInfo is looked up on the "Main
	/// Camera" object.
	/// </summary>
	public void Start() {
		RandomizeLocation();
		RandomizeDrift();
		RandomizeRotation();
		info = GameObject.Find("Main Camera").GetComponent<LevelInfo>();
		inventory = info.GetInventory();
	}
	
	public void Collect() {
		// Deactivating removes the tool and its children from the scene; untagging keeps tag-based
		// searches from finding it.
		gameObject.SetActiveRecursively(false);
		gameObject.tag = "Untagged";
		// Passes the name and icon as the two arguments of AddToHUD.
		inventory.GetType().GetMethod("AddToHUD").Invoke(inventory, new object[] { toolName, toolIcon });
	}
	
	public int GetValue() {
		return value;
	}
	
	public void RandomizeLocation() {
		// Pick a zone at random
		Transform parent = GameObject.Find("RandomZones").transform;
			
		// The int overload of Random.Range excludes its maximum, so with 3 children r is 1 to 3,
		// selecting "zone1" to "zone3". Children must be named that way, or Find returns null and
		// RandLocInZone throws.
		int r = Random.Range(0, parent.childCount) + 1;
		Transform selectedZone = parent.Find("zone" + r);
		
		// Randomize position
		initialLocation = RandLocInZone(selectedZone);
		rigidbody.position = initialLocation;
	}
	
	/// <summary>
	/// Treats the zone's world scale as the size of an axis-aligned box centred on its position. A
	/// zone at (10,0,0) with scale (4,2,2) gives x between 8 and 12 and y, z between -1 and 1.
	/// Rotation is ignored.
	/// </summary>
	public Vector3 RandLocInZone(Transform t) {
		Vector3 randLoc = t.position;

		// Randomize in zone parameters
		randLoc.x += Random.Range(-t.lossyScale.x / 2, t.lossyScale.x / 2);
		randLoc.y += Random.Range(-t.lossyScale.y / 2, t.lossyScale.y / 2);
		randLoc.z += Random.Range(-t.lossyScale.z / 2, t.lossyScale.z / 2);
		
		return randLoc;
	}
	
	public void RandomizeDrift() {
		// insideUnitSphere has length at most 1, so the starting speed is at most MAX_VELOCITY,
		// 0.2.
		drift = Random.insideUnitSphere * MAX_VELOCITY;
		rigidbody.velocity = drift;
	}
	
	public void RandomizeRotation() {
		transform.localRotation = Random.rotation;
		// Spin about a random axis at 0.5 to 2 radians per second.
		rigidbody.angularVelocity = Random.onUnitSphere * Random.Range(0.5f, 2f);
		
		// The centre of mass is chosen by the GameObject's name, so renaming a tool object sends
		// it to the default zero offset.
		switch (gameObject.name) {
			case "space_measure_tool_1":
				rigidbody.centerOfMass = new Vector3(0, 1.2f, 0);
				break;
			case "Ggun":
				rigidbody.centerOfMass = new Vector3(0, 0, -0.8f);
				break;
			case "hammer":
				rigidbody.centerOfMass = new Vector3(0, 0, -0.5f);
				break;
			case "helmet":
				rigidbody.centerOfMass = new Vector3(0, 0, 0);
				break;
			case "IR_camera":
				rigidbody.centerOfMass = new Vector3(0, 0, 0);
				break;
			case "PGT":
				rigidbody.centerOfMass = new Vector3(0, 0, 0);
				break;
			case "ratchet":
				rigidbody.centerOfMass = new Vector3(0, 0, -0.3f);
				break;
			case "tether":
				rigidbody.centerOfMass = new Vector3(0, 0, 0);
				break;
			case "wrench":
				rigidbody.centerOfMass = new Vector3(0, 0, 0.6f);
				break;
			default:
				rigidbody.centerOfMass = new Vector3(0, 0, 0);
				break;
		}
	}
}

[System.Serializable]
public class ArmDebark : MonoBehaviour {
	private GameObject mainCamera;
	private State4 state;   
	private Collider playerCollider;
	private GameObject arm;
	private AudioPlayer4 audioPlayer;
	public GameObject dangerzone;
	/// <summary>
	/// Makes the debark sequence run once per component instance.
	/// </summary>
	private bool triggered = false;  
	
	public void Start() {
		mainCamera = GameObject.Find("Main Camera");
		state = mainCamera.GetComponent<State4>();
		playerCollider = mainCamera.GetComponent<Collider>();
		arm = GameObject.Find("Arm_ride");
		audioPlayer = mainCamera.GetComponent<AudioPlayer4>();
		triggered = false;
	}  
	
	/// <summary>
	/// The parameter hides the field of the same name; the cast acts on the collider that entered.
	/// Setting isTrigger false undoes the trigger mode set in ArmEmbark.
	/// </summary>
	public void OnTriggerEnter(object playerCollider) {
		if (!triggered) {
			//the player has completed the objective
			state.SetObjective1Complete();	// Set objective state
			
			// Turned on only once objective 1 is marked complete.
			dangerzone.active = true;
			((Collider)playerCollider).isTrigger = false;
			
			//turn the player's camera controller back around
			((Behaviour)mainCamera.GetComponent("FreeMouseLook")).enabled = false;
			// FreeMouseLook is disabled while the camera is reparented and aligned, then
			// re-enabled so it resumes from the new orientation.
			mainCamera.transform.parent = GameObject.Find("Scale_fix").transform; 
			mainCamera.GetComponent<FreeMouseLook>().AlignWithParent();
			((Behaviour)mainCamera.GetComponent("FreeMouseLook")).enabled = true; 
			
			//turn the player's controls back on
			((Behaviour)mainCamera.GetComponent("InertialMovementWO2")).enabled = true;
			
			//play the farewell
			audioPlayer.Play("Capcom78");
			
			//move the arm back through its animation
			arm.animation.PlayQueued("retract");
			// Set last, after the retract animation is queued.
			triggered = true;
		}
	}
}

[System.Serializable]
public class ArmEmbark : MonoBehaviour {
	private GameObject mainCamera;
	private Collider playerCollider;
	private GameObject arm;
	private Transform foothold;
	private AudioPlayer4 audioPlayer;
	
	private bool triggered = false;

	public void Start() {
		// Access main camera and various components
		mainCamera = GameObject.Find("Main Camera");
		playerCollider = mainCamera.GetComponent<Collider>();
		arm = GameObject.Find("Arm_ride");
		foothold = GameObject.Find("Foot_hold").transform;
		audioPlayer = mainCamera.GetComponent<AudioPlayer4>();
		triggered = false;
	}

	/// <summary>
	/// A coroutine: Unity resumes it after each WaitForSeconds, so the arm starts 6 seconds after
	/// Capcom75 and the other clips follow 2 seconds later.
	/// </summary>
	public IEnumerator OnTriggerEnter(object playerCollider) {
		if (!triggered) {
			// stop the player
			mainCamera.rigidbody.velocity = Vector3.zero;
			// reparent it to the manipulator
			((Behaviour)mainCamera.GetComponent("InertialMovementWO2")).enabled = false;
			// The emitter and the minimap goal label are cleared once the player boards.
			GameObject.Find("ArmEmbarkEmitter").particleEmitter.emit = false;
			MiniMap mm = mainCamera.GetComponent<MiniMap>();
			mm.GoalLabel = "";
			((Collider)playerCollider).isTrigger = true;
			
			//turning the player's camera controller off, 
			//parent the player to the array
			((Behaviour)mainCamera.GetComponent("FreeMouseLook")).enabled = false;
			// Parenting to the foothold makes the camera follow the arm_ride animation.
			mainCamera.transform.parent = foothold;

			//moving this camera around on the local y/z scale, 
			//then returning it to normal
			mainCamera.GetComponent<FreeMouseLook>().Realign();
			((Behaviour)mainCamera.GetComponent("FreeMouseLook")).enabled = true;
			
			//start the capcom
			audioPlayer.Play("Capcom75");      
			yield return new WaitForSeconds(6);     
			arm.animation.Play("arm_ride");
			
			//wait a while before playing the other captions to avoid overlap
			yield return new WaitForSeconds(2);
			// These requests arrive together; AudioPlayer4.Play defers each one while another clip
			// is still playing.
			audioPlayer.Play("Capcom76");
			audioPlayer.Play("Capcom62");
			audioPlayer.Play("Capcom63");
			audioPlayer.Play("Capcom64");
			audioPlayer.Play("Capcom65");
			audioPlayer.Play("Capcom77");
			triggered = true;
		}
	}
}

[System.Serializable]
public class ArrayState : MonoBehaviour {
	/// <summary>
	/// The emitters cue the next step: each successful step stops the current one and starts the
	/// next, in the order L1, R1, L2, R2, then none.
	/// </summary>
	public ParticleEmitter emitterL1;
	public ParticleEmitter emitterL2;
	public ParticleEmitter emitterR1;
	public ParticleEmitter emitterR2;

	// Stateful
	private bool placedLCuff = false;
	private bool placedRCuff = false;
	private bool pulledLLine = false;
	private bool pulledRLine = false;
	
	// Components
	private GameObject lc;
	private GameObject rc;
	private GameObject cc;
   
	public void Start() {
		lc = GameObject.Find("Cuff_left");
		rc = GameObject.Find("Cuff_right");
		cc = GameObject.Find("Cuff_center");
		
		emitterL1.emit = true;
	}

	/// <summary>
	/// Returns true only the first time. A false return means the call changed nothing.
	/// </summary>
	public bool PlaceLeftCuff() {
		if (!placedLCuff) {
			placedLCuff = true;
			lc.renderer.enabled = true;
	        cc.renderer.enabled = true;
			emitterL1.emit = false;
			emitterR1.emit = true;		
			return true;
		}
		else {
			return false;
		}
	}

	/// <summary>
	/// Needs the left cuff already placed, so out-of-order attempts return false.
	/// </summary>
	public bool PlaceRightCuff() {
		if (placedLCuff && !placedRCuff) {
			placedRCuff = true;
			rc.renderer.enabled = true;
			
			emitterR1.emit = false;
			emitterL2.emit = true;
			return true;
		}
		else {
			return false;
		}
	}
	
	/// <summary>
	/// Needs both cuffs in place, and runs once.
	/// </summary>
	public bool PullLeftLine() {
		if (!pulledLLine && placedLCuff && placedRCuff) {
			pulledLLine = true;
	        animation.PlayQueued("L_move");
			emitterL2.emit = false;
			emitterR2.emit = true;
			return true;
		}
		else {
			return false;
		}
	}

	/// <summary>
	/// The last step needs the left line pulled and both cuffs placed.
	/// </summary>
	public bool PullRightLine() {
		if (!pulledRLine && pulledLLine && placedLCuff && placedRCuff) {
			pulledRLine = true;
			animation.PlayQueued("R_move");
			emitterR2.emit = false;
			return true;
		}
		else {
			return false;
		}
	}
}

[System.Serializable]
public class AudioPlayer4 : MonoBehaviour {
   /// <summary>
   /// Each sound is a pair of public fields, s plus a name and c plus the same name.
   /// Play("Capcom19") finds them by reflection, so a new sound needs both fields. An empty c
   /// string plays the clip without a caption.
   /// </summary>
   public AudioClip sCapcom19;
   public string cCapcom19 = "This is Mission Control, you are cleared to leave the airlock.";
   public AudioClip sCapcom20;
   public string cCapcom20 = "That was a good effort. Take a break and we'll try again.";
   public AudioClip sCapcom21;
   public string cCapcom21 = "Astronaut, you're running out of oxygen.";
   public AudioClip sCapcom8;
   public string cCapcom8 = "Press the ESC key for help.";

   public AudioClip sCapcom42;
   public string cCapcom42 = "You're drifting, Astronaut! You need to get back to the work area.";
   public AudioClip sCapcom100;
   public string cCapcom100 = "Press Z to stabilize yourself, then use your minimap to find your way back.";

   public AudioClip sCapcom58;
   public string cCapcom58 = "Astronaut, it looks like the solar array took some damage as it unfurled.";
   public AudioClip sCapcom59;
   public string cCapcom59 = "Your mission is to repair the damage.";
   public AudioClip sCapcom60;
   public string cCapcom60 = "The Canadarm 2 will take you over to the worksite, so get going.";
   public AudioClip sCapcom61;
   public string cCapcom61 = "We'll explain the repair procedure on the way over.";
   public AudioClip sCapcom62;
   public string cCapcom62 = "You're going to use cufflinks and string to sew up the torn panel.";
   public AudioClip sCapcom63;
   public string cCapcom63 = "Once you've located the rip you'll have to put a cufflink on either side of it."; 
   public AudioClip sCapcom64;
   public string cCapcom64 = "Then you'll have to pull each string so the sides come together."; 
   public AudioClip sCapcom65;
   public string cCapcom65 = "Be careful not to touch the array. It's extremely fragile.";
   public AudioClip sCapcom66;
   public string cCapcom66 = "It looks like you found the rip. Good. Now carefully attach the first cufflink.";
   public AudioClip sCapcom67;
   public string cCapcom67 = "Good work. Now attach the second cufflink."; 
   public AudioClip sCapcom68;
   public string cCapcom68 = "OK. Now close the rip by pulling on the string."; 
   public AudioClip sCapcom69;
   public string cCapcom69 = "Good. Now pull the other string.";
   public AudioClip sCapcom70;
   public string cCapcom70 = "Great work, Astronaut. You've repaired the solar array.";
   public AudioClip sCapcom71;
   public string cCapcom71 = "We'll be back up to full power in no time.";
   public AudioClip sCapcom72;
   public string cCapcom72 = "Move slowly. You do not want to touch the solar array.";
   public AudioClip sCapcom73;
   public string cCapcom73 = "You hit the array! Be careful!";
   public AudioClip sCapcom74;
   public string cCapcom74 = "Stop touching the array! You're liable to be electrocuted!";
   public AudioClip sCapcom75;
   public string cCapcom75 = "We have you on the arm. Here we go.";
   public AudioClip sCapcom76;
   public string cCapcom76 = "OK, let's go over the repair. It should be pretty simple.";
   public AudioClip sCapcom77;
   public string cCapcom77 = "And it's conducting electricity. You'll probably lose some oxygen if you hit it.";
   public AudioClip sCapcom78;
   public string cCapcom78 = "OK, this is as far as we can take you on the arm. You're on your own. Find that tear and get to work.";

   public AudioClip sCapcom101;
   public string cCapcom101 = "";

    public AudioClip sCapcom83;
    public string cCapcom83 = "";
    public AudioClip sCapcom84;
    public string cCapcom84 = "";
    public AudioClip sCapcom85;
    public string cCapcom85 = "";

   /// <summary>
   /// Start time of the current clip; t only becomes meaningful after the first Play.
   /// </summary>
   private float t;

   private bool ShowCaptions = false;
   private string cMsg = "";
   private bool cOn = false;
   private bool display = true;
   /// <summary>
   /// Loaded as an untyped object and cast to GUISkin each time OnGUI draws.
   /// </summary>
   private object guiSkin;

   public void Start() {
      guiSkin = Resources.Load("StationSkin");
      // The closed-caption setting is read once at start; SetShowCaptions can change it later.
      ShowCaptions = System.Convert.ToBoolean(gameObject.GetComponent<User>().GetClosedCaptions());
   }

   /// <summary>
   /// When idle, the clip plays at once and its start time is stored in t. Otherwise the request is
   /// retried after the current clip ends. Capcom8 gets a caption even with captions off, as long
   /// as its text is not empty.
   /// </summary>
   public void Play(object n) {
      if(!audio.isPlaying){
         AssignClip(n);
         t = Time.time;
         audio.Play();
         if (ShowCaptions || object.Equals(n, "Capcom8")){
            if(cMsg!=null && cMsg!=""){
               Caption();
            }
         }
      }
      else{
         // The elapsed time of the current clip lets DelayPlay wait only for what is left of it.
         StartCoroutine(DelayPlay(n,Time.time-t));
      }
   }

   public IEnumerator DelayPlay(object n, object dt){
      // Waits for the remaining length plus 0.5 seconds; with a 5 s clip 2 s in, that is 3.5 s. If
      // another clip has started by then, Play defers again, so requests made together wake at
      // once and all but one wait again.
      yield return new WaitForSeconds(audio.clip.length-System.Convert.ToSingle(dt)+0.5f);
      Play(n);
   }

   public void AssignClip(object n) {
      // If either field is missing, GetField returns null and GetValue throws.
      audio.clip = (AudioClip)GetType().GetField("s" + n).GetValue(this);
      cMsg = (string)GetType().GetField("c" + n).GetValue(this);
   }

   public void Caption() {
      cOn = true;
   }

   public void SetShowCaptions(object v){
      ShowCaptions = System.Convert.ToBoolean(v);
   }

   public void OnGUI() {
      if (cOn && display) {                                     // If the captioner is on
         GUI.skin = (GUISkin)guiSkin;                           // Declare use of the StationSkin UI skin
         // About 8 pixels per character: a 40-character caption gets a 320-pixel box centred
         // horizontally, 75 pixels from the top.
         int bWidth = cMsg.Length * 8;                          // Make the bounding box grow (and shrink) with the text length
         GUI.Box(new Rect((Screen.width/2) - (bWidth/2),75,bWidth,50),"\n" + cMsg); // Output the message to the screen

         // Close it on loop length
         float tnow = Time.time - t;                            // Check how long the clip has been going
         // The caption closes once the current clip's length has passed since t; it is not tied to
         // the audio actually stopping.
         if (tnow > audio.clip.length) {
            cOn = false;
         }
      }
   }
   
   /// <summary>
   /// Hides captions without stopping audio or the caption timer, which still expires on schedule.
   /// </summary>
   public void ToggleDisplay(){
   	display = !display;
   }
}
