/*
 * Plays voice clips with optional on-screen captions, picking both by a message id. Play turns the
 * id into a clip and a caption through AssignClip, starts the clip, and arms a caption that OnGUI
 * draws until the clip's length has passed. If a clip is already sounding, DelayPlay retries once
 * that clip should have ended. Start must run first, since it loads the GUI skin and reads the
 * captions setting from the User component on this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


[System.Serializable]	
public class AudioPlayer5 : MonoBehaviour, UnityScript.Scripting.IEvaluationDomainProvider
{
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

	[System.NonSerialized]
	private float t;
	
	[System.NonSerialized]
	private bool ShowCaptions = false;
	
	[System.NonSerialized]
	private string cMsg = string.Empty;
	
	[System.NonSerialized]
	private bool cOn = false;
	
	[System.NonSerialized]
	private bool display = true;
	
	[System.NonSerialized]
	private object guiSkin;
	
	public virtual void Start()
	{
		guiSkin = Resources.Load("StationSkin");
		ShowCaptions = ((User) gameObject.GetComponent("User")).GetClosedCaptions();
	}
	
	public virtual void Play(object n)
	{
		if (!audio.isPlaying)
		{
			this.AssignClip(n);
			t = Time.time;
			audio.Play();
			// Capcom8 gets its caption even when captions are off; a null or empty caption shows
			// nothing.
			if (ShowCaptions || object.Equals(n, "Capcom8"))
			{
				if (cMsg != null && cMsg != string.Empty) this.Caption();
			}
		}
		else StartCoroutine(DelayPlay(n, Time.time - t));
	}
	
	// Repeat the call later
	public virtual IEnumerator DelayPlay(object n, object dt)
	{
		// Waits out the rest of the current clip plus half a second. A 4 s clip started at 10 s
		// and asked again at 11 s gives dt 1 and a 3.5 s wait. Play then checks again and can
		// delay once more.
		yield return new WaitForSeconds(audio.clip.length - (float) dt + 0.5f);
		Play(n);
	}
	
	//Looks up the clip and the caption whose field names match the message id.
	public virtual void AssignClip(object n)
	{
		AssignClipContext context = new AssignClipContext(this);
		context.n = n;
		// For n "Capcom21" the evaluated expressions are "sCapcom21" and "cCapcom21", so every id
		// needs both a clip field and a caption field.
		this.audio.clip = (AudioClip) UnityScript.Scripting.Evaluator.Eval(context, "s" + context.n);
		this.cMsg = (string) UnityScript.Scripting.Evaluator.Eval(context, "c" + context.n);
	}
	
	public virtual void Caption()
	{
		cOn = true;
	}
	
	public virtual void SetShowCaptions(object v)
	{
		ShowCaptions = (bool) v;
	}
	
	public virtual void OnGUI()
	{
		if (cOn && display)
		{
			GUI.skin = (GUISkin) guiSkin;
			// The box is eight pixels wide per character and centred: a 40-character caption is
			// 320 px wide and starts 160 px left of screen centre.
			int cMsgw = cMsg.Length * 8;
			GUI.Box(new Rect(Screen.width / 2 - cMsgw / 2, 75, cMsgw, 50), "\n" + cMsg);
			var delta = Time.time - t;
			if (delta > audio.clip.length) cOn = false;
		}
	}
	
	public virtual void ToggleDisplay()
	{
		display = !display;
	}
	
	public virtual void Main()
	{
	}
	
	protected UnityScript.Scripting.EvaluationDomain _domain;
	
	public virtual UnityScript.Scripting.EvaluationDomain GetEvaluationDomain()
	{
		if (_domain == null) _domain = new UnityScript.Scripting.EvaluationDomain();
		return _domain;
	}
	
	public virtual string[] GetImports()
	{
		return new string[] {"UnityEngine","System.Collections"};
	}
	[System.Serializable]
	public class AssignClipContext : UnityScript.Scripting.EvaluationContext
	{
		public object n;
		
		public AssignClipContext(UnityScript.Scripting.IEvaluationDomainProvider container) : base(container)
		{
		}
	}
}
