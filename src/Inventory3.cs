using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;

//	Inventory3
//  
//  This script is part of the Mission 3 GUI. It shows the active tool with its icon and reticle on the HUD,
//  and keeps and displays the list of collected tools with their counts.
 
 
[System.Serializable]
public class Inventory3 : UnityEngine.MonoBehaviour
{
    private object toolset;
    private int index;
    private int length;
    private int iconW = 50;
    private int iconH = 50;
    private int retW = 24;
    private int retH = 24;
    private bool showGUI = true;
    private object guiSkin;
    public UnityEngine.Texture t1Icon;
    public UnityEngine.Texture t1reticle;

    // Use this for initialization
    public void  Start ()
{
    //HUD icons and reticles are coming through via the editor. This is intended to be used for tool images/status
    //   AND for keeping track of where in the toolset we are via the index. This is the inventory. 
    Hash t1 = new Hash();
    t1.Add("name", string.Empty);
    t1.Add("icon", t1Icon);
    t1.Add("reticle", t1reticle);
    // The toolset holds only one entry, so the index is always 0 and NextTool wraps back onto the
    // same tool.
    toolset = new Hash[] { t1 };
    index = 0;
    // length must be read after the toolset is assigned; NextTool takes the index modulo it, and
    // that needs it to be nonzero.
    length = (int) RuntimeServices.GetProperty(toolset, "Length");
    guiSkin = UnityEngine.Resources.Load("StationSkin");
}

    //the following make the inventory...
[Boo.Lang.DuckTypedAttribute]
public object GetActiveToolName()
{
    // The toolset is looked up by field name through the runtime; renaming the field breaks all
    // three getters.
    return RuntimeServices.GetSlice(RuntimeServices.GetSlice(this, "toolset", new object[] { index }), string.Empty,
                                    new object[] { "name" });
}

[Boo.Lang.DuckTypedAttribute]
public object GetActiveToolIcon()
{
    return RuntimeServices.GetSlice(RuntimeServices.GetSlice(this, "toolset", new object[] { index }), string.Empty,
                                    new object[] { "icon" });
}

[Boo.Lang.DuckTypedAttribute]
public object GetActiveToolReticle()
{
    return RuntimeServices.GetSlice(RuntimeServices.GetSlice(this, "toolset", new object[] { index }), string.Empty,
                                    new object[] { "reticle" });
}

public int GetActiveToolIndex()
{
    return index;
}

public void  NextTool ()
{
    // The modulo wraps the last tool back to the first.
    index = ((index + 1)%length);
}

//Each time a tool is collected, it is added to the collectedTools array so that can be displayed on the HUD below the current inventory.
    private System.Collections.Hashtable collectedTools = new Boo.Lang.Hash();
    private int collectedToolsOrder = 0;
     
    /// <summary>
    /// Each entry is [icon, count, order]. A repeat name only raises the count, so the first icon
    /// and slot stay in place.
    /// </summary>
    public void AddToHUD(string toolName, UnityEngine.Texture toolIcon) {
        if (collectedTools.ContainsKey(toolName)) {
            RuntimeServices.SetSlice(collectedTools[toolName], string.Empty, new object[] { 1,
                                     RuntimeServices.InvokeBinaryOperator("op_Addition",
                                                                          RuntimeServices.GetSlice(
                                                                              collectedTools[toolName], string.Empty, new object[] { 1 }),
                                                                          1) });
        } else {
            // order is the row slot given when the tool is first collected, starting at 0, so the
            // first tool sits at the bottom.
            collectedTools.Add(toolName, new object[] { toolIcon, 1, collectedToolsOrder });
            collectedToolsOrder = (collectedToolsOrder + 1);
        }
    }
     
