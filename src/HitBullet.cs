/*
 * Collects the object's direct children into _Geo once at Start. While a _head transform is set,
 * it spins that transform about the back axis at 180 degrees per second.
 */
using System.Collections.Generic;
using UnityEngine;

public class HitBullet : MonoBehaviour
{
	public List<GameObject> m_largeBloodBullet;
	private Transform _head;
	public List<GameObject> _Geo = new List<GameObject>();
	// Use this for initialization
	void Start ()
	{
		GetChild();
	}

	private void GetChild()
	{
		for (int i = 0; i < (gameObject.transform.childCount); i++) 
		{
			_Geo.Add(gameObject.transform.GetChild(i).gameObject);
		}
	}

	void OnEnable ()
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (_head != null)
		{
			_head.Rotate(Vector3.back, 180 * Time.deltaTime);
		}
	}
}
