/*
 * A burning effect that lasts TimeHealth seconds. While it has a parent, each frame subtracts
 * damage from the parent's DamageToZombie health, so the loss is per frame: at 60 frames per
 * second the default 0.03 removes 1.8 per second. Without a parent it shrinks its particle
 * systems, and it is destroyed when its time runs out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FireMesh : MonoBehaviour
{

    public float TimeHealth = 10f;
    public float damage = 0.03f;
    private bool _flameDown;

    // Update is called once per frame
    void Update()
    {
        TimeHealth -= Time.deltaTime;
        if (TimeHealth > 0)
        {
            if (gameObject.transform.parent != null)
            {
                gameObject.GetComponentInParent<DamageToZombie>().CurrentHealth -= damage;
            }
            else if (!_flameDown)
            {
                // Once detached from its zombie, the flames shrink out instead of dealing damage;
                // the shrinking starts once.
                _flameDown = true;
                FlameDown(gameObject.GetComponentsInChildren<ParticleSystem>());
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }



    public void FlameDown(ParticleSystem[] part)
    {
		for (int i = 0; i < part.Length; i++)
		{
			StartCoroutine(TimeBurn(part[i]));
		}
    }

    /// <summary>
    /// Lowers start size by 0.05 every 0.1 seconds until it is zero or below; e.g. size 1 takes 20
    /// steps, about 2 seconds.
    /// </summary>
    IEnumerator TimeBurn(ParticleSystem part)
    {
        while (part.startSize > 0)
        {
            yield return new WaitForSeconds(0.1f);
            part.startSize -= 0.05f;
        }
    }
}
