/*
 * Spins this object about its local forward axis at speed degrees per second.
 */
using UnityEngine;

[System.Serializable]
public class Move_Earth : MonoBehaviour {
	public float speed = 1.0f;
	public void Update () {
		transform.Rotate(Vector3.forward * speed * Time.deltaTime);
	}
}
