/*
 * Keeps which of three tool slots the astronaut holds in spacewalk 1, moves to the next slot on
 * each release of T, and draws the held tool's name, icon and centre reticle. Start builds each
 * slot as a hashtable of name, icon and reticle from the texture fields, so the getters work only
 * after Start has run. Interaction reads GetActiveToolName to decide what a click does.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Inventory1 : MonoBehaviour
{
	private Hashtable[] toolset;
	private int index;
	private int length;
	private bool showGUI = true;
	private GUISkin guiSkin;
	private int iconW = 50;
	private int iconH = 50;
	private int retW = 24;
	private int retH = 24;
	public Texture t1Icon;
	public Texture t1reticle;
	public Texture t2Icon;
	public Texture t2reticle;
	public Texture t3Icon;
	public Texture t3reticle;
	
	public void Start ()
	{
		// Index 0 is the empty-handed slot, and its empty name hides the icon box. Interaction
		// matches the tool names against these, so the strings have to stay the same.
		toolset = new Hashtable[] {
			new Hashtable { { "name", "" }, { "icon", t1Icon }, { "reticle", t1reticle } },
			new Hashtable { { "name", "Measuring Tool" }, { "icon", t2Icon }, { "reticle", t2reticle } },
			new Hashtable { { "name", "Pistol Grip Tool" }, { "icon", t3Icon }, { "reticle", t3reticle } }
			};
			
		index = 0;
		length = toolset.Length;
		guiSkin = (GUISkin)Resources.Load ("StationSkin");
	}
	
	public object GetActiveToolName ()
	{
		return toolset[index]["name"];
	}
	
	public object GetActiveToolIcon ()
	{
		return toolset[index]["icon"];
	}
	
	public object GetActiveToolReticle ()
	{
		return toolset[index]["reticle"];
	}
	
	public object GetActiveToolIndex ()
	{
		return index;
	}
	
	public void NextTool ()
	{
		// With three slots the index runs 0, 1, 2, 0.
		index = ++index % length;
	}
	
	public void Update ()
	{
		if (Input.GetKeyUp ("t"))
			NextTool ();
	}
	
	public void OnGUI ()
	{
		if (showGUI)
		{
			GUI.skin = guiSkin;
			GUI.Label (new Rect (16, 64, 100, 25), (string)GetActiveToolName ());
		
			// The empty-handed slot draws no icon box.
			if (!object.Equals (GetActiveToolName (), ""))
				GUI.Box (new Rect (16, 90, iconW, iconH), ""); //Inventory Box - Display certain equipment
			
			GUI.Label (new Rect (16 + 2, 90, iconW, iconH), (Texture)GetActiveToolIcon ());
			// The reticle is centred on the screen, shifted 3 pixels to the right.
			GUI.Label (new Rect (Screen.width / 2 - retW / 2 + 3, Screen.height / 2 - retH / 2, retW, retH), (Texture)GetActiveToolReticle ());
		}
	}
	
	public void ToggleDisplay ()
	{
		showGUI = !showGUI;
	}
}
