// Stands in for the shooter kit's player event handler and its activities, attempts and values.
using System;
using UnityEngine;

/// <summary>
/// Something the player does for a while. TryStart starts it when it is not active and
/// StartConditions (if any) allow; with a Duration it stops by itself that many seconds later.
/// </summary>
public class vp_Activity
{
	public Func<bool> StartConditions;
	public Func<float> Duration;
	public Action StartCallbacks;
	public Action StopCallbacks;
	float m_StopTime;

	public bool Active { get; private set; }

	/// <summary>
	/// With startIfAllowed false it only tells whether the activity could start.
	/// </summary>
	public bool TryStart(bool startIfAllowed = true)
	{
		if (Active || (StartConditions != null && !StartConditions()))
			return false;
		if (startIfAllowed)
		{
			Active = true;
			float duration = Duration != null ? Duration() : 0;
			m_StopTime = duration > 0 ? Time.time + duration : 0;
			if (StartCallbacks != null)
				StartCallbacks();
		}
		return true;
	}

	public bool TryStop(bool stopIfAllowed = true)
	{
		if (!Active)
			return false;
		if (stopIfAllowed)
		{
			Active = false;
			if (StopCallbacks != null)
				StopCallbacks();
		}
		return true;
	}

	/// <summary>
	/// Stops the activity once its duration has run out.
	/// </summary>
	public void Update()
	{
		if (Active && m_StopTime > 0 && Time.time >= m_StopTime)
			TryStop();
	}
}

/// <summary>
/// A one-off request that succeeds or not.
/// </summary>
public class vp_Attempt
{
	Func<bool> m_Handler;

	public vp_Attempt(Func<bool> handler)
	{
		m_Handler = handler;
	}

	public bool Try()
	{
		return m_Handler != null && m_Handler();
	}
}

/// <summary>
/// A value read from wherever the player keeps it.
/// </summary>
public class vp_Value<V>
{
	Func<V> m_Get;

	public vp_Value(Func<V> get)
	{
		m_Get = get;
	}

	public V Get()
	{
		return m_Get != null ? m_Get() : default(V);
	}
}

/// <summary>
/// The player's activities and values, answered by the weapon handler and inventory on the same
/// object: Attack (the weapon handler fires while it is active), Zoom, Reload (fills the current
/// weapon's bank from the spare units and lasts the weapon's ReloadDuration), weapon switching
/// and the current weapon's ammo: loaded (AmmoCount), spare (ClipCount) and bank capacity
/// (MaxAmmoCount).
/// </summary>
public class vp_FPPlayerEventHandler : MonoBehaviour
{
	// Runtime state, made for each instance by the constructor (so not copied by Instantiate).
	[NonSerialized] public vp_Activity Attack = new vp_Activity();
	[NonSerialized] public vp_Activity Zoom = new vp_Activity();
	[NonSerialized] public vp_Activity Reload = new vp_Activity();
	[NonSerialized] public vp_Attempt SetNextWeapon;
	[NonSerialized] public vp_Attempt SetPrevWeapon;
	[NonSerialized] public vp_Value<int> CurrentWeaponIndex;
	[NonSerialized] public vp_Value<int> CurrentWeaponAmmoCount;
	[NonSerialized] public vp_Value<int> CurrentWeaponClipCount;
	[NonSerialized] public vp_Value<int> CurrentWeaponMaxAmmoCount;

	public vp_FPPlayerEventHandler()
	{
		Func<vp_WeaponHandler> handler = () => GetComponent<vp_WeaponHandler>();
		Func<vp_PlayerInventory> inventory = () => GetComponent<vp_PlayerInventory>();
		Func<vp_Weapon> weapon = () => handler() != null ? handler().CurrentWeapon : null;
		Attack.StartConditions = () => weapon() != null;
		Zoom.StartConditions = () => weapon() != null;
		Reload.StartConditions = () => inventory() != null && inventory().TryReload(weapon());
		Reload.Duration = () => weapon() != null ? weapon().ReloadDuration : 0;
		SetNextWeapon = new vp_Attempt(() => handler() != null && handler().SetNextWeapon(1));
		SetPrevWeapon = new vp_Attempt(() => handler() != null && handler().SetNextWeapon(-1));
		CurrentWeaponIndex = new vp_Value<int>(() => handler() != null ? handler().CurrentWeaponIndex : 0);
		CurrentWeaponAmmoCount = new vp_Value<int>(() => inventory() != null ? inventory().GetLoadedUnits(weapon()) : 0);
		CurrentWeaponClipCount = new vp_Value<int>(() => inventory() != null ? inventory().GetSpareUnits(weapon()) : 0);
		CurrentWeaponMaxAmmoCount = new vp_Value<int>(() => inventory() != null ? inventory().GetCapacity(weapon()) : 0);
	}

	protected virtual void Update()
	{
		Attack.Update();
		Zoom.Update();
		Reload.Update();
	}
}