    /// <summary>
    /// Hashtable order is arbitrary; rows are placed by the stored order and not by how the keys
    /// are enumerated.
    /// </summary>
    public void DisplayCollectedTools() {
        int i;
        System.Collections.IEnumerator toolEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(collectedTools.Keys);
        while (toolEnumerator.MoveNext()) {
        string toolName = (string) toolEnumerator.Current;
            // Row i is drawn (iconH + 5) = 55 px above the last one, so slot 2 draws its icon at y
            // = 500 - 110 = 390.
            i = (int) RuntimeServices.GetSlice(collectedTools[toolName], string.Empty, new object[] { 2 });
            UnityScript.Lang.UnityRuntimeServices.Update(toolEnumerator, toolName);
            UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new object[]{new UnityEngine.Rect(725, 500 - i*(iconH + 5), iconW, iconH),
                                                         RuntimeServices.GetSlice(collectedTools[toolName], string.Empty, new object[] { 0 })}, typeof(UnityEngine.MonoBehaviour));
            UnityScript.Lang.UnityRuntimeServices.Update(toolEnumerator, toolName);
            // A count is shown only from two upward, drawn in yellow; afterwards the colour is set
            // back to white so later GUI calls draw normally.
            if ((bool) RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.GetSlice(collectedTools[toolName], string.Empty,
                                                                                                       new object[] { 1 }), 1)) {
                UnityEngine.GUI.color = new UnityEngine.Color(1, 1, 0, 1);
                UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new object[]{new UnityEngine.Rect(760, 525 - i*(iconH + 5), iconW, iconH),
                                                                                                               RuntimeServices.InvokeBinaryOperator("op_Addition", "x",
                                                                                                                                                    RuntimeServices.GetSlice(
                                                                                                                                                        collectedTools[toolName], string.Empty,
                                                                                                                                                        new object[] { 1 })), "heading"}, typeof(UnityEngine.MonoBehaviour));
                UnityScript.Lang.UnityRuntimeServices.Update(toolEnumerator, toolName);
                UnityEngine.GUI.color = new UnityEngine.Color(1, 1, 1, 1);
            }
            UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new object[]{new UnityEngine.Rect(615, 515 - i*(iconH + 5), 100, 25), toolName, "raLabel"}, typeof(UnityEngine.MonoBehaviour));
            UnityScript.Lang.UnityRuntimeServices.Update(toolEnumerator, toolName);
        };
        // The background box grows with the number of distinct tools. With 3 tools it starts at y
        // = 545 - 165 = 380 and is 180 high.
        if (collectedToolsOrder > 0) {
            UnityEngine.GUI.Box(new UnityEngine.Rect(720, 545 - (iconH + 5)*collectedToolsOrder, 60, (iconH + 5)*collectedToolsOrder + 15),
                                string.Empty);
        }
    }



public void  Update ()
{
}

//here we have the output of that set of "GetActiveTool..." methods set to a UnityEngine GUI in order to show the HUD
public void  OnGUI ()
{
    if (showGUI) {
        UnityEngine.GUI.skin = (UnityEngine.GUISkin) Boo.Lang.Runtime.RuntimeServices.Coerce(guiSkin, typeof(UnityEngine.GUISkin));
        //These are the HUD icons for the player's current tool
        UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new object[]{new UnityEngine.Rect(16, 64, 100, 25),
                          GetActiveToolName()}, typeof(UnityEngine.MonoBehaviour));
        UnityEngine.GUI.Box(new UnityEngine.Rect(16, 90, iconW, iconH), string.Empty);
        //The icon and reticle of the active tool are displayed here
        UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new object[]{new UnityEngine.Rect(16 + 2, 90, iconW, iconH), GetActiveToolIcon()}, typeof(UnityEngine.MonoBehaviour));
        // The reticle is centred on the screen and nudged 3 px to the right.
        UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new object[]{new UnityEngine.Rect(UnityEngine.Screen.width/2 - retW/2 + 3, UnityEngine.Screen.height/2 - retH/2, retW, retH),
                                                                                   GetActiveToolReticle()}, typeof(UnityEngine.MonoBehaviour));
        //display the collected tools and how many of each were collected
        DisplayCollectedTools();
    }
}

    public void  ToggleDisplay ()
{
    showGUI = !showGUI;
}

public void Main() {}
}
