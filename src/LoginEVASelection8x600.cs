/*
 * Draws a Unity immediate-mode login screen and mission picker inside a centered 720 by 520 group,
 * redrawn on every OnGUI call. While the sibling User component reports no login, it shows a logo,
 * a clickable intro image and a two-step form: first a username field, then a confirm step that
 * calls User.Authenticate. Once logged in, it shows the user's stats with a log-out button and
 * starts ShowEVASelection, which lists four spacewalks and loads the matching Station scene.
 * Shared fields carry the state between calls: displayIntro switches between intro and form, an
 * empty username selects the first form step, and selectionGridInt picks the scene.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Makes Unity add a User component alongside this one, so the GetComponent call in Start has one
/// to find.
/// </summary>
[RequireComponent(typeof(User))]
public class LoginEVASelection8x600 : MonoBehaviour {

	public AudioSource clickSound;

	private Color guiColor;
	private Color guiColorDim;
	private Color guiColorAttn;
	private object guiSkin;

	public Texture sts119Title;

	public bool displayIntro = true;
	public int TITLE_BUTTON_W = 450;
	public int TITLE_BUTTON_H = 150;
	public Texture introTextImg;

	public Texture lorvavexLogo;
	public int LOGO_W = 128;

	private User user;
	/// <summary>
	/// These object fields always hold strings and are cast at each use. Username also drives the
	/// login step: empty means a name is still being asked for.
	/// </summary>
	private object username;
	private object password;
	private object input;
	private object msg;
	private object userMsg;
	
	private bool loading = false;
	private int levelStreamProgress;
	private int selectionGridInt = 0;
	/// <summary>
	/// Four empty captions give the selection grid four rows with no text of their own. The mission
	/// names are drawn by separate labels on top of the grid.
	/// </summary>
	private string[] labels = new string[] { "", "", "", "" };

	private int BUTTON_WIDTH = 100;
	private int BUTTON_HEIGHT = 25;
	private int TEXTFIELD_WIDTH = 250;
	private int PAD = 5;
	private int GROUP_WIDTH = 720;
	private int GROUP_HEIGHT = 520;
	/// <summary>
	/// Set in the constructor as BUTTON_HEIGHT plus PAD, 25 + 5 = 30. Field initializers have
	/// already run by the time the constructor body does.
	/// </summary>
	private int VL_OFFSET;

	public LoginEVASelection8x600() {

		VL_OFFSET = BUTTON_HEIGHT+PAD;
	}

	public void Start () {

		user = (User)gameObject.GetComponent(typeof(User));
		// Must run before username is read from User, because Clear blanks username.
		Clear();
		
		username = user.Username();
		// A session that is already logged in skips the intro.
		if (user.LoggedIn())
			displayIntro = false;
		

		guiColor		= new Color( 1, 1, 1, 1);
		guiColorDim		= new Color( 0.6f, 0.6f, 0.6f, 1);
		guiColorAttn	= new Color( 1, 0, 0, 1 );

		// Loaded once here and cast to GUISkin in every OnGUI call.
		guiSkin = Resources.Load("StationSkin");
	}

	public void Clear() {

		password	= "";
		username	= "";
		input		= "";
		msg			= "Enter Username";

	}

	public void OnGUI() {
		
		GUI.skin = (GUISkin)guiSkin;
		
		// The backdrop box is 40 px wider and taller than the group, leaving a 20 px margin on
		// each side. It is drawn only once the intro is hidden.
		if (!displayIntro)
			GUI.Box( new Rect(Screen.width/2 - (GROUP_WIDTH+40)/2, Screen.height/2 - (GROUP_HEIGHT+40)/2, GROUP_WIDTH+40, GROUP_HEIGHT+40), "" );

		GUI.BeginGroup( new Rect(Screen.width/2 - GROUP_WIDTH/2, Screen.height/2 - GROUP_HEIGHT/2, GROUP_WIDTH, GROUP_HEIGHT) );

		if (!user.LoggedIn()) {
			ShowLORVAVEXLogo();
			ShowIntroScreen();
			ShowLogin();
		} else {
			ShowUserDetail();
			// StartCoroutine runs the iterator body at once, up to its first yield, so its GUI
			// calls land inside this OnGUI pass. A new coroutine is started on each OnGUI call.
			StartCoroutine(ShowEVASelection());
		}
			
		GUI.EndGroup();
	}

	public void ShowIntroScreen() {

		if (displayIntro) {
			// Releasing any key also dismisses the intro.
			if (	GUI.Button(new Rect(0, 0, TITLE_BUTTON_W, TITLE_BUTTON_H), introTextImg, "label")				  ||
					(Event.current.type.Equals(EventType.KeyUp)))									{

				// Consuming the event stops ShowLogin from reacting to the same key release.
				// ShowLogin runs later in this same pass, now that displayIntro is false.
				Event.current.Use();
				clickSound.Play();
				displayIntro = false;
			}
			// An invisible button covering the whole group, so a click anywhere dismisses the
			// intro.
			if (GUI.Button(new Rect(0, 0, GROUP_WIDTH, GROUP_HEIGHT), "", "label")) {
				clickSound.Play();
				displayIntro = false;
			}
		}
	}

	public void ShowLORVAVEXLogo() {

		GUI.Label( new Rect(GROUP_WIDTH - LOGO_W - 10, 10, LOGO_W, LOGO_W), lorvavexLogo );
	}

	public void GetUsername() {

		GUI.SetNextControlName("username");
		// The y position works out to 50+30+25+5+25+5+25 = 165, and input is capped at 20
		// characters. Focus is forced back to the field on every call.
		input = GUI.TextField( new Rect(20, 50+VL_OFFSET+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT, TEXTFIELD_WIDTH, BUTTON_HEIGHT), (string)input, 20 );
		GUI.FocusControl ("username");
		
		// An empty name, or one containing a dot, gets a dimmed Enter button whose click is
		// ignored. In that state only Escape is handled.
		if (Equals(input, "") || ((string)input).Contains(".")) {

			GUI.color = guiColorDim;
			GUI.Button( new Rect(TEXTFIELD_WIDTH+20-BUTTON_WIDTH, 50+VL_OFFSET+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT+PAD, BUTTON_WIDTH, BUTTON_HEIGHT), "Enter");
			GUI.color = guiColor;

			if ( Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.Escape) {
				Event.current.Use();		
				clickSound.Play();
				displayIntro = true;	
			}

		} else {
		
			GUI.backgroundColor = guiColorAttn; 

			// x = 250+20-100 = 170, which right-aligns the button with the text field's right edge
			// at 270; y = 200. Return and keypad Enter also submit.
			if(	GUI.Button( new Rect(TEXTFIELD_WIDTH+20-BUTTON_WIDTH, 50+VL_OFFSET+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT+PAD, BUTTON_WIDTH, BUTTON_HEIGHT), "Enter") || 
					(Event.current.type.Equals(EventType.KeyUp) && (Event.current.keyCode == KeyCode.Return || Event.current.keyCode == KeyCode.KeypadEnter)))	{
				
				username = input;
				input = "";

				// Picks the caption for the next step. GetPassword compares userMsg to these exact
				// strings to decide which shortcut key is live.
				if (user.UsernameExists(username)) {
					msg = "Welcome Back!";
					userMsg = "Log In";
				} else {
					msg = "Create New User?";
					userMsg = "Create User";
				}
				
				Event.current.Use();		
				clickSound.Play();
				
			} else if (Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.Escape) {

				input = "";
				displayIntro = true;	
				Event.current.Use();		
				clickSound.Play();			
			}

			// An underscore drawn over the button caption at a hand-tuned x offset. It needs
			// retuning if the caption or skin changes.
			GUI.Label( new Rect( TEXTFIELD_WIDTH+20-BUTTON_WIDTH+36, 55+VL_OFFSET+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT+PAD, BUTTON_WIDTH, BUTTON_HEIGHT), "____");
			GUI.backgroundColor = guiColor;
		}
	}

	public void GetPassword() {
	
		// The chosen name is shown in the same rect the text field used.
		GUI.Label( new Rect(20, 50+VL_OFFSET+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT, TEXTFIELD_WIDTH, BUTTON_HEIGHT), (string)username );
		GUI.backgroundColor = guiColorAttn;

		// Back sits at y = 235, just under the confirm button, and the B key does the same. Clear
		// empties username, so the next pass returns to GetUsername.
		if(	GUI.Button(new Rect(TEXTFIELD_WIDTH+20-BUTTON_WIDTH, 50+VL_OFFSET+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT+PAD+PAD, BUTTON_WIDTH, BUTTON_HEIGHT), "Back")	 		|| 
				(Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.B)) {

			Clear();
			Event.current.Use();
			clickSound.Play();
		}

		GUI.Label( new Rect( TEXTFIELD_WIDTH+20-BUTTON_WIDTH+38, 55+VL_OFFSET+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT+PAD+PAD, BUTTON_WIDTH, BUTTON_HEIGHT), "_");
		GUI.backgroundColor = guiColor;

		GUI.backgroundColor = guiColorAttn;

		// L works only while the caption reads Log In, and C only while it reads Create User.
		// Either path calls Authenticate with the username alone; no password is read.
		if(	GUI.Button(new Rect(TEXTFIELD_WIDTH+20-BUTTON_WIDTH, 50+VL_OFFSET+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT+PAD, BUTTON_WIDTH, BUTTON_HEIGHT), (string)userMsg) 	|| 
				(Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.L && Equals(userMsg, "Log In")) 	||
				(Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.C && Equals(userMsg, "Create User"))) {

			Event.current.Use();
			clickSound.Play();
			user.Authenticate(username);
		}

		if (Equals(userMsg, "Log In"))
			GUI.Label( new Rect( TEXTFIELD_WIDTH+20-BUTTON_WIDTH+31, 55+VL_OFFSET+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT+PAD, BUTTON_WIDTH, BUTTON_HEIGHT), "_");
		else
			GUI.Label( new Rect( TEXTFIELD_WIDTH+20-BUTTON_WIDTH+18, 55+VL_OFFSET+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT+PAD, BUTTON_WIDTH, BUTTON_HEIGHT), "_");

		GUI.backgroundColor = guiColor;		
	}

	public void ShowLogin() {

		if (!displayIntro) {

			GUI.Label( new Rect(0, 0, 450, 150), sts119Title);

			if (Equals(username, ""))
				GetUsername();
			else
				GetPassword();

			// The message sits at y = 20+5+25+5+25+5+25+30 = 140, just above the name field at
			// 165.
			GUI.Label( new Rect(20, 20+PAD+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT+PAD+BUTTON_HEIGHT+VL_OFFSET, 150, 2*BUTTON_HEIGHT), (string)msg);

		}

	}

	public void ShowUserDetail () {
		
		GUI.Label(new Rect(20, 20, TEXTFIELD_WIDTH, BUTTON_HEIGHT), (string)username, "heading");
		GUI.Box(new Rect(20, 20+BUTTON_HEIGHT, TEXTFIELD_WIDTH, 420), "");
		GUI.Label(new Rect(20+PAD, 20+BUTTON_HEIGHT+PAD, TEXTFIELD_WIDTH-2*PAD, 420-2*PAD), user.PrintStats());
		
		GUI.backgroundColor = guiColorAttn;
		// The L key logs out here. GetPassword's L shortcut cannot clash with it, because that
		// method runs only while logged out. Clear runs before LogOut so the next pass starts at
		// an empty username step.
		if(	GUI.Button(new Rect(TEXTFIELD_WIDTH+20-BUTTON_WIDTH, 20+BUTTON_HEIGHT+PAD+420+PAD, BUTTON_WIDTH, BUTTON_HEIGHT), "Log Out") 	||
				(Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.L)) {

			Event.current.Use();
			clickSound.Play();

			Clear();
			user.LogOut();
		}

		GUI.Label( new Rect(TEXTFIELD_WIDTH+20-BUTTON_WIDTH+29, 25+BUTTON_HEIGHT+PAD+420+PAD, BUTTON_WIDTH, BUTTON_HEIGHT), "_");
		GUI.backgroundColor = guiColor;
	}

	public IEnumerator ShowEVASelection() {

		GUI.Label(new Rect(TEXTFIELD_WIDTH+20+BUTTON_WIDTH, 20, 250, BUTTON_HEIGHT), "Select a Mission", "heading");
		GUI.Box(new Rect(TEXTFIELD_WIDTH+20+BUTTON_WIDTH, 20+BUTTON_HEIGHT, 330, 420), "");

		GUI.backgroundColor = guiColorAttn;						
		// The grid has one column, and its index 0 to 3 matches the four rows and the switch cases
		// below.
		selectionGridInt = GUI.SelectionGrid (new Rect(TEXTFIELD_WIDTH+20+BUTTON_WIDTH+PAD+PAD, 20+BUTTON_HEIGHT+PAD+20+5, 300, 385), selectionGridInt, labels, 1,"toggle-large");
		GUI.backgroundColor = guiColor;

		// Number keys 1 to 4, on the main row or the keypad, select the matching grid row.
		if (Event.current.type.Equals(EventType.KeyUp)) if (Event.current.keyCode == KeyCode.Alpha1 || Event.current.keyCode == KeyCode.Keypad1) { selectionGridInt = 0; Event.current.Use(); }
		if (Event.current.type.Equals(EventType.KeyUp)) if (Event.current.keyCode == KeyCode.Alpha2 || Event.current.keyCode == KeyCode.Keypad2) { selectionGridInt = 1; Event.current.Use(); }
		if (Event.current.type.Equals(EventType.KeyUp)) if (Event.current.keyCode == KeyCode.Alpha3 || Event.current.keyCode == KeyCode.Keypad3) { selectionGridInt = 2; Event.current.Use(); }
		if (Event.current.type.Equals(EventType.KeyUp)) if (Event.current.keyCode == KeyCode.Alpha4 || Event.current.keyCode == KeyCode.Keypad4) { selectionGridInt = 3; Event.current.Use(); }

		GUI.Label(new Rect(TEXTFIELD_WIDTH+20+BUTTON_WIDTH+30+PAD+PAD, 20+BUTTON_HEIGHT+PAD+30, 300, 365-BUTTON_HEIGHT+16), "Spacewalk 1 \n\n\n\n" +
																													 "Spacewalk 2 \n\n\n\n" +
																													 "Spacewalk 3 \n\n\n\n" +
																													 "Spacewalk 4", "heading");

		GUI.Label(new Rect(TEXTFIELD_WIDTH+20+BUTTON_WIDTH+30+PAD+92+PAD, 20+BUTTON_HEIGHT+PAD+20+BUTTON_HEIGHT-19+8, 300, 385), "_\n\n\n\n" +
																					 					  "_\n\n\n\n" +
																					 					  "_\n\n\n\n" +
																					 					  "_", "heading");

		GUI.Label(new Rect(TEXTFIELD_WIDTH+20+BUTTON_WIDTH+30+PAD, 20+BUTTON_HEIGHT+PAD+20+BUTTON_HEIGHT+9, 300, 280), "\tInstall the S6 Truss");
		GUI.Label(new Rect(TEXTFIELD_WIDTH+20+BUTTON_WIDTH+30+PAD, 20+BUTTON_HEIGHT+PAD+20+BUTTON_HEIGHT+24, 300, 280), "\tDifficulty:");
		GUI.Label(new Rect(TEXTFIELD_WIDTH+20+BUTTON_WIDTH+30+PAD+75, 20+BUTTON_HEIGHT+PAD+20+BUTTON_HEIGHT+24, 300, 280), "▪▪▪▪", "heading");
		
		GUI.Label(new Rect(TEXTFIELD_WIDTH+20+BUTTON_WIDTH+30+PAD, 20+BUTTON_HEIGHT+PAD+20+BUTTON_HEIGHT+85, 300, 280), "\tUnfurl the S6 Solar Arrays");
		GUI.Label(new Rect(TEXTFIELD_WIDTH+20+BUTTON_WIDTH+30+PAD, 20+BUTTON_HEIGHT+PAD+20+BUTTON_HEIGHT+100, 300, 280), "\tDifficulty:");
		GUI.Label(new Rect(TEXTFIELD_WIDTH+20+BUTTON_WIDTH+30+PAD+75, 20+BUTTON_HEIGHT+PAD+20+BUTTON_HEIGHT+100, 300, 280), "▪▪▪▫", "heading");
		
		GUI.Label(new Rect(TEXTFIELD_WIDTH+20+BUTTON_WIDTH+30+PAD, 20+BUTTON_HEIGHT+PAD+20+BUTTON_HEIGHT+161, 300, 280), "\tRetrieve Your Tools!");
		GUI.Label(new Rect(TEXTFIELD_WIDTH+20+BUTTON_WIDTH+30+PAD, 20+BUTTON_HEIGHT+PAD+20+BUTTON_HEIGHT+176, 300, 280), "\tDifficulty:");
		GUI.Label(new Rect(TEXTFIELD_WIDTH+20+BUTTON_WIDTH+30+PAD+75, 20+BUTTON_HEIGHT+PAD+20+BUTTON_HEIGHT+176, 300, 280), "▪▪▫▫", "heading");
		
		GUI.Label(new Rect(TEXTFIELD_WIDTH+20+BUTTON_WIDTH+30+PAD, 20+BUTTON_HEIGHT+PAD+20+BUTTON_HEIGHT+237, 300, 280), "\tRepair the Torn Solar Array");
		GUI.Label(new Rect(TEXTFIELD_WIDTH+20+BUTTON_WIDTH+30+PAD, 20+BUTTON_HEIGHT+PAD+20+BUTTON_HEIGHT+252, 300, 280), "\tDifficulty:");
		GUI.Label(new Rect(TEXTFIELD_WIDTH+20+BUTTON_WIDTH+30+PAD+75, 20+BUTTON_HEIGHT+PAD+20+BUTTON_HEIGHT+252, 300, 280), "▪▪▪▫", "heading");

		// This check applies only to web player builds. The level index is selectionGridInt + 1,
		// so grid row 0 checks level 1.
		if (Application.platform == RuntimePlatform.OSXWebPlayer || (Application.platform == RuntimePlatform.WindowsWebPlayer)) 
			if (!Application.CanStreamedLevelBeLoaded(selectionGridInt + 1  )) {
				// The button shows the value stored on the previous pass, because the field is
				// updated after drawing; a stream progress of 0.42 becomes 42. The yield break
				// below skips the Start button until the level can load.
				GUI.Button(new Rect(700-BUTTON_WIDTH, 20+BUTTON_HEIGHT+PAD+420+PAD, BUTTON_WIDTH, BUTTON_HEIGHT), levelStreamProgress+" %");		
				levelStreamProgress = (int)(Application.GetStreamProgressForLevel(selectionGridInt + 1) * 100);
				GUI.Label(new Rect(TEXTFIELD_WIDTH+20+BUTTON_WIDTH, 20+BUTTON_HEIGHT+PAD+420+PAD+PAD-3, BUTTON_WIDTH*2, BUTTON_HEIGHT), "PREPARING MISSION", "heading");
				yield break;
			}
		
		GUI.backgroundColor = guiColorAttn;

		// Start fires from the button or the S key, and only while logged in.
		if (user.LoggedIn() && 																						
			(GUI.Button(new Rect(700-BUTTON_WIDTH, 20+BUTTON_HEIGHT+PAD+420+PAD, BUTTON_WIDTH, BUTTON_HEIGHT), "Start") ||
			(Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.S))) {
			
			Event.current.Use();
			clickSound.Play();
			// After StayLoggedIn, the coroutine waits 0.1 s before loading the scene.
			user.StayLoggedIn();
			yield return new WaitForSeconds(0.1f);
			
			// Grid rows 0 to 3 map to scenes Station_1 to Station_4. Any other value loads nothing
			// and leaves loading false.
			switch (selectionGridInt) {
				
				case 0:
					loading = true;
					Application.LoadLevel("Station_1");
				break;
				
				case 1:
					loading = true;
					Application.LoadLevel("Station_2");
				break;
				
				case 2:
					loading = true;
					Application.LoadLevel("Station_3");
				break;

				case 3:
					loading = true;
					Application.LoadLevel("Station_4");
				break;
			}
			// Past the wait this runs outside OnGUI, where GUI calls are not allowed.
			yield break;
		}
		
		GUI.Label( new Rect(700-BUTTON_WIDTH+37, 25+BUTTON_HEIGHT+PAD+420+PAD, BUTTON_WIDTH, BUTTON_HEIGHT), "_");
		
		GUI.backgroundColor = guiColor;

		// Loading becomes true only after the wait, so this label shows in later passes, while the
		// new scene is still loading.
		if (loading) {
			GUI.color = guiColorAttn;
			GUI.Label(new Rect(TEXTFIELD_WIDTH+20+BUTTON_WIDTH, 20+BUTTON_HEIGHT+PAD+420+PAD+PAD-3, BUTTON_WIDTH*2, BUTTON_HEIGHT), "LOADING MISSION ...", "heading");
			GUI.color = guiColor;
		}

	}

	public void Main () { }
}
