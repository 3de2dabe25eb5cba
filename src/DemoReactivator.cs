/*
 * Every TimeDelayToReactivate seconds, starting at once, switches this object and each active
 * descendant off and on, rerunning their OnDisable and OnEnable callbacks.
 */
using UnityEngine;

public class DemoReactivator : MonoBehaviour
{
	public float TimeDelayToReactivate = 3;

	void Start()
	{

		InvokeRepeating ("Reactivate", 0, TimeDelayToReactivate);
	}

	void Reactivate ()
	{
		Transform[] childObjects = GetComponentsInChildren<Transform> ();

		foreach (Transform childTransform in childObjects) 
		{
			childTransform.gameObject.SetActive(false);
			childTransform.gameObject.SetActive(true);
		}
	}
}
