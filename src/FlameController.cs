/*
 * Holds a reference to a flame object assigned in the Inspector.
 */
using UnityEngine;

public class FlameController : MonoBehaviour {

	public GameObject Flame;
	
}
