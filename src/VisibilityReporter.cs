/*
 * Tells the main camera's ModuleInfo, keyed by this object's name, whether it is near and in view.
 * Entering the player's trigger while rendered sets both flags, leaving clears near, and going off
 * screen clears both. While rendered, a raycast about once a second sets far when the camera's ray
 * through this object hits something of the same name within range.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent (typeof(BoxCollider))]
[RequireComponent (typeof(MeshRenderer))]
public class VisibilityReporter : MonoBehaviour {
	private Collider playerCollider; 
	private GameObject mainCamera;
	private ModuleInfo moduleInfo;
	private bool inside = false;
	private bool visible = false;
	private float elapsedTime;
	private float VISIBILITY_RANGE = 32f;

	public void Start() {
		mainCamera = GameObject.Find("Main Camera");
		playerCollider = (Collider)mainCamera.GetComponent(typeof(Collider));
		moduleInfo = (ModuleInfo)mainCamera.GetComponent(typeof(ModuleInfo));
	}

	/// <summary>
	/// Only the player's collider sets this.
	/// </summary>
	public void OnTriggerEnter(object playerCollider) {
		if(!object.Equals(playerCollider, this.playerCollider)) return;
		inside = true;
		if(visible) {
			moduleInfo.SetNear(this.name, true);
			moduleInfo.SetFar(this.name, true);
		}
	}
	
	public void LateUpdate() {
		// elapsedTime keeps growing while hidden, so the first check after becoming visible runs
		// at once if over a second has passed.
		if(elapsedTime > 1 && visible) {
			elapsedTime = 0;
			Vector3 position = this.transform.position;
			Vector3 transformedPosition = mainCamera.camera.WorldToScreenPoint(position);
			Ray ray = mainCamera.camera.ScreenPointToRay(transformedPosition); 
			RaycastHit hit;
			// A hit counts by name only, so any object sharing this name matches; while the player
			// is inside, a miss leaves far unchanged.
			if(Physics.Raycast(ray, out hit, VISIBILITY_RANGE) && hit.transform.name == this.name) moduleInfo.SetFar(this.name, true);
			else if(!inside)  moduleInfo.SetFar(this.name, false);
		}
		elapsedTime += Time.deltaTime; 
	}
	
	public void OnTriggerExit(object playerCollider) {
		if(!object.Equals(playerCollider, this.playerCollider)) return;
		inside = false;
		moduleInfo.SetNear(this.name, false);
	}
	
	public void OnBecameVisible() {
		visible = true;
		if(inside) {
			moduleInfo.SetNear(this.name, true);
			moduleInfo.SetFar(this.name, true);
		}
	}
	
	public void OnBecameInvisible() {
		visible = false;
		moduleInfo.SetNear(this.name, false);
		moduleInfo.SetFar(this.name, false);
	}
	
	public void OnDisable() {
		visible = false;
		inside = false;
	}
}
