/*
 * Deactivates the assigned Bullet object when ActiveBullet is called.
 */
using UnityEngine;

public class HideBullet : MonoBehaviour
{
	public GameObject Bullet;

	public void ActiveBullet()
	{
		Bullet.SetActive(false);
	}
}
