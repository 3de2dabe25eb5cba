using UnityEngine;

public class FireAudio : MonoBehaviour
{


    // Update is called once per frame
    void Update()
    {
        // Volume follows the particle start alpha doubled, so an alpha of 0.5 already gives full
        // volume.
        GetComponent<AudioSource>().volume = GetComponent<ParticleSystem>().startColor.a * 2;
    }
}
