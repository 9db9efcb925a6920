using UnityEngine;

/// <summary>
/// One of the arrows that mark where to measure between S5 and S6; each is measured once.
/// </summary>
[System.Serializable]
public class DimensionArrowState : MonoBehaviour
{
	private bool measured = false;
	
	public void SetVisible (object val)
	{
		foreach (Renderer r in this.GetComponentsInChildren<Renderer>())
			r.enabled = (bool)val;
	}
	
	public void ToggleSparkles ()
	{
		foreach (ParticleEmitter pe in this.GetComponentsInChildren<ParticleEmitter>())
			pe.emit = !pe.emit;
	}
	
	public bool Measure ()
	{
		if (measured)
			return false;
		measured = true;
		ToggleSparkles ();
		return true;
	}
}
