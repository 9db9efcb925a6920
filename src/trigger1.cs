/*
 * Any collider entering this trigger plays the place animation, with no filtering.
 */
using System;
using UnityEngine;

[System.Serializable]
public class trigger1 : MonoBehaviour {	
	public void OnTriggerEnter (Collider other) {
		animation.Play("place");
	}
}
