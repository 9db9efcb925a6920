/*
 * Draws a pause menu with Unity's immediate-mode GUI that Escape opens and closes, showing mission
 * status, a mouse sensitivity slider, four display toggles, a tabbed text panel, and Abort and
 * Close buttons. Start resolves sibling components on the same game object, loads saved
 * preferences from the User component and applies them. Update watches for Escape, and OnGUI
 * redraws the menu on every GUI event while it is open, calling the Display methods in a fixed
 * order. ToggleMenu flips pause, cursor lock, mouse look and interface state together. Components
 * known only by name are reached through the reflection helpers at the bottom, which also convert
 * argument types and read indexers.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Reflection;

//
// Display the ESC menu
// This sits on the empty "Game Object" object in the Scene.
//

[System.Serializable]

public class EscMenu : MonoBehaviour {

	/// <summary>
	/// Default tint, restored after each tinted block; guiColorAttn tints the buttons and tab grid,
	/// and guiColorGreen tints the toggles.
	/// </summary>
	Color guiColor = new Color(1, 1, 1, 1);
	Color guiColorDim = new Color(0.6f, 0.6f ,0.6f , 1);
	Color guiColorAttn = new Color(1, 0, 0 ,1);
	Color guiColorGreen = new Color(0, 1, 0, 1);
	object guiSkin;
	public AudioSource clickSound;

	/// <summary>
	/// Layout units in pixels, and most rects below are sums of them; for example, the bottom
	/// button row sits at y = 20 + 25 + 5 + 420 + 5 = 475 inside the group.
	/// </summary>
	int BUTTON_WIDTH = 100;
	int BUTTON_HEIGHT = 25;
	int TEXTFIELD_WIDTH = 250;

	int PAD = 5;

	/// <summary>
	/// Size of the centered group; the backdrop boxes in OnGUI add 40 in total to each dimension,
	/// giving 760 by 560 centered on the screen.
	/// </summary>
	int GROUP_WIDTH = 720;
	int GROUP_HEIGHT = 520;

	public Texture sts119Title;

	// STUFF FOR SELECTION GRIDS
	int selectionGridInt = 0;
	/// <summary>
	/// Tab index from before this pass, compared in DisplayInformation to detect a tab change and
	/// reset scrolling.
	/// </summary>
	int tempSelectionGridInt = 0;
	/// <summary>
	/// Order must match the texts array built in Start: index 0 is Controls, 1 is Objectives and 2
	/// is About.
	/// </summary>
	string[] labels = new string[]{" Controls", " Objectives", " About"};

	// Keep track of the display preferences
	// Used to check if user has changed the toggle buttons
	// We don't want to resend the preferences every frame.
	bool tempCaptionToggleVal = false;
	// This is loaded from the User component on Start()
	bool captionToggleVal = false;
	bool tempModuleToggleVal = false;
	bool moduleToggleVal = false;
	bool tempQuickHelpToggleVal = false;
	bool quickHelpToggleVal = false;
	/// <summary>
	/// The graphics flag is also read from User in Start and applied at once through
	/// SetGraphicsQuality.
	/// </summary>
	bool tempGoodGraphicsToggleVal = false;
	bool goodGraphicsToggleVal = false;

	const string ABOUT_TEXT = "Developed by Northwind Labs on behalf of the Contoso Flight Office.\n\nSpecial thanks to voice talent Sam Doe.";
    	const string CONTROLS_TEXT = "MOVEMENT"+"\n\n"+"You are equipped with a Simplified Aid for EVA Rescue (SAFER) unit, "+
		"a propulsive backpack system that allows you to fly around freely. "+
		"Movement in microgravity, however, is a tricky thing! When you apply force in "+ 
		"a direction you'll continue to move in that direction. Force is "+
		"always applied relative to the direction that you are facing. "+ 
		"Any force that you exert will deplete your oxygen supply, so try to conserve energy. "+ 

		"\n\n"+

		"  Q      E        Downward, Upward"+"\n\n"+

		"     W            Forward"+"\n"+
		"  A  S  D        Left, Backward, Right"+"\n\n"+

		"  Z                Emergency Stop Motion"+"\n\n"+

		"VISION"+"\n\n"+

		"Look around by moving the mouse. You can also use the keyboard.\n\n"+

		"     I\t\t\t\tLook Up"+"\n"+
		"  J  K  L\t\t\tLook Left, Down, Right"+"\n\n"+

		"EQUIPMENT"+"\n\n"+

		"As highly trained Astronaut you have an array of neat equipment "+
		"at your disposal."+"\n\n"+

		"  H                Helmet Lamp On / Off"+"\n\n"+

		"  T                Cycle Through Tools"+"\n\n"+

		"  Enter /        Use Active Tool"+"\n"+
		"  Space /"		+"\n"+
		"  Left Mouse\n\n"+

		"COMMUNICATION\n\n"+

		"During the mission, you'll be in constant communication with Mission Control. "+
		"They'll monitor your activity via the feed from your helmet camera and provide you with instruction.\n\n"+
		"  P                Repeat Mission Briefing\n\n"+

		"HINT\n\n"+
		"Sparkles signal an area or object critical to your mission. They indicate that you need to use a tool or move to a specific location."
	;

	string objectivesText = string.Empty;
	/// <summary>
	/// Indexed by selectionGridInt, so it must stay three entries long and in label order.
	/// </summary>
	string[] texts;

	/// <summary>
	/// Whether OnGUI draws anything; only ToggleMenu flips it.
	/// </summary>
	bool showMenu = false;

	// Cached references
	float sens;
	/// <summary>
	/// Late-bound components taken from LevelInfo or found by name; every call on them goes through
	/// CallMethod, GetMember or SetMember.
	/// </summary>
	object audioPlayer;
	object inventory;
	object mouseLook;
	object state;

	GraphicsModule graphics;
	LevelInfo info;
	ModuleInfo moduleInfo;
	OxygenSupply oxygen;
	QuickHelp quickHelp;

	/// <summary>
	/// Scroll offset of the info panel; the J and K handlers keep y between 0 and 290, the
	/// 710-pixel content height minus the 420-pixel view.
	/// </summary>
	Vector2 scrollPosition = Vector2.zero;
	 	
	// Start 
	public void Start (){

		// Found by name, so the component must expose sensitivityX, sensitivityY and enabled as
		// public fields or properties.
		mouseLook = gameObject.GetComponent("FreeMouseLook");
		// Receive a mouse sensitivity value from previous mission, if it exists
		object storedSensitivity = CallMethod(gameObject.GetComponent("User"), "GetMouseSensitivity");
		// ToBool treats null and numeric zero as false, so a missing or zero stored value falls
		// back to 10.
		if (!ToBool(storedSensitivity)) storedSensitivity = 10f;
		SetMember(mouseLook, "sensitivityX", storedSensitivity);
		// Y copies X after X has been written and coerced, so both axes start equal.
		SetMember(mouseLook, "sensitivityY", GetMember(mouseLook, "sensitivityX"));

		// Cache references
		sens = Convert.ToSingle(GetMember(mouseLook, "sensitivityX"));

		// Show Closed Captions at start? Load this from the user preferences
		captionToggleVal = (bool) CallMethod(gameObject.GetComponent("User"), "GetClosedCaptions");
		// The direct casts unbox the results, so each User getter must return a bool or Start
		// throws.
		moduleToggleVal = (bool) CallMethod(gameObject.GetComponent("User"), "GetModuleInfo");
		quickHelpToggleVal = (bool) CallMethod(gameObject.GetComponent("User"), "GetQuickHelp");

		info = (LevelInfo) gameObject.GetComponent("LevelInfo");
		audioPlayer = info.GetAudioPlayer();
		inventory = info.GetInventory();
		// Looked up once; the helpers call GetType on these, so later GUI code needs them
		// non-null.
		state = info.GetStateObject();

		graphics = (GraphicsModule)gameObject.GetComponent("GraphicsModule");
		goodGraphicsToggleVal = (bool) CallMethod(gameObject.GetComponent("User"), "GetGoodGraphics");
		// Applying the setting here also writes the flag back to User, through SetGraphicsQuality.
		SetGraphicsQuality(goodGraphicsToggleVal);

		oxygen = (OxygenSupply)gameObject.GetComponent("OxygenSupply");
		moduleInfo = (ModuleInfo)gameObject.GetComponent("ModuleInfo");	
		quickHelp = (QuickHelp)gameObject.GetComponent("QuickHelp");
		
		// Get objectives		
		objectivesText = CallMethod(state, "GetObjectivesText") as string;
		// Built after objectivesText is fetched, so the Objectives tab shows the text as it was at
		// Start.
		texts = new string[] {CONTROLS_TEXT, objectivesText, ABOUT_TEXT};

		// Loaded once and stored as object; OnGUI casts it with as, which gives null when the
		// resource is missing or is not a GUISkin.
		guiSkin = Resources.Load("StationSkin");
	}

	/// <summary>
	/// Escape is read on key release and ignored while the state object reports an active briefing,
	/// so the menu cannot open or close over it.
	/// </summary>
	public void Update() {
		// Receive input from the user
		if (Input.GetKeyUp("escape") && !ToBool(CallMethod(state, "IsBriefingActive")))
			ToggleMenu ();
	}

	public void OnGUI () {
		 
		 // Assigned before any control is drawn, so that named styles such as heading and Toggle
		 // resolve against this skin.
		 GUI.skin = guiSkin as GUISkin;

        if (showMenu) {

			// The backdrop rect is the group widened by 40, leaving 20 pixels of margin on each
			// side.
			GUI.Box(new Rect(Screen.width/2 - (GROUP_WIDTH+40)/2, Screen.height/2 - (GROUP_HEIGHT+40)/2, GROUP_WIDTH+40, GROUP_HEIGHT+40), "");
			GUI.Box(new Rect(Screen.width/2 - (GROUP_WIDTH+40)/2, Screen.height/2 - (GROUP_HEIGHT+40)/2, GROUP_WIDTH+40, GROUP_HEIGHT+40), "");
			GUI.Box(new Rect(Screen.width/2 - (GROUP_WIDTH+40)/2, Screen.height/2 - (GROUP_HEIGHT+40)/2, GROUP_WIDTH+40, GROUP_HEIGHT+40), "");

			// Coordinates after this point are relative to the group's top-left corner until
			// EndGroup.
			GUI.BeginGroup (new Rect (Screen.width / 2 - GROUP_WIDTH/2, Screen.height / 2 - GROUP_HEIGHT/2, GROUP_WIDTH, GROUP_HEIGHT));


			//-------------------------------------------------------------------------


			GUI.Label (new Rect (0, 20, 300, 100), sts119Title );

			// Mission Status
			DisplayStats();

			// Mouse Sensitivity
			DisplayMouseSensitivityControl();	

			// Display Options
			DisplayDisplayOptions();

			// Display Selection Grid
			DisplayInformation();

			// Releasing A works like a click; Event.Use marks the event as used, so no later
			// control in this pass reacts to the same keystroke.
			GUI.backgroundColor = guiColorAttn;

			// The button's x is 700 - 200 - 10 = 490, left of Close at 600; both end before the
			// 720-pixel group edge.
			if (GUI.Button(new Rect(700 - 2*BUTTON_WIDTH - 10, 20 + BUTTON_HEIGHT + PAD + 420 + PAD, BUTTON_WIDTH, BUTTON_HEIGHT), "Abort Mission") 
				|| (Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.A) ) {
				Event.current.Use();
				// Preferences are written before the debriefing loads, because this path does not
				// call ToggleMenu, which writes them on close.
				WritePrefs();
				clickSound.Play();
				// abort mission
				CallMethod(state, "LoadDebriefingScreen");
			}

				 // The underscore is drawn at a fixed pixel offset over the button, so it does not
				 // move if the caption or font changes.
				 GUI.Label (new Rect (700 - 2*BUTTON_WIDTH - 10 + 12, 20 + BUTTON_HEIGHT + PAD + 420 + PAD + 5, BUTTON_WIDTH, BUTTON_HEIGHT), "_");

			GUI.backgroundColor = guiColor;

			// Close
			GUI.backgroundColor = guiColorAttn;
			// Close runs the same toggle as Escape, so it unpauses the game and writes
			// preferences.
			if (GUI.Button(new Rect(700 - BUTTON_WIDTH, 20 + BUTTON_HEIGHT + PAD + 420 + PAD, BUTTON_WIDTH, BUTTON_HEIGHT), "Close") || 
				(Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.C)  ) {
				Event.current.Use();
				ToggleMenu ();
			}
			
			 GUI.Label(new Rect(700 - BUTTON_WIDTH + 35, 20 + BUTTON_HEIGHT + PAD + 420 + PAD + 5, BUTTON_WIDTH, BUTTON_HEIGHT), "_");
			
			GUI.backgroundColor = guiColor;


			//-------------------------------------------------------------------------


			GUI.EndGroup ();
        }

    }
    
    /// <summary>
    /// Draws the tab grid and the scrolling text panel; tabs change by click or by releasing N, B
    /// or U, and J and K scroll on key down.
    /// </summary>
    public void  DisplayInformation () {
    	
    	GUI.backgroundColor = guiColorAttn;
    	
    	// save this for later
    	tempSelectionGridInt = selectionGridInt;
    	
    	// The grid sits at x = 250 + 20 + 100 - 60 - 22 = 288, y = 50, as one column of three
    	// 25-pixel rows.
    	selectionGridInt = GUI.SelectionGrid(new Rect(TEXTFIELD_WIDTH + 20 + BUTTON_WIDTH - 60 - 22, 20 + BUTTON_HEIGHT + PAD, BUTTON_WIDTH, 3*BUTTON_HEIGHT), selectionGridInt, labels, 1, "Toggle");

		if (Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.N) {
			Event.current.Use();
			selectionGridInt = 0;
		}

		if (Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.B) {
			Event.current.Use();
			selectionGridInt = 1;
		}

		if (Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.U) {
			Event.current.Use();
			selectionGridInt = 2;
		}

    	// reset scroll position if 
    	if ( tempSelectionGridInt != selectionGridInt ) {
    		// Compared after both click and keyboard handling, so any tab change starts the new
    		// text at the top.
    		scrollPosition = Vector2.zero;
    	} 


     	// The underscores are spaced 26 pixels apart, one per grid row, at hand-set x offsets.
     	GUI.Label ( new Rect(TEXTFIELD_WIDTH + 20 + BUTTON_WIDTH - 60 - 22 + 34, 20 + BUTTON_HEIGHT + PAD + 4, BUTTON_WIDTH, 3*BUTTON_HEIGHT), "_" );

    	GUI.Label ( new Rect(TEXTFIELD_WIDTH + 20 + BUTTON_WIDTH - 60 - 22 + 26, 20 + BUTTON_HEIGHT + PAD + 4 + 26, BUTTON_WIDTH, 3*BUTTON_HEIGHT), "_" );
     	GUI.Label ( new Rect(TEXTFIELD_WIDTH + 20 + BUTTON_WIDTH - 60 - 22 + 40, 20 + BUTTON_HEIGHT + PAD + 4 + 26 + 26, BUTTON_WIDTH, 3*BUTTON_HEIGHT), "_" );


    	GUI.backgroundColor = guiColor;
    	
    	// The box and the scroll view share one rect at x = 370, y = 45, 330 by 420, ending at x =
    	// 700 like the bottom buttons.
    	GUI.Box(new Rect(TEXTFIELD_WIDTH + 20 + BUTTON_WIDTH, 20 + BUTTON_HEIGHT, 330, 420), "");
    	
    	// Begin the Scroll View
    	scrollPosition = GUI.BeginScrollView(new Rect(TEXTFIELD_WIDTH + 20 + BUTTON_WIDTH, 20 + BUTTON_HEIGHT, 330, 420), scrollPosition, new Rect(0, 0, 330 - 16, 710));
    
    	// Content of display
    	string display = texts[selectionGridInt] as string;
    	// The content rect is 314 wide, 16 less than the view, and a fixed 710 tall whichever text
    	// is shown.
    	GUI.Label (new Rect(PAD, PAD, 330 - 16 - 2*PAD, 710 - 2*PAD), display);      
    	
    	// End the Scroll View
    	GUI.EndScrollView();
    	
    	
    	//up arrow
    	GUI.Label ( new Rect(TEXTFIELD_WIDTH + 20 + BUTTON_WIDTH + 330 + 3 - 13, 20 + BUTTON_HEIGHT, 20, 20), "k" );
    	GUI.Label ( new Rect(TEXTFIELD_WIDTH + 20 + BUTTON_WIDTH + 330 + 3 - 13, 20 + BUTTON_HEIGHT + 4, 20, 20), "_" );
    	
    	//down arrow
    	GUI.Label ( new Rect(TEXTFIELD_WIDTH + 20 + BUTTON_WIDTH + 330 + 4 - 13, 20 + BUTTON_HEIGHT + 420 - 20 - 8, 20, 20), "j" );
    	GUI.Label ( new Rect(TEXTFIELD_WIDTH + 20 + BUTTON_WIDTH + 330 + 3 - 13, 20 + BUTTON_HEIGHT + 420 - 20 + 4 - 8, 20, 20), "_" );
    	
    	// scroll parameters
    	int scrollSpeed = 10;
    	
    	// SCROLL DOWN
    	if (Event.current.type.Equals(EventType.KeyDown) && Event.current.keyCode == KeyCode.J) {
    		// A step is applied only if it stays within the 290-pixel range: from 280 it moves to
    		// 290, and from 290 it stays.
    		Event.current.Use();
    		if (scrollPosition.y + scrollSpeed <= 710 - 420)
    			scrollPosition.y = scrollPosition.y + scrollSpeed;
    	}

    	
    	// SCROLL UP    	
    	if (Event.current.type.Equals(EventType.KeyDown) && Event.current.keyCode == KeyCode.K) {
    		Event.current.Use();
    		// Mirror of the down case: from 10 it goes to 0, but from 5, after a scrollbar drag,
    		// it stays at 5 because 5 - 10 is below 0.
    		if (scrollPosition.y - scrollSpeed >= 0)
    			scrollPosition.y = scrollPosition.y - scrollSpeed;
    	}
    	

    }
    
    /// <summary>
    /// The slider value is applied to mouse look on every GUI pass, so changes take effect while
    /// the menu is open; saving to User waits for WritePrefs.
    /// </summary>
    public void DisplayMouseSensitivityControl() {
    	
    	GUI.Label (new Rect (20, 20 + 7*(PAD+BUTTON_HEIGHT), 250, BUTTON_HEIGHT), "Mouse Sensitivity", "heading");
    	GUI.Label (new Rect (20, 20 + 8*(PAD+BUTTON_HEIGHT) + PAD + 3, 280, BUTTON_HEIGHT), "-                                          +", "heading");
    	GUI.Label (new Rect (20, 20 + 8*(PAD+BUTTON_HEIGHT) + PAD + 3 + 5, 280, BUTTON_HEIGHT), "_                                                                _");

    	// The range is 3 to 15; sens is both input and output, so the field carries the current
    	// value between passes.
    	sens = GUI.HorizontalSlider (new Rect (29, 20 + 8*(PAD+BUTTON_HEIGHT) + PAD + PAD + PAD, 248, BUTTON_HEIGHT), sens, 3, 15);



    	//-1 left
    	if (Event.current.type.Equals(EventType.KeyDown)) 
    		if (Event.current.keyCode == KeyCode.Minus || Event.current.keyCode == KeyCode.KeypadMinus) {
    		Event.current.Use();
    		// Keys step by 0.125 but stop short of the slider's ends: decreasing needs sens above
    		// 3.125, so 3.125 stays put, while 3.2 drops to 3.075.
    		if (sens > 3 + 0.125f*1)
    			sens = sens - 0.125f;
    	}

    	if (Event.current.type.Equals(EventType.KeyDown)) 
    		if ( Event.current.keyCode == KeyCode.Equals ||  Event.current.keyCode == KeyCode.Plus || Event.current.keyCode == KeyCode.KeypadPlus ) {
    		Event.current.Use();
    		// Likewise, the plus keys stop once sens reaches 14.875; Equals is accepted alongside
    		// Plus.
    		if (sens < 15 - 0.125f*1)
    			sens = sens + 0.125f;
    	}

    	// Written on every pass, even with no change; SetMember converts the float to the member's
    	// own type.
    	SetMember(mouseLook, "sensitivityX", sens);
    	SetMember(mouseLook, "sensitivityY", sens);

    }
    
    /// <summary>
    /// Each toggle follows one pattern: snapshot the value, draw it, flip it if its key is
    /// released, then push it to its consumer and to User only when it differs from the snapshot.
    /// </summary>
    public void DisplayDisplayOptions() {
    	
    	GUI.Label (new Rect (20, 20 + 10*(PAD+BUTTON_HEIGHT) + PAD + PAD, 250, BUTTON_HEIGHT), "Display Options", "heading");

    	GUI.backgroundColor = guiColorGreen;

    	// CLOSED CAPTION
    	tempCaptionToggleVal = captionToggleVal;
    	// Toggle rows step down 30 pixels from y = 20 + 330 + 20 = 370.
    	captionToggleVal = GUI.Toggle(new Rect(20, 20 + 11*(PAD+BUTTON_HEIGHT) + 4*PAD, 200, 1*BUTTON_HEIGHT),  captionToggleVal, " Closed Captioning");

	    	if (Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.O) {
	    		Event.current.Use();
	    		captionToggleVal = !captionToggleVal;
	    	}

	    	if (tempCaptionToggleVal != captionToggleVal) {
				// The new caption setting goes to both the audio player and the User preferences.
				CallMethod(audioPlayer, "SetShowCaptions", captionToggleVal);
				CallMethod(gameObject.GetComponent("User"), "SetClosedCaptions", captionToggleVal);
	    	}

	    GUI.Label (new Rect(20 + 30, 20 + 11*(PAD+BUTTON_HEIGHT) + 4*PAD + 5, 200, 1*BUTTON_HEIGHT), "_");

	    // MODULE INFO
    	tempModuleToggleVal = moduleToggleVal;
    	moduleToggleVal = GUI.Toggle(new Rect(20, 20 + 12*(PAD+BUTTON_HEIGHT) + 4*PAD, 200, 1*BUTTON_HEIGHT),  moduleToggleVal, " Module Information");

	    	if (Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.D) {
	    		Event.current.Use();
	    		moduleToggleVal = !moduleToggleVal;
	    	}

	    	if (tempModuleToggleVal != moduleToggleVal) {
				// Module info is set on the cached component directly rather than through a call
				// by name.
				moduleInfo.SetIsEnabled(moduleToggleVal);
				CallMethod(gameObject.GetComponent("User"), "SetModuleInfo", moduleToggleVal);
	    	}

	   	GUI.Label (new Rect(20 + 35, 20 + 12*(PAD+BUTTON_HEIGHT) + 4*PAD + 5, 200, 1*BUTTON_HEIGHT), "_");

		// QUICK HELP
    	tempQuickHelpToggleVal = quickHelpToggleVal;
    	quickHelpToggleVal = GUI.Toggle(new Rect(20, 20 + 13*(PAD+BUTTON_HEIGHT) + 4*PAD, 200, 1*BUTTON_HEIGHT),  quickHelpToggleVal, " Show QuickHelp at Start");

	    	if (Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.Q) {
	    		Event.current.Use();
	    		quickHelpToggleVal = !quickHelpToggleVal;
	    	}

	    	if (tempQuickHelpToggleVal != quickHelpToggleVal) {
				quickHelp.SetIsEnabled(quickHelpToggleVal);
				CallMethod(gameObject.GetComponent("User"), "SetQuickHelp", quickHelpToggleVal);
	    	}

		GUI.Label (new Rect(20 + 53, 20 + 13*(PAD+BUTTON_HEIGHT) + 4*PAD + 5, 200, 1*BUTTON_HEIGHT), "_");

		// GOOD GRAPHICS
    	tempGoodGraphicsToggleVal = goodGraphicsToggleVal;
    	goodGraphicsToggleVal = GUI.Toggle(new Rect(20, 20 + 14*(PAD+BUTTON_HEIGHT) + 4*PAD, 220, 1*BUTTON_HEIGHT),  goodGraphicsToggleVal, " Improved Graphics (May be slow)");

	    	if (Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.G) {
	    		Event.current.Use();
	    		goodGraphicsToggleVal = !goodGraphicsToggleVal;
	    	}

	    	if (tempGoodGraphicsToggleVal != goodGraphicsToggleVal) {
				// There is no separate User call here because SetGraphicsQuality writes the flag
				// itself.
				SetGraphicsQuality(goodGraphicsToggleVal);
	    	}

	    GUI.Label (new Rect(20 + 77, 20 + 14*(PAD+BUTTON_HEIGHT) + 4*PAD + 5, 200, 1*BUTTON_HEIGHT), "_");

    	GUI.backgroundColor = guiColor;
    }

    /// <summary>
    /// Maps the flag to one of two quality levels and saves it to User, so Start and the toggle
    /// both keep the stored preference in step.
    /// </summary>
    public void SetGraphicsQuality(bool b) {
    	if (b) graphics.SetQualityLevel(QualityLevel.Beautiful);
    	else graphics.SetQualityLevel(QualityLevel.Fastest);
    	CallMethod(gameObject.GetComponent("User"), "SetGoodGraphics", b);
    }

    /// <summary>
    /// Only the sensitivity is written here, since the toggles save themselves as they change; it
    /// is called on close and on abort.
    /// </summary>
    public void WritePrefs(){
		// Set mouse sensitivity on empty game object we'll access from the next mission
		CallMethod(gameObject.GetComponent("User"), "SetMouseSensitivity", sens);
    }
        
    public void  DisplayStats () {
    	GUI.Label (new Rect (20, 20 + 1*(PAD+BUTTON_HEIGHT), 250, BUTTON_HEIGHT), "Mission Status", "heading");
    	// The stats text is rebuilt on every GUI pass.
    	GUI.Label(new Rect(20, 20 + 1*(PAD+BUTTON_HEIGHT) + PAD + BUTTON_HEIGHT, 250, 350), GetStatsString() as string);
    }
    
    public object GetStatsString () {
    	// Remaining oxygen is scaled to a percentage and truncated; for example, 0.756 gives 75.
    	int percent_oxygen = (int) (oxygen.GetRemainingOxygen() * 100);
    	int time_elapsed = oxygen.GetTimeElapsed();
    	// Returned as object and concatenated below, so whatever the state returns is shown
    	// through its string form.
    	object expectedTime =   CallMethod(state, "GetExpectedTime");
    	
   		return "\nCurrent Objective: "+GetCurrentObjective()+"\n\nOxygen Remaining: "+percent_oxygen +" %"+"\n\nTime Elapsed: "+time_elapsed+" s"+"\n\nExpected Time to Complete Mission: "+expectedTime+" s";
    }
    
    public string GetCurrentObjective() {
    	// Returns the description of the first objective whose status is false by ToBool; if every
    	// status is true or the list is empty, the default text stays.
    	object objectives = CallMethod(state, "GetObjectives");
    	string objective = "Objectives Complete";

    	// Length is read by name and unboxed, so objectives must expose an int Length, as arrays
    	// do.
    	for (int i = 0; i < (int) GetMember(objectives, "Length"); i++) {
    		if (!ToBool(GetItem(GetItem(objectives, i), "status"))) {
    			objective = GetItem(GetItem(objectives, i), "description") as string;
    			break;
    		}
    	}

		return objective;
   	}
    
    public void  ToggleMenu () {
    	
    	clickSound.Play();
    	
    	// Mouse look is disabled while the menu shows, and the time-scale line below maps 1 to 0
    	// and 0 to 1, pausing on open and resuming on close; each change inverts the current state
    	// rather than deriving it from showMenu.
    	SetMember(mouseLook, "enabled", ! ToBool(GetMember(mouseLook, "enabled")));
    	
    	// Pause or resume the game.
    	Time.timeScale = Time.timeScale * - 1 + 1;
    	
    	showMenu = ! showMenu;
    	
    	// Tested after the flip, so preferences are written when the menu closes.
    	if (!showMenu)
    		WritePrefs();
    	
    	// Tell state to toggle the interface display
    	CallMethod(state, "ToggleInterfaceDisplay");
    	Screen.lockCursor = ! Screen.lockCursor;
    
    	// Receives the new visibility after the cursor and interface have been switched.
    	CallMethod(state, "SetEscMenuActive", showMenu);
    }

    // Late-bound helpers for components whose types are looked up by name

    static object CallMethod(object target, string name, params object[] args) {
    	// Picks the first public method with this name and argument count; argument types are not
    	// compared, and MissingMethodException is thrown when nothing matches.
    	foreach (MethodInfo method in target.GetType().GetMethods()) {
    		if (method.Name == name && method.GetParameters().Length == args.Length)
    			return method.Invoke(target, args);
    	}
    	throw new MissingMethodException(target.GetType().Name, name);
    }

    /// <summary>
    /// Looks for a property first, then a public field; a name matching neither leaves GetField
    /// returning null, and the GetValue call then fails.
    /// </summary>
    static object GetMember(object target, string name) {
    	PropertyInfo property = target.GetType().GetProperty(name);
    	if (property != null)
    		return property.GetValue(target, null);
    	return target.GetType().GetField(name).GetValue(target);
    }

    static void SetMember(object target, string name, object value) {
    	PropertyInfo property = target.GetType().GetProperty(name);
    	if (property != null) {
    		// Coerce lets callers pass, for example, a double or an int where the member is a
    		// float.
    		property.SetValue(target, Coerce(value, property.PropertyType), null);
    		return;
    	}
    	FieldInfo field = target.GetType().GetField(name);
    	field.SetValue(target, Coerce(value, field.FieldType));
    }

    static object Coerce(object value, Type type) {
    	// Converts only IConvertible values that are not already of the type, so int 10 becomes
    	// 10f for a float; null and matching values pass through unchanged.
    	if (value != null && !type.IsInstanceOfType(value) && value is IConvertible)
    		return Convert.ChangeType(value, type);
    	return value;
    }

    static object GetItem(object target, object key) {
    	IList list = target as IList;
    	// Lists need an int key; other keys fall through to dictionary lookup, then to the Item
    	// property, the default name of a C# indexer.
    	if (list != null && key is int)
    		return list[(int) key];
    	IDictionary dictionary = target as IDictionary;
    	if (dictionary != null)
    		return dictionary[key];
    	PropertyInfo indexer = target.GetType().GetProperty("Item");
    	return indexer.GetValue(target, new object[]{key});
    }

    static bool ToBool(object value) {
    	// Null is false, a bool is itself, any string is true even when empty, a number is true
    	// unless zero, and any other object is true.
    	if (value == null) return false;
    	if (value is bool) return (bool) value;
    	if (value is string) return true;
    	if (value is IConvertible) return Convert.ToDouble(value) != 0;
    	return true;
    }
}
