/*
 * Component whose Start and Update methods are empty.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
	void Start ()
	{
	}

	void Update ()
	{
	}
}
