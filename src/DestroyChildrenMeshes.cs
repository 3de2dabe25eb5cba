/*
 * At start, moves each child of props that has a mesh, box or sphere collider under parent_. It
 * then strips that child's renderer, mesh filter, LOD group and animation, leaving only invisible
 * collision shapes. The three loops apply the same steps to each collider type.
 */
using UnityEngine;

public class DestroyChildrenMeshes : MonoBehaviour {
	public GameObject props;
	public Transform parent_;

	// Use this for initialization
	void Start () {
		MeshCollider[] collider = props.GetComponentsInChildren<MeshCollider>();
		for(int i = 0; i < collider.Length; i++)
		{
			collider[i].transform.SetParent(parent_);
			Destroy(collider[i].GetComponent<MeshRenderer>());
			Destroy(collider[i].GetComponent<LODGroup>());
			Destroy(collider[i].GetComponent<Animation>());
			Destroy(collider[i].GetComponent<MeshFilter>());
		}

		// The earlier loop already moved its objects out of props, so an object found there is not
		// found again here even if it also has a box collider.
		BoxCollider[] boxCollider = props.GetComponentsInChildren<BoxCollider>();
		for(int i = 0; i < boxCollider.Length; i++)
		{
			boxCollider[i].transform.SetParent(parent_);
			Destroy(boxCollider[i].GetComponent<MeshRenderer>());
			Destroy(boxCollider[i].GetComponent<LODGroup>());
			Destroy(boxCollider[i].GetComponent<Animation>());
			Destroy(boxCollider[i].GetComponent<MeshFilter>());
		}

		SphereCollider[] sphereCollider = props.GetComponentsInChildren<SphereCollider>();
		for(int i = 0; i < sphereCollider.Length; i++)
		{
			sphereCollider[i].transform.SetParent(parent_);
			Destroy(sphereCollider[i].GetComponent<MeshRenderer>());
			Destroy(sphereCollider[i].GetComponent<LODGroup>());
			Destroy(sphereCollider[i].GetComponent<Animation>());
			Destroy(sphereCollider[i].GetComponent<MeshFilter>());
		}
	}
}
