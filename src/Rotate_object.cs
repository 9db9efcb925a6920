using System;
using UnityEngine;

[Serializable]
public class Rotate_object : MonoBehaviour
{
	/// <summary>
	/// Spins the object about its local x axis at speed degrees per second.
	/// </summary>
	public float speed = 12;
	public void Update()
	{
		transform.Rotate(Vector3.right * speed * Time.deltaTime);
	}
	public void Main()
	{
	}
}
