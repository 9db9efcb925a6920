/*
 * Sets the shadow cascade count from the current quality level and runs a blur-and-grain effect
 * that ramps up on this object's camera effects and on the "Background Camera". Start applies the
 * cascade count for the current level. After BlurVision has run, the visionIsBlurred flag makes
 * SetQualityLevel force cascades back to 1 after each quality change. BlurVision returns
 * IEnumerator and waits between steps, so it has to be started as a coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class GraphicsModule : MonoBehaviour
{
	private bool visionIsBlurred = false;
	
	// Start
	public void Start() {
		RestoreShadowCascades();
	}
	
	/// <summary>
	/// Fastest, Fast and Simple get 1 cascade, Good and Beautiful get 2, and Fantastic gets 4. Any
	/// other level leaves the count unchanged.
	/// </summary>
	public void RestoreShadowCascades() {
		var current = QualitySettings.currentLevel;
		if (current == QualityLevel.Fastest) {
			QualitySettings.shadowCascades = 1;
		} else if (current == QualityLevel.Fast) {
			QualitySettings.shadowCascades = 1;
		} else if (current == QualityLevel.Simple) {
			QualitySettings.shadowCascades = 1;
		} else if (current == QualityLevel.Good) {
			QualitySettings.shadowCascades = 2;
		} else if (current == QualityLevel.Beautiful) {
			QualitySettings.shadowCascades = 2;
		} else if (current == QualityLevel.Fantastic) {
			QualitySettings.shadowCascades = 4;
		}
	}
	
	public void SetQualityLevel(QualityLevel level) {
		QualitySettings.currentLevel = level;
		// A quality change can bring its own cascade count, so while vision is blurred the count
		// is forced back to 1.
		if (visionIsBlurred) DisableShadowCascades();
	}

	public void DisableShadowCascades() {
		QualitySettings.shadowCascades = 1;
	}

	/// <summary>
	/// Ramps the effects in 20 steps of 6.0 / 20 = 0.3 s. Blur reaches 0.6, grain intensity 0.1 to
	/// 0.3 and grain size 1.0, give or take float rounding, while the scratch settings stay at 0.
	/// </summary>
	public IEnumerator BlurVision() {
		visionIsBlurred = true;
		DisableShadowCascades();
		
		var motionBlur = gameObject.GetComponent<MotionBlur>();
		var noiseEffect = gameObject.GetComponent<NoiseEffect>();
		var bMotionBlur = GameObject.Find("Background Camera").GetComponent<MotionBlur>();
		var bNoiseEffect = GameObject.Find("Background Camera").GetComponent<NoiseEffect>();
		
		var totTime = 6.0f;
		var increments = 20;
		var iTime = totTime / increments;
		
		var totalBlur = 0.6f;
		var totalIntensityMin = 0.1f;
		var totalIntensityMax = 0.3f;
		var totalGrainSize = 1.0f;
		
		var incBlur = totalBlur / increments;
		var incIntensityMin = totalIntensityMin / increments;
		var incIntensityMax = totalIntensityMax / increments;
		var incGrainSize = totalGrainSize / increments;
		
		// Everything is zeroed before the components are enabled, so the first frame shows no
		// effect and the ramp starts from nothing.
		motionBlur.blurAmount = 0;
		noiseEffect.grainIntensityMin = 0;
		noiseEffect.grainIntensityMax = 0;
		noiseEffect.scratchIntensityMin = 0;
		noiseEffect.scratchIntensityMax = 0;
		noiseEffect.scratchFPS = 0;
		noiseEffect.scratchJitter = 0;
		noiseEffect.grainSize = 0;
		bMotionBlur.blurAmount = 0;
		bNoiseEffect.grainIntensityMin = 0;
		bNoiseEffect.grainIntensityMax = 0;
		bNoiseEffect.scratchIntensityMin = 0;
		bNoiseEffect.scratchIntensityMax = 0;
		bNoiseEffect.scratchFPS = 0;
		bNoiseEffect.scratchJitter = 0;
		bNoiseEffect.grainSize = 0;
		
		motionBlur.enabled = true;
		noiseEffect.enabled = true;
		bMotionBlur.enabled = true;
		bNoiseEffect.enabled = true;
		
		for (var i = 0; i < increments; i++) {
			motionBlur.blurAmount += incBlur;
			noiseEffect.grainIntensityMin += incIntensityMin;
			noiseEffect.grainIntensityMax += incIntensityMax;
			noiseEffect.grainSize += incGrainSize;
			bMotionBlur.blurAmount += incBlur;
			bNoiseEffect.grainIntensityMin += incIntensityMin;
			bNoiseEffect.grainIntensityMax += incIntensityMax;
			bNoiseEffect.grainSize += incGrainSize;
			yield return new WaitForSeconds(iTime);
		}
		
		yield return null;
	}
}
