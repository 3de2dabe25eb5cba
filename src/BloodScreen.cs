using UnityEngine;

/// <summary>
/// The game screen's blood overlay, referenced from UIGameResources.
/// </summary>
public class BloodScreen : MonoBehaviour
{
}
