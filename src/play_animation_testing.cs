/*
 * Releasing J plays the open animation, and releasing K plays extend.
 */
using System;
using UnityEngine;

[System.Serializable]
public class play_animation_testing : MonoBehaviour {
	public void Update () {
		if(Input.GetKeyUp(KeyCode.J)) animation.Play("open");
		if(Input.GetKeyUp(KeyCode.K)) animation.Play("extend");
	}
}
