/*
 * Releasing the V key toggles the GlowEffect component on this same object.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Visor : MonoBehaviour {
	public void Update () {
		if(Input.GetKeyUp("v")) {
			GlowEffect glow = (GlowEffect) gameObject.GetComponent(typeof(GlowEffect));
			glow.enabled = !glow.enabled;
		}
	}
}
