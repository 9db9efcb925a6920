/*
 * Releasing M plays the insert animation on this object's animation component.
 */
using System;
using UnityEngine;

[System.Serializable]
public class play_animation : MonoBehaviour {
	public void Update () {
		if(Input.GetKeyUp(KeyCode.M)) animation.Play("insert");
	}
}
