// Stands in for the shooter kit's first-person controller and input components, which the game only enables or holds.
using UnityEngine;

/// <summary>
/// The player's movement controller. The player does not walk in this game: it only stands and turns
/// (see vp_FPCamera), so the controller has nothing to do.
/// </summary>
public class vp_FPController : MonoBehaviour
{
}

/// <summary>
/// The kit's keyboard and mouse input. The game drives the player from its own touch controls
/// (TouchControll, MobileController), so this one sends nothing.
/// </summary>
public class vp_FPInput : MonoBehaviour
{
}
