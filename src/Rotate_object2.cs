using System;
using UnityEngine;

[Serializable]
public class Rotate_object2 : MonoBehaviour
{
	/// <summary>
	/// Restores normal time scale at start, then spins the object about its local y axis at speed
	/// degrees per second.
	/// </summary>
	public float speed = 12;
	public void Start()
	{
		Time.timeScale = 1;
	}
	public void Update()
	{
		transform.Rotate(Vector3.up * speed * Time.deltaTime);
	}
	public void Main()
	{
	}
}
