// Stands in for the shooter kit's damage handler and damage info: health, damage taken and death.
using UnityEngine;

/// <summary>
/// What one hit carries: the amount and who dealt it.
/// </summary>
public class vp_DamageInfo
{
	public float Damage;
	public Transform Source;
	public Transform OriginalSource;

	public vp_DamageInfo(float damage, Transform source)
	{
		Damage = damage;
		Source = source;
		OriginalSource = source;
	}
}

/// <summary>
/// Keeps an object's health. Damage lowers CurrentHealth (never above MaxHealth) and calls Die once
/// it reaches zero; a handler that is disabled, inactive or already at zero takes no damage.
/// </summary>
public class vp_DamageHandler : MonoBehaviour
{
	public float MaxHealth = 1.0f;
	public float CurrentHealth;
	public Transform Source;
	public Transform OriginalSource;

	public Transform Transform
	{
		get { return transform; }
	}

	protected virtual void Awake()
	{
		CurrentHealth = MaxHealth;
	}

	protected virtual void OnEnable()
	{
	}

	public virtual void Damage(float damage)
	{
		Damage(new vp_DamageInfo(damage, null), null);
	}

	/// <summary>
	/// go is the object the hit came from (a weapon or an explosion), or null.
	/// </summary>
	public virtual void Damage(vp_DamageInfo damageInfo, GameObject go)
	{
		if (damageInfo == null || !enabled || !vp_Utility.IsActive(gameObject) || CurrentHealth <= 0)
			return;
		if (damageInfo.Source != null)
			Source = damageInfo.Source;
		if (damageInfo.OriginalSource != null)
			OriginalSource = damageInfo.OriginalSource;
		CurrentHealth = Mathf.Min(CurrentHealth - damageInfo.Damage, MaxHealth);
		if (CurrentHealth <= 0)
			Die();
	}

	/// <summary>
	/// Called once when health reaches zero. The kit's death effects are not reproduced here: the
	/// object stays as it is, and subclasses add what their death does.
	/// </summary>
	public virtual void Die()
	{
	}

	/// <summary>
	/// The damage handler on the collider's object or the nearest one above it, or null.
	/// </summary>
	public static vp_DamageHandler GetDamageHandlerOfCollider(Collider col)
	{
		return col == null ? null : col.GetComponentInParent<vp_DamageHandler>();
	}
}
