// Stands in for the shooter kit's weapon and first-person weapon components.
using UnityEngine;

/// <summary>
/// A weapon the weapon handler can wield. Its ammo bank in the inventory is the unit bank type of
/// the same name. Fire sends Damage to the damage handler hit by a ray along the main camera.
/// </summary>
public class vp_Weapon : MonoBehaviour
{
	public float Damage = 1.0f;
	/// <summary>Seconds between two shots.</summary>
	public float FireRate = 0.1f;
	public float Range = 100.0f;
	public float ReloadDuration = 1.0f;
	public bool Wielded;
	/// <summary>The weapon's visible model (the weapon's own object when no model is set).</summary>
	public GameObject WeaponModel;

	/// <summary>
	/// Shows (true) or hides (false) the weapon.
	/// </summary>
	public virtual void Wield(bool isWielding = true)
	{
		Wielded = isWielding;
		gameObject.SetActive(isWielding);
	}

	/// <summary>
	/// One shot: a ray from the main camera (this weapon's own transform when there is none) along
	/// its forward; the damage handler of what it hits first takes Damage. Returns the handler hit,
	/// or null.
	/// </summary>
	public virtual vp_DamageHandler Fire()
	{
		Camera cam = Camera.main;
		Transform from = cam != null ? cam.transform : transform;
		RaycastHit hit;
		if (!Physics.Raycast(new Ray(from.position, from.forward), out hit, Range) || hit.collider == null)
			return null;
		vp_DamageHandler handler = hit.collider.GetComponentInParent<vp_DamageHandler>();
		if (handler != null)
			handler.Damage(new vp_DamageInfo(Damage, transform.root), gameObject);
		return handler;
	}
}

/// <summary>
/// A first-person weapon: the weapon with its visible model (the weapon's own object when no
/// model is set).
/// </summary>
public class vp_FPWeapon : vp_Weapon
{
	protected virtual void Awake()
	{
		if (WeaponModel == null)
			WeaponModel = gameObject;
	}
}
