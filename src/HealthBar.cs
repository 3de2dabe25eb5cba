using UnityEngine;

/// <summary>
/// Width of a health bar in percent; DamageReceiver starts it at 100 and lowers it by each hit.
/// </summary>
public class HealthBar : MonoBehaviour
{
    public int healthWidth;
}
