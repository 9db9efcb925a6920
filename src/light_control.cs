/*
 * Releasing Headlamp toggles this object's light between off and intensity 0.5.
 */
using System;
using UnityEngine;

[System.Serializable]
public class light_control : MonoBehaviour {
	public void Update () {
		
		if(Input.GetButtonUp("Headlamp"))
		if(light.intensity == 0) light.intensity = .5f;
		else light.intensity = 0;	
	}
}
