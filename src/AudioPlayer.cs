using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the mission-control lines that every mission shares; each name N pairs a clip field sN
/// with a caption field cN.
/// </summary>
[System.Serializable]
public class AudioPlayer : MonoBehaviour
{
	public AudioClip sCapcom19;
	public string cCapcom19 = "This is Mission Control, you are cleared to leave the airlock.";
	public AudioClip sCapcom20;
	public string cCapcom20 = "That was a good effort. Take a break and we'll try again.";
	public AudioClip sCapcom21;
	public string cCapcom21 = "Astronaut, you're running out of oxygen.";
	public AudioClip sCapcom8;
	public string cCapcom8 = "Press the ESC key for help.";
	
	private float t;
	private bool ShowCaptions = false;
	private string cMsg = "";
	private bool cOn = false;
	private bool display = true;
	private object guiSkin;
	
	public void Start ()
	{
		guiSkin = Resources.Load ("StationSkin");
		ShowCaptions = gameObject.GetComponent<User> ().GetClosedCaptions ();
	}
	
	// Plays the line at once, or after the one that is playing.
	public void Play (object n)
	{
		if (!audio.isPlaying)
		{
			AssignClip (n);
			t = Time.time;
			audio.Play ();
			if (ShowCaptions || object.Equals (n, "Capcom8"))
				if (cMsg != null && cMsg != "") Caption ();
		}
		else
			StartCoroutine (DelayPlay (n, Time.time - t));
	}
	
	public IEnumerator DelayPlay (object n, object dt)
	{
		yield return new WaitForSeconds (audio.clip.length - System.Convert.ToSingle (dt) + 0.5f);
		Play (n);
	}
	
	public void AssignClip (object n)
	{
		audio.clip = (AudioClip)GetType ().GetField ("s" + n).GetValue (this);
		cMsg = (string)GetType ().GetField ("c" + n).GetValue (this);
	}
	
	public void Caption ()
	{
		cOn = true;
	}
	
	public void SetShowCaptions (object v)
	{
		ShowCaptions = System.Convert.ToBoolean (v);
	}
	
	public void OnGUI ()
	{
		if (cOn && display)
		{
			GUI.skin = (GUISkin)guiSkin;
			int w = cMsg.Length * 8;
			GUI.Box (new Rect (Screen.width / 2 - w / 2, 75, w, 50), "\n" + cMsg);
			// The caption shows for the length of its clip.
			if (Time.time - t > audio.clip.length) cOn = false;
		}
	}
	
	public void ToggleDisplay ()
	{
		display = !display;
	}
}
