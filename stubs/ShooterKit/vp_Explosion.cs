// Stands in for the shooter kit's explosion: damages and pushes what lies within its radius.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DoExplode spawns FXPrefabs, then damages every damage handler within Radius once, by Damage
/// times DistanceModifier (1 at the centre, 0 at the edge), unless something stands between.
/// </summary>
public class vp_Explosion : MonoBehaviour
{
	public float Radius = 15.0f;
	public float Force = 1000.0f;
	public float UpForce = 10.0f;
	public float Damage = 10;
	public List<GameObject> FXPrefabs = new List<GameObject>();

	/// <summary>
	/// The fatality text events of the game (a type of the game's own code, hence dynamic here).
	/// </summary>
	public dynamic fatalityTexts;

	protected bool m_HaveExploded;
	protected float m_DistanceModifier;
	protected Collider m_TargetCollider;
	protected Transform m_TargetTransform;
	protected Rigidbody m_TargetRigidbody;
	protected vp_DamageHandler m_TargetDHandler;
	[NonSerialized] protected List<vp_DamageHandler> m_DHandlersHitByThisExplosion = new List<vp_DamageHandler>();

	public Transform Transform
	{
		get { return transform; }
	}

	/// <summary>
	/// 1 at the centre down to 0 at Radius, for the current target; worked out once per target
	/// (set m_DistanceModifier to 0 to work it out again).
	/// </summary>
	protected float DistanceModifier
	{
		get
		{
			if (m_DistanceModifier == 0 && m_TargetTransform != null)
				m_DistanceModifier = 1 - Mathf.Clamp01(Vector3.Distance(Transform.position, m_TargetTransform.position) / Radius);
			return m_DistanceModifier;
		}
	}

	public virtual void DoExplode()
	{
		m_HaveExploded = true;
		foreach (GameObject go in FXPrefabs)
		{
			if (go != null)
				vp_Utility.Instantiate(go, Transform.position, Transform.rotation);
		}
		m_DHandlersHitByThisExplosion.Clear();
		foreach (Collider col in Physics.OverlapSphere(Transform.position, Radius, -1))
		{
			if (col == null || col == GetComponent<Collider>())
				continue;
			m_DistanceModifier = 0;
			m_TargetCollider = col;
			m_TargetTransform = col.transform;
			if (TargetInCover())
				continue;
			m_TargetRigidbody = col.GetComponent<Rigidbody>();
			if (m_TargetRigidbody != null)
				AddRigidbodyForce();
			else
				AddUFPSForce();
			m_TargetDHandler = vp_DamageHandler.GetDamageHandlerOfCollider(col);
			if (m_TargetDHandler != null)
				DoUFPSDamage(DistanceModifier * Damage);
		}
	}

	/// <summary>
	/// True when a ray from the centre to the target first meets another collider (not the
	/// explosion's own, not one of the target's object).
	/// </summary>
	protected bool TargetInCover()
	{
		Vector3 toTarget = m_TargetTransform.position - Transform.position;
		float distance = toTarget.magnitude;
		if (distance < 0.01f)
			return false;
		RaycastHit hit;
		if (!Physics.Raycast(new Ray(Transform.position, toTarget / distance), out hit, distance))
			return false;
		if (hit.collider == null || hit.distance <= 0.01f || hit.collider == GetComponent<Collider>())
			return false;
		return hit.collider != m_TargetCollider && hit.transform.root != m_TargetTransform.root;
	}

	protected void AddRigidbodyForce()
	{
		Vector3 direction = (m_TargetTransform.position - Transform.position).normalized + Vector3.up * (UpForce / Mathf.Max(Force, 1));
		m_TargetRigidbody.AddForce(direction * Force * DistanceModifier);
	}

	/// <summary>
	/// The kit pushes its own character controllers here; none of them moves by force in this
	/// stand-in, so nothing is pushed.
	/// </summary>
	protected void AddUFPSForce()
	{
	}

	/// <summary>
	/// Damages the current target's handler, once per explosion.
	/// </summary>
	protected void DoUFPSDamage(float damage)
	{
		if (m_TargetDHandler == null || m_DHandlersHitByThisExplosion.Contains(m_TargetDHandler))
			return;
		m_DHandlersHitByThisExplosion.Add(m_TargetDHandler);
		m_TargetDHandler.Damage(new vp_DamageInfo(damage, Transform), gameObject);
	}
}
