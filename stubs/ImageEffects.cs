// Stand-ins for the Standard Assets image effects: a renderer's effect, so each only holds the
// settings that GraphicsModule and Visor set.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
	public float blurAmount = 0.8f;
}

public class NoiseEffect : MonoBehaviour
{
	public float grainIntensityMin = 0.1f;
	public float grainIntensityMax = 0.2f;
	public float grainSize = 2.0f;
	public float scratchIntensityMin = 0.05f;
	public float scratchIntensityMax = 0.25f;
	public float scratchFPS = 10.0f;
	public float scratchJitter = 0.01f;
}

public class GlowEffect : MonoBehaviour { }
