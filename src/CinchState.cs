/*
 * Runs one cinch strap: a first use plays its unlock animation, swaps its sparkle emitters and
 * reshapes the child strap collider in timed stages, and a later unfurl plays the solar array's
 * open and extend animations. The used and unfurled flags let each step happen once, and the
 * unfurl stops this component's coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class CinchState : MonoBehaviour
{
	public GameObject solarArray;
	private bool isVisible = true;
	private bool hasBeenUsed = false;
	private bool hasBeenUnfurled = false;	
	private BoxCollider col;
	
	private struct ColliderGoal
	{
		public Vector3 size;
		public Vector3 center;
		public float duration;
		
		public ColliderGoal (Vector3 size, Vector3 center, float duration)
		{
			this.size = size;
			this.center = center;
			this.duration = duration;
		}
	}
	
	public void Start ()
	{
			// Keeps the last child collider named strapW2a; if none matches, col stays null.
			foreach (BoxCollider bc in this.GetComponentsInChildren<BoxCollider>())
				if (bc.gameObject.name == "strapW2a")
					col = bc;
	}
	
	public IEnumerator UseObject ()
	{
		if (!hasBeenUsed && isVisible)
		{
			hasBeenUsed = true;
			ToggleSparkles ("Sparkles", false);
			this.animation.Play ("unlock");
					
			StartCoroutine(TransformCollider (col));
			
			// The secondary sparkles come on 11 seconds after use, but only if the strap is still
			// visible and the unfurl has not stopped this coroutine.
			yield return new WaitForSeconds (11);
			
			if (isVisible)
				ToggleSparkles ("SecondarySparkles", true);
		}
	}
	
	public bool GetObjectHasBeenUsed ()
	{
		return hasBeenUsed;
	}
	
	public bool GetObjectHasBeenUnfurled ()
	{
		return hasBeenUnfurled;
	}

	public void SetVisible (object val)
	{
		SkinnedMeshRenderer[] smr = this.GetComponentsInChildren<SkinnedMeshRenderer>();
		// Only the first skinned mesh renderer found is shown or hidden.
		smr[0].enabled = (bool)val;
		isVisible = (bool)val;
	}
	
	public void ToggleSparkles (object name, object val)
	{
		foreach (ParticleEmitter pe in this.GetComponentsInChildren<ParticleEmitter>())
			if (object.Equals (pe.gameObject.name, name))
				pe.emit = (bool)val;
	}
		
	public void UnfurlArray ()
	{
		if (!hasBeenUnfurled)
		{
			// Ends the collider reshape and the pending sparkle toggle if they were started on
			// this component.
			StopAllCoroutines ();
			solarArray.animation.PlayQueued ("open", QueueMode.PlayNow);
			solarArray.animation.PlayQueued ("extend");
			hasBeenUnfurled = true;
		}
	}
	
	public IEnumerator TransformCollider (object bc)
	{
		BoxCollider box = (BoxCollider)bc;
		box.size = new Vector3(30, 20, 30);
		box.center = new Vector3(-5, 0, -10);
		
		List<ColliderGoal> goals = new List<ColliderGoal> ();
		goals.Add
		(
			new ColliderGoal
			(
				new Vector3(50, 20, 40),
				new Vector3(5, 0, -10),
				3.0f
			)
		);
		goals.Add
		(
			new ColliderGoal
			(
				new Vector3(60, 20, 50),
				new Vector3(14, 0, 15),
				5.0f
			)
		);
		goals.Add
		(
			new ColliderGoal
			(
				new Vector3(30, 20, 90),
				new Vector3(-10, 1, 25),
				5.0f
			)
		);
		goals.Add
		(
			new ColliderGoal
			(
				new Vector3(30, 20, 90),
				new Vector3(-20, 1, 25),
				2.0f
			)
		);
		goals.Add
		(
			new ColliderGoal
			(
				new Vector3(15, 20, 90),
				new Vector3(-10, 1, 25),
				3.0f
			)
		);
		
		for (int l = 0; l < goals.Count; l++)
		{
			ColliderGoal goal = goals [l];
			
			float t = goal.duration;
			Vector3 oldSize = box.size;
			Vector3 oldCenter = box.center;
			
			// Each stage lerps from where the box stood when the stage began, and a stage that
			// stops just short of its goal passes that value on; in the first stage at i = 1.5 of
			// 3 the size is (40, 20, 35).
			for (float i = 0.0f; i <= t; i += Time.deltaTime)
			{
				box.size = Vector3.Lerp (oldSize, goal.size, i / t);
				box.center = Vector3.Lerp (oldCenter, goal.center, i / t);
				
				yield return new WaitForSeconds (0);
			}
		}
	}
}
