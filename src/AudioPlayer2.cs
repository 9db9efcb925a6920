/*
 * Plays capcom voice clips one at a time on this object's audio source and shows a matching
 * caption. Callers name a clip by suffix, such as "Capcom10", and AssignClip finds the fields with
 * the s and c prefixes by reflection. If a clip is already playing, Play reschedules itself
 * through DelayPlay until the source is free. OnGUI draws the caption until the clip's length has
 * passed since the start time t.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AudioPlayer2 : MonoBehaviour {
	
	/* Files */
	//GC_Capcom9_make_your_way_to_s6
	//GC_Capcom10_youre_getting_close_to_s6
	//GC_Capcom12_task_1_complete
	//GC_Capcom13_now_do_the_other_one
	//GC_Capcom14_task_2_complete
	//GC_Capcom16_arrived_task_1
	//GC_Capcom17_arrived_task_2
	//GC_Capcom18_good_work_task_complete
	//GC_Capcom101_your_oxygen_level_is_low_you_need_to_head_back_now
	//GC_Capcom80_press_x_to_jettison_the_handle
	//GC_Capcom81_grab_this_handle
	//GC_Capcom82_release_the_handle
	//GC_Capcom19_cleared_to_leave_airlock
	//GC_Capcom20_try_again_later
	//GC_Capcom21_astronaut_your_oxygen_is_almost_gone_return_to_safety
	//GC_Capcom22_begin_enteringexiting_the_airlock
	//Audio_Press-Esc-For-Help-(2)
	//Audio_Capcom11_we_need_you_to_take_them_off_so
	//Audio_Capcom100_if_you_are_lost_press-z
	//Audio_Capcom42_get_back_to_the_truss
	
	//audio clips arranged by playback order
	public AudioClip sCapcom9;
	/// <summary>
	/// Each s field is paired with a c field holding its caption, and both must share the suffix
	/// that callers pass to Play.
	/// </summary>
	public string cCapcom9 = "Make your way toward truss section S6.";
	public AudioClip sCapcom10;
	public string cCapcom10 = "You're getting close. You're looking for two blue restraints.";
	public AudioClip sCapcom11;
	public string cCapcom11 = "We need you to take them off so we can unfurl the solar arrays.";
	public AudioClip sCapcom12;
	public string cCapcom12 = "Good work. Now grab that cinch.";
	public AudioClip sCapcom13;
	public string cCapcom13 = "Head over to the other one while we unfurl this solar array.";
	public AudioClip sCapcom14;
	public string cCapcom14 = "OK. The array is free. Grab the cinch and we'll handle it from there.";
	public AudioClip sCapcom16;
	public string cCapcom16 = "Looks like you found one. Use your hands to undo the cinch.";
	public AudioClip sCapcom17;
	public string cCapcom17 = "OK, you're in position. Release the cinch.";
	public AudioClip sCapcom18;
	public string cCapcom18 = "That was some nice work, Astronaut. Come back after the array has unfurled.";
	public AudioClip sCapcom101;
	/// <summary>
	/// An empty caption makes Play skip the caption box for that clip.
	/// </summary>
	public string cCapcom101 = "";
	public AudioClip sCapcom80;
	public string cCapcom80 = "";
	public AudioClip sCapcom81;
	public string cCapcom81 = "";
	public AudioClip sCapcom82;
	public string cCapcom82 = "";
	public AudioClip sCapcom19;
	public string cCapcom19 = "This is Mission Control, you are cleared to leave the airlock.";
	public AudioClip sCapcom20;
	public string cCapcom20 = "That was a good effort. Take a break and we'll try again.";
	public AudioClip sCapcom21;
	public string cCapcom21 = "Astronaut, you're running out of oxygen.";
	public AudioClip sCapcom22;
	public string cCapcom22 = "Make your way out of the airlock and head up toward the truss sections.";
	public AudioClip sCapcom42;
	public string cCapcom42 = "You're drifting, Astronaut! You need to get back to the work area.";
	public AudioClip sCapcom100;
	public string cCapcom100 = "Press Z to stabilize yourself, then use your minimap to find your way back.";
	public AudioClip sCapcom8;
	public string cCapcom8 = "Press the ESC key for help.";
	public AudioClip sCapcom23;
	public string cCapcom23 = "Astronaut, use your hands for this task.";
	/// <summary>
	/// Time.time when the current clip started, which DelayPlay and OnGUI both measure elapsed time
	/// from.
	/// </summary>
	private float t;
	private object ShowCaptions;
	private string cMsg = "";
	private bool cOn = false;
	private bool display = true;
	
	private object guiSkin;
	
	// Use this for initialization
	public void Start () {
		guiSkin = Resources.Load("StationSkin");
		// Captions start from the User component's closed-caption setting, and SetShowCaptions can
		// replace this later.
		ShowCaptions = ((User)gameObject.GetComponent("User")).GetClosedCaptions();
	}
	
	// Play a capcom audio file. Only if there's not a capcom file already playing
	public void Play (object n)
	{
		if (!audio.isPlaying) {
			AssignClip(n);
			t = Time.time;
			audio.Play();
			// Capcom8 gets its caption even when captions are off.
			if (System.Convert.ToBoolean(ShowCaptions) || object.Equals(n, "Capcom8"))
				if (cMsg != null && cMsg != "") Caption();
		}
		else
			StartCoroutine(DelayPlay(n, Time.time - t));
	}

	public IEnumerator DelayPlay (object n, object dt)
	{
		// Waits for the rest of the current clip plus half a second, so a 4 s clip started 1.5 s
		// ago gives 3 s, then calls Play again, which queues once more if another clip has taken
		// the source.
		yield return new WaitForSeconds(audio.clip.length - System.Convert.ToSingle(dt) + 0.5f);
		Play(n);
	}

	public void AssignClip (object n)
	{
		// A suffix with no matching field makes GetField return null, and this line throws.
		audio.clip = (AudioClip)GetType().GetField("s" + n).GetValue(this);
		cMsg = (string)GetType().GetField("c" + n).GetValue(this);
	}
	
	public void Caption()
	{
		cOn = true;
	}

	public void SetShowCaptions(object v)
	{
		ShowCaptions = v;
	}

	public void OnGUI()
	{	
		if (cOn && display)
		{
			GUI.skin = guiSkin as GUISkin;
			// Width is 8 pixels per character and the box is centred, so a 40-character caption
			// gives a 320-pixel box starting 160 pixels left of centre.
			int w = cMsg.Length * 8;
			GUI.Box (new Rect(Screen.width/2-w/2, 75, w, 50), "\n" + cMsg);
			float dt = Time.time - t;
			// Hides the caption once the clip's length has passed, while ToggleDisplay only stops
			// the drawing and leaves cOn set.
			if (dt > audio.clip.length) cOn = false;
		}
	}
	
	public void ToggleDisplay()
	{
		display = !display;	
	}
}
