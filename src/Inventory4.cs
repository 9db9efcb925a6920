/*
 * Keeps track of the active tool and draws it on screen. Start builds the tool list, here a single
 * entry with an empty name, an icon and a reticle. While showGUI is set, OnGUI shows the name, an
 * icon box and a centred reticle. NextTool moves the index, so the getters always read the current
 * entry.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class Inventory4 : MonoBehaviour
{
	[System.NonSerialized]
	private Hashtable[] toolset;

	public Texture t1Icon;
	
	public Texture t1reticle;
	
	[System.NonSerialized]
	private int index;

	[System.NonSerialized]
	private int iconW = 50;
	
	[System.NonSerialized]
	private int iconH = 50;
	
	[System.NonSerialized]
	private int retW = 24;
	
	[System.NonSerialized]
	private int retH = 24;
	
	[System.NonSerialized]
	private bool showGUI = true;
	
	[System.NonSerialized]
	private int length;
	
	[System.NonSerialized]
	private object guiSkin;
	
	public virtual void Start()
	{
		Boo.Lang.Hash t1 = new Boo.Lang.Hash();
		t1.Add("name", string.Empty);
		t1.Add("icon", t1Icon);
		t1.Add("reticle", t1reticle);
		toolset = new Boo.Lang.Hash[] {t1};
		index = 0;
		// NextTool divides by length, so Start must run before it.
		length = toolset.Length;
		guiSkin = Resources.Load("StationSkin");
	}
	
	[Boo.Lang.DuckTyped()]
	public virtual object GetActiveToolName()
	{
		return this.toolset[index]["name"];
	}
	
	//Display the texture swatch for the active tool in the inventory
	[Boo.Lang.DuckTyped()]
	public virtual object GetActiveToolIcon()
	{
		return this.toolset[index]["icon"];
	}
	
	[Boo.Lang.DuckTyped()]
	public virtual object GetActiveToolReticle()
	{
		return this.toolset[index]["reticle"];
	}
	
	public virtual object GetActiveToolIndex()
	{
		return index;
	}
	
	public virtual void NextTool()
	{
		// The modulo wraps the index; with one tool it stays at 0.
		index = (index + 1) % length;
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnGUI()
	{
		if (showGUI)
		{
			GUI.skin = (GUISkin) guiSkin;
			GUI.Label(new Rect(16, 64, 100, 25), (string) this.GetActiveToolName());
			GUI.Box(new Rect(16, 90, iconW, iconH), string.Empty);
			GUI.Label(new Rect(16 + 2, 90, iconW, iconH), (Texture) this.GetActiveToolIcon());
			// On a 1024x768 screen the 24 px reticle is drawn at x 503, y 372: centred, then
			// shifted 3 px to the right.
			GUI.Label(new Rect(Screen.width / 2 - retW / 2 + 3, Screen.height / 2 - retH / 2, retW, retH), (Texture) this.GetActiveToolReticle());
		}
	}
	
	public virtual void ToggleDisplay()
	{
		showGUI = !showGUI;
	}
	
	public virtual void Main()
	{
	}
}
