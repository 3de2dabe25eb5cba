/*
 * Each frame, steps every listed ParticleHelper in whichever of alpha, emission, intensity and
 * range its flags enable; ParticleHelper does the stepping itself.
 */
using UnityEngine;
using System.Collections.Generic;


public class Fire : MonoBehaviour
{
    public List<ParticleHelper> particles;
    // Update is called once per frame
    void Update()
    {
        foreach (var particle in particles)
        {
            if (particle.varyAlpha)
                particle.IncreaseAlpha();
            if (particle.varyEmission)
                particle.IncreaseEmission();
            if (particle.varyIntensity)
                particle.IncreaseIntensity();
            if (particle.varyRange)
                particle.IncreaseRange();
        }
    }
}
