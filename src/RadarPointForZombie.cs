using UnityEngine;

/// <summary>
/// A zombie's marks on the radar: its point and the optional border mark. The zombie hides both and
/// sets dead when it dies.
/// </summary>
public class RadarPointForZombie : MonoBehaviour
{
    public GameObject radarObject;
    public GameObject borderObject;
    public bool dead;
}
