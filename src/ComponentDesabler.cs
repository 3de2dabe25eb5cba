/*
 * Disables the HumanBehaviour on the same object once secondsToDisable seconds have passed after
 * Start, using a coroutine wait.
 */
using System.Collections;
using UnityEngine;

public class ComponentDesabler : MonoBehaviour
{
    HumanBehaviour _human;
    public float secondsToDisable;
	void Start ()
	{
        _human = gameObject.GetComponent<HumanBehaviour>();
        StartCoroutine(Disable(secondsToDisable));
    }
    IEnumerator Disable(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        _human.enabled = false;
    }
}
