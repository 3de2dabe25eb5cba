// Stands in for the fire effect asset's particle helper.
using System;
using UnityEngine;

/// <summary>
/// One part of a fire effect whose alpha, emission, light intensity and light range grow: each
/// Increase call raises its value by its rate per second of game time, up to its maximum, and
/// gives intensity and range to the Light when one is set.
/// </summary>
[Serializable]
public class ParticleHelper
{
	public bool varyAlpha;
	public bool varyEmission;
	public bool varyIntensity;
	public bool varyRange;

	public float alpha, alphaRate = 0.1f, maxAlpha = 1.0f;
	public float emission, emissionRate = 10.0f, maxEmission = 100.0f;
	public float intensity, intensityRate = 0.5f, maxIntensity = 8.0f;
	public float range, rangeRate = 1.0f, maxRange = 10.0f;
	public Light light;

	public void IncreaseAlpha()
	{
		alpha = Raise(alpha, alphaRate, maxAlpha);
	}

	public void IncreaseEmission()
	{
		emission = Raise(emission, emissionRate, maxEmission);
	}

	public void IncreaseIntensity()
	{
		intensity = Raise(intensity, intensityRate, maxIntensity);
		if (light != null)
			light.intensity = intensity;
	}

	public void IncreaseRange()
	{
		range = Raise(range, rangeRate, maxRange);
		if (light != null)
			light.range = range;
	}

	static float Raise(float value, float rate, float max)
	{
		return Mathf.Min(value + rate * Time.deltaTime, max);
	}
}
