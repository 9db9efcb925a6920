using UnityEngine;

/// <summary>
/// Turns the camera with the mouse, or with I, J, K, L for up, left, down and right, about the
/// orientation it had against its parent at start.
/// </summary>
[System.Serializable]
public class FreeMouseLook : MonoBehaviour
{
	public float sensitivityX = 10f;
	public float sensitivityY = 10f;
	// Degrees per second for each unit of sensitivity while a look key is held.
	public float keySpeed = 9f;
	
	private float rotationX = 0f;
	private float rotationY = 0f;
	private Quaternion startRotation;
	
	public void Start ()
	{
		startRotation = transform.localRotation;
	}
	
	public void Update ()
	{
		float keyX = (Input.GetKey ("l") ? 1 : 0) - (Input.GetKey ("j") ? 1 : 0);
		float keyY = (Input.GetKey ("i") ? 1 : 0) - (Input.GetKey ("k") ? 1 : 0);
		rotationX += (Input.GetAxis ("Mouse X") + keyX * keySpeed * Time.deltaTime) * sensitivityX;
		rotationY += (Input.GetAxis ("Mouse Y") + keyY * keySpeed * Time.deltaTime) * sensitivityY;
		rotationY = Mathf.Clamp (rotationY, -89, 89);
		transform.localRotation = startRotation * Quaternion.Euler (-rotationY, rotationX, 0);
	}
	
	/// <summary>
	/// After a new parent is set: the view faces along the parent and starts level again.
	/// </summary>
	public void AlignWithParent ()
	{
		rotationX = 0;
		rotationY = 0;
		startRotation = Quaternion.identity;
		transform.localRotation = startRotation;
	}
	
	/// <summary>
	/// Stands the camera on its new parent (the arm's foothold), facing along it.
	/// </summary>
	public void Realign ()
	{
		transform.localPosition = Vector3.zero;
		AlignWithParent ();
	}
}
