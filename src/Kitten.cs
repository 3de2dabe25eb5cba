using System.Collections;
using UnityEngine;

/// <summary>
/// The smushball power-up, a child of the human. When shown it jumps onto the human after
/// jumpDelay seconds and heals him once; PowerUpsManager despawns it TimeKittenHealth seconds
/// after the jump.
/// </summary>
public class Kitten : MonoBehaviour
{
    public bool jump;
    public float jumpDelay = 1f;

    void OnEnable()
    {
        jump = false;
        StartCoroutine(Jump());
    }

    IEnumerator Jump()
    {
        yield return new WaitForSeconds(jumpDelay);
        jump = true;
        FreandlyFire human = GetComponentInParent<FreandlyFire>();
        if (human != null)
        {
            // HealthGuy heals a fixed share of the human's health, whatever is passed.
            human.HealthGuy(0);
        }
    }

    /// <summary>
    /// Hides the kitten and frees PowerUpsManager's slot, so another smushball can be used.
    /// </summary>
    public void DespawnKitten()
    {
        jump = false;
        if (PowerUpsManager.Instance != null && PowerUpsManager.Instance.ActiveKitten == gameObject)
        {
            PowerUpsManager.Instance.ActiveKitten = null;
        }
        gameObject.SetActive(false);
    }
}
