using System;
using UnityEngine;

[System.Serializable]
public class focus : MonoBehaviour {
	public void Start() {
		//puts the cursor in that field
		if(Application.platform == RuntimePlatform.OSXWebPlayer) {
			// Only on the OSX web player, so the page gives keyboard focus to the player.
			Application.ExternalEval("GetUnity().tabIndex='1'");
			Application.ExternalEval("GetUnity().focus()");
		}
		//turns off the script
		enabled = false;
	}
}
