/*
 * Plays mission-control voice lines one at a time and shows their captions. Each line is a pair of
 * public fields: an AudioClip named "s" plus the line name, and a caption string named "c" plus
 * the same name. AssignClip finds the pair by reflection from the name passed to Play. A request
 * that arrives while a clip is playing is retried by a coroutine after that clip ends, and OnGUI
 * draws the caption until the clip's length has passed.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class AudioPlayer3 : MonoBehaviour
{

    public AudioClip sCapcom19;
    public string cCapcom19 = "This is Mission Control, you are cleared to leave the airlock.";

    public AudioClip sCapcom20;
    public string cCapcom20 = "That was a good effort. Take a break and we'll try again.";

    public AudioClip sCapcom21;
    public string cCapcom21 = "Astronaut, you're running out of oxygen.";

    public AudioClip sCapcom47;
    public string cCapcom47 = "Astronaut, you have a quarter tank of oxygen left.";

    public AudioClip sCapcom48;
    public string cCapcom48 = "You should probably start heading back to the airlock.";

    public AudioClip sCapcom1;
    public string cCapcom1 = "Your tools are floating all around the station.";

    public AudioClip sCapcom2;
    public string cCapcom2 = "You should be able to see them on your map as yellow dots.";

    public AudioClip sCapcom3;
    public string cCapcom3 = "Grab as many tools as quickly as you can.";

    public AudioClip sCapcom4;
    public string cCapcom4 = "But save enough oxygen to make it back to the airlock.";

    public AudioClip sCapcom49;
    public string cCapcom49 = "Aha! You found a grease gun.";

    public AudioClip sCapcom50;
    public string cCapcom50 = "Good work, you got a ratchet.";

    public AudioClip sCapcom51;
    public string cCapcom51 = "Nice job, you've secured a hammer.";

    public AudioClip sCapcom52;
    public string cCapcom52 = "You picked up a wrench.";

    public AudioClip sCapcom53;
    public string cCapcom53 = "Way to go. You found a helmet.";

    public AudioClip sCapcom54;
    public string cCapcom54 = "Excellent. You recovered a tether.";
    
    public AudioClip sCapcom55;
    public string cCapcom55 = "Great! You found an infrared camera.";
    
    public AudioClip sCapcom56;
	public string cCapcom56 = "That looks like a Pistol Grip Tool.";
	
	public AudioClip sCapcom57;
    public string cCapcom57 = "You picked up a Measurement Tool.";
    
    public AudioClip sCapcom8;
    public string cCapcom8 = "Press the ESC key for help.";
    
    public AudioClip sCapcom106;
    public string cCapcom106 = "Good. You made it back. Great job out there.";
    
	/// <summary>
	/// Time.time when the current clip started. It is used both to delay queued lines and to time
	/// out the caption.
	/// </summary>
	private float t;

	private object ShowCaptions;
	
	private string cMsg="";
	private bool cOn=false;
	private bool display=true;
	private object guiSkin;

    // Use this for initialization
    public void Start()
    {
		guiSkin = Resources.Load("StationSkin");
		ShowCaptions = ((User) gameObject.GetComponent("User"))
			.GetClosedCaptions();
    }

    /// <summary>
    /// For example, Play("Capcom19") loads sCapcom19 and cCapcom19. The caption shows only when the
    /// closed-caption setting is true, except for Capcom8, which is always captioned.
    /// </summary>
    public void Play(object n)
    {
		if (!audio.isPlaying) {
		    AssignClip(n);
			t = Time.time;
			audio.Play();
	        if ((bool)ShowCaptions || "Capcom8".Equals(n))
	        {
	            if (cMsg != null && cMsg != "")
	                Caption();
	        }
		} else
		    StartCoroutine(DelayPlay(n, Time.time-t));
    }

	public IEnumerator DelayPlay(object n, object dt) {
	    // Waits out the rest of the playing clip plus half a second: a 4 s clip with 1.5 s elapsed
	    // gives a 3 s wait. Play checks again afterwards, so the line is deferred again if another
	    // clip has started.
	    yield return new WaitForSeconds(audio.clip.length - (float)dt + 0.5f);
		Play(n);
	} 

    public void AssignClip(object n)
    {
		// GetField returns null for a name with no matching field, and the GetValue call then
		// throws.
		audio.clip = (AudioClip) GetType().GetField("s"+n).GetValue(this);
		cMsg = (string) GetType().GetField("c"+n).GetValue(this);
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
		if(cOn && display){
			GUI.skin = (GUISkin)guiSkin;
			// Allows 8 pixels per character and centres the box horizontally, so a 40-character
			// caption gets a 320-pixel box 75 pixels from the top.
			int w = cMsg.Length * 8;
			GUI.Box( new Rect(Screen.width/2-w/2,75,w,50), "\n" + cMsg);
			float dt = Time.time - t;
			if(dt > audio.clip.length)
				cOn=false;
		}
    }
	
    public void ToggleDisplay()
    {
    	// Leaves cOn unchanged, so a caption that is still running reappears when the display is
    	// switched back on.
    	display = !display;
    }
}
