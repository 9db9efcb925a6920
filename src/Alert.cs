/*
 * Shows a one-off coloured message box centred near the top of the screen. Flash stores the text
 * and a whole-second start time and turns the box on. OnGUI then draws it on every GUI pass until
 * duration seconds have passed or Escape is released.
 */
#pragma warning disable 168
#pragma warning disable 219


using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using UnityScript;

[System.Serializable]
public class Alert  : MonoBehaviour
{
	public int duration;

	public Color alertColor;

	private object guiSkin;

	private string msg;

	private int t;

	private bool on;

	public Alert() {
		this.duration = 3;
		this.alertColor = new Color(1, 0, 0, 1);
		this.msg = string.Empty;
		this.t = 0;
		this.on = false;
	}

	public virtual void Start()
	{
		this.guiSkin = Resources.Load("StationSkin");
	}

	public virtual void OnGUI()
	{
		if (this.on)
		{
			GUI.skin = (GUISkin)Boo.Lang.Runtime.RuntimeServices.Coerce(this.guiSkin, typeof(GUISkin));
			GUI.color = this.alertColor;
			// The width is eight pixels per character, so a 10-character message gives an 80-pixel
			// box centred on the screen.
			int w = UnityScript.Lang.Extensions.get_length(this.msg) * 8;
			GUI.Box(new Rect(Screen.width / 2 - w / 2, 175f, w, 50f), Boo.Lang.Runtime.RuntimeServices.op_Addition("\n", this.msg));
			float elapsed = Time.time - this.t;
			if (elapsed > this.duration || Input.GetKeyUp("escape"))
			{
				this.on = false;
			}
		}
	}

	public virtual void Flash(object m)
	{
		this.msg = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(m, typeof(string));
		// The start time is truncated, so the box can close up to a second early. A flash at 4.7 s
		// stores 4, and with duration 3 the box closes once the time passes 7, which is 2.3 s
		// later.
		this.t = (int)Time.time;
		this.on = true;
	}

	public virtual void Main()
	{
	}
}
#pragma warning restore 168
#pragma warning restore 219
