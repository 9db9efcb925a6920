/*
 * Each GUI pass copies s into the assigned GUIText and draws a fixed label at x, y.
 */
using System;
using UnityEngine;

[System.Serializable]
public class guiting : MonoBehaviour {

	public int x = 10;
	public int y = 10;
	public string s;
	public GUIText display;
 
	public void OnGUI () {
		display.text = s;
	    	GUI.Label (new Rect (x, y, 60, 60), "HI there label");
    }
}
