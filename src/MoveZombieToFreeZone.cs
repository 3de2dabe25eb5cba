/*
 * When a collider tagged Zombie with a ZombieBehaviour hits this object, ten times its forward
 * vector is added to its local position.
 */
using UnityEngine;

public class MoveZombieToFreeZone : MonoBehaviour
{
    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == "Zombie")
        {
            if (collision.collider.GetComponent<ZombieBehaviour>())
            {
                collision.collider.transform.localPosition += collision.collider.transform.forward * 10;
            }
        }
    }
}
