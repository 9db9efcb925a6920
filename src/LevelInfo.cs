/*
 * Holds the spacewalk number and the names of the components on this object. Each component is
 * looked up by name on first request and then cached.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class LevelInfo : MonoBehaviour
{
	public int EVANum = 1;
	public string AudioPlayerName = "AudioPlayer";
	public string InteractionScriptName = "Interaction";
	public string InventoryScriptName = "Inventory1";
	public string StateScriptName = "State1";
	
	private object stateObj;
	private object audioObj;
	private object interactionObj;
	private object inventoryObj;

	public int GetEVANumber() {
		return EVANum;
	}

	public object GetAudioPlayer() {
		// Only a non-null result is cached, so a missing component is searched for again on every
		// call.
		if (audioObj == null) audioObj = GetComponent(AudioPlayerName);
		return audioObj;
	}

	public object GetInteraction() {
		if (interactionObj == null) interactionObj = GetComponent(InteractionScriptName);
		return interactionObj;
	}

	public object GetInventory() {
		if (inventoryObj == null) inventoryObj = GetComponent(InventoryScriptName);
		return inventoryObj;
	}

	public object GetStateObject() {
		if (stateObj == null) stateObj = GetComponent(StateScriptName);
		return stateObj;
	}
}
