/*
 * After Time seconds, either destroys this object or only deactivates it, depending on destroy.
 */
using UnityEngine;
using System.Collections;

public class DestroyGo : MonoBehaviour {

	public float Time;
	public bool destroy;
	// Use this for initialization
	void Start () {
		if(destroy)
		Destroy(gameObject, Time);
		else
		StartCoroutine(WaitActiveSelf());
	}

	IEnumerator WaitActiveSelf()
	{
		yield return new WaitForSeconds(Time);
		gameObject.SetActive(false);
	}
}
