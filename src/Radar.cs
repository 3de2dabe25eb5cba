using UnityEngine;

/// <summary>
/// The game screen's radar, referenced from UIGameResources.
/// </summary>
public class Radar : MonoBehaviour
{
}
