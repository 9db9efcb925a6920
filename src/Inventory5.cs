/*
 * Keeps a two-entry tool list, shows the active tool's name, icon and a reticle at screen centre,
 * and moves to the next tool when T is released. Start builds the list from inspector fields, so
 * the getters and NextTool rely on Start having run. The Multimeter on the same object is enabled
 * only while the active tool's name is "Multimeter".
 */
#pragma warning disable 168
#pragma warning disable 219


using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
[RequireComponent(typeof(Multimeter))]
public class Inventory5  : MonoBehaviour
{
	/// <summary>
	/// Array of two hashes keyed "name", "icon" and "reticle". index picks the active entry and
	/// length holds the array size for wrap-around.
	/// </summary>
	private object toolset;

	private object index;

	private object length;

	private int iconW;

	private int iconH;

	private int retW;

	private int retH;

	private bool showGUI;

	private object guiSkin;

	public string t1Name;

	public Texture t1Icon;

	public Texture t1Reticle;

	public string t2Name;

	public Texture t2Icon;

	public Texture t2Reticle;

	private Multimeter mm;

	public Inventory5() {
		this.iconW = 50;
		this.iconH = 50;
		this.retW = 24;
		this.retH = 24;
		this.showGUI = true;
		this.t1Name = string.Empty;
		this.t2Name = "Multimeter";
	}

	public virtual void Start()
	{
		var tool1 = new Boo.Lang.Hash();
		tool1.Add("name", this.t1Name);
		tool1.Add("icon", this.t1Icon);
		tool1.Add("reticle", this.t1Reticle);
		var tool2 = new Boo.Lang.Hash();
		tool2.Add("name", this.t2Name);
		tool2.Add("icon", this.t2Icon);
		tool2.Add("reticle", this.t2Reticle);
		this.toolset = new Boo.Lang.Hash[] {tool1, tool2};
		this.index = 0;
		this.length = Boo.Lang.Runtime.RuntimeServices.GetProperty(this.toolset, "Length");
		this.guiSkin = Resources.Load("StationSkin");
		this.mm = (Multimeter)gameObject.GetComponent(typeof(Multimeter));
		this.mm.enabled = Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.GetActiveToolName(), "Multimeter");
	}

	[Boo.Lang.DuckTyped()]
	public virtual object GetActiveToolName()
	{
		// Reads toolset by member name through the runtime, takes the entry at index, then its
		// "name" key. The icon and reticle getters do the same with their own keys.
		return Boo.Lang.Runtime.RuntimeServices.GetSlice(Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "toolset", new [] {this.index}), string.Empty, new object[] {"name"});
	}

	[Boo.Lang.DuckTyped()]
	public virtual object GetActiveToolIcon()
	{
		return Boo.Lang.Runtime.RuntimeServices.GetSlice(Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "toolset", new [] {this.index}), string.Empty, new object[] {"icon"});
	}

	[Boo.Lang.DuckTyped()]
	public virtual object GetActiveToolReticle()
	{
		return Boo.Lang.Runtime.RuntimeServices.GetSlice(Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "toolset", new [] {this.index}), string.Empty, new object[] {"reticle"});
	}

	public virtual object GetActiveToolIndex()
	{
		return this.index;
	}

	public virtual void NextTool()
	{
		// Wraps with modulus, so with two tools index goes 0, 1, 0.
		this.index = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Modulus", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", this.index, 1), this.length);
	}

	public virtual void Update()
	{
		if (Input.GetKeyUp("t"))
		{
			this.NextTool();
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.GetActiveToolName(), "Multimeter"))
			{
				this.mm.enabled = true;
			}
			else
			{
				this.mm.enabled = false;
			}
		}
	}

	public virtual void OnGUI()
	{
		if (this.showGUI)
		{
			GUI.skin = (GUISkin)Boo.Lang.Runtime.RuntimeServices.Coerce(this.guiSkin, typeof(GUISkin));
			UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {new Rect(16f, 64f, 100f, 25f), this.GetActiveToolName()}, typeof(MonoBehaviour));
			// The empty frame is drawn only when the tool has a non-empty name. The first tool's
			// name defaults to empty.
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.GetActiveToolName(), string.Empty))
			{
				GUI.Box(new Rect(16f, 90f, this.iconW, this.iconH), string.Empty);
			}
			UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {new Rect(16 + 2f, 90f, this.iconW, this.iconH), this.GetActiveToolIcon()}, typeof(MonoBehaviour));
			// The reticle is centred on the screen, shifted 3 pixels right. For a 24-pixel reticle
			// on an 800×600 screen its corner lands at (391, 288).
			UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] {new Rect(Screen.width / 2 - this.retW / 2 + 3, Screen.height / 2 - this.retH / 2, this.retW, this.retH), this.GetActiveToolReticle()}, typeof(MonoBehaviour));
		}
	}

	public virtual void ToggleDisplay()
	{
		// This hides or shows everything this component draws. State5 flips it together with the
		// other displays.
		this.showGUI = !(this.showGUI);
	}

	public virtual void Main()
	{
	}
}
#pragma warning restore 168
#pragma warning restore 219
