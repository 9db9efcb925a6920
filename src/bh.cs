/*
 * Each GUI pass draws a fixed label at the inspector-set x, y.
 */
using System;
using UnityEngine;

[System.Serializable]
public class bh : MonoBehaviour {
	public int x = 30;
	public int y = 30;
	public string s;
	public void OnGUI() {
		GUI.Label(new Rect(x, y, 60, 60), "LAME");
	}
}
