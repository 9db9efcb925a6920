using UnityEngine;

/// <summary>
/// A bolt that fastens the S6 truss to S5: its sparkles show where to bolt, and the Pistol Grip
/// Tool drives it in once.
/// </summary>
[System.Serializable]
public class BoltState : MonoBehaviour
{
	private bool inserted = false;
	
	public void ToggleSparkles ()
	{
		foreach (ParticleEmitter pe in this.GetComponentsInChildren<ParticleEmitter>())
			pe.emit = !pe.emit;
	}
	
	public bool Insert ()
	{
		if (inserted)
			return false;
		inserted = true;
		ToggleSparkles ();
		this.animation.Play ("insert");
		return true;
	}
}
