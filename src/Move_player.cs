using UnityEngine;

[System.Serializable]
public class Move_player : MonoBehaviour {
	public float speed = 5.0f;
	
	public void Update () {
		float translation = Input.GetAxis("Horizontal") * Time.deltaTime * speed;   // translation in horizontal direction
		float forward = Input.GetAxis("Vertical") * Time.deltaTime * speed;   // translation in vertical direction
		// The movement is in local space, so "Vertical" moves along the player's own facing
		// direction.
		transform.Translate(translation, 0, forward);   // move in 3d space
	}
}
