// Stands in for the shooter kit's weapon handler (weapon list, switching, firing) and its first-person form.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the weapons below the player (in hierarchy order) and wields one of them. Indexes are
/// 1-based; 0 means no weapon. While the player's Attack is active the current weapon fires every
/// FireRate seconds, each shot taking one unit from its bank and sending "OnShotFired" to this
/// object's scripts; an empty bank starts a Reload.
/// Until a weapon is chosen (StartWeapon or SetWeapon), the first weapon the player is given (the
/// first unit bank given to the inventory) is wielded.
/// </summary>
public class vp_WeaponHandler : MonoBehaviour
{
	/// <summary>The weapon wielded at Start (1-based, 0: none).</summary>
	public int StartWeapon;

	[NonSerialized] List<vp_Weapon> m_Weapons = new List<vp_Weapon>();
	[NonSerialized] int m_CurrentWeaponIndex;
	[NonSerialized] float m_NextFireTime;
	[NonSerialized] bool m_Chosen;

	/// <summary>
	/// The weapons found below this object, inactive ones too; looked up again while none is found.
	/// </summary>
	public List<vp_Weapon> Weapons
	{
		get
		{
			if (m_Weapons.Count == 0)
				m_Weapons.AddRange(GetComponentsInChildren<vp_Weapon>(true));
			return m_Weapons;
		}
	}

	public int CurrentWeaponIndex
	{
		get { return m_CurrentWeaponIndex; }
	}

	public vp_Weapon CurrentWeapon
	{
		get { return m_CurrentWeaponIndex > 0 && m_CurrentWeaponIndex <= Weapons.Count ? Weapons[m_CurrentWeaponIndex - 1] : null; }
	}

	protected virtual void Start()
	{
		SetWeapon(StartWeapon);
	}

	/// <summary>
	/// 1-based index of the weapon, 0 when it is not one of the handler's.
	/// </summary>
	public int GetWeaponIndex(vp_Weapon weapon)
	{
		return weapon == null ? 0 : Weapons.IndexOf(weapon) + 1;
	}

	/// <summary>
	/// Wields the weapon at the 1-based index and hides the others; an index out of range wields none.
	/// </summary>
	public virtual void SetWeapon(int weaponIndex)
	{
		if (weaponIndex < 0 || weaponIndex > Weapons.Count)
			weaponIndex = 0;
		m_CurrentWeaponIndex = weaponIndex;
		m_Chosen |= weaponIndex > 0;
		for (int i = 0; i < Weapons.Count; i++)
		{
			if (Weapons[i] != null)
				Weapons[i].Wield(i + 1 == weaponIndex);
		}
	}

	/// <summary>
	/// Wields the next (step 1) or previous (step -1) weapon that the player has a bank for, going
	/// round the list; false when there is none other.
	/// </summary>
	public bool SetNextWeapon(int step)
	{
		vp_PlayerInventory inventory = GetComponent<vp_PlayerInventory>();
		int count = Weapons.Count;
		int from = m_CurrentWeaponIndex != 0 ? m_CurrentWeaponIndex : (step > 0 ? 0 : count + 1);
		for (int n = 1; n < count || (n == count && m_CurrentWeaponIndex == 0); n++)
		{
			int index = ((from - 1 + step * n) % count + count) % count + 1;
			if (inventory == null || inventory.GetUnitBankOf(Weapons[index - 1]) != null)
			{
				SetWeapon(index);
				return true;
			}
		}
		return false;
	}

	protected virtual void Update()
	{
		vp_PlayerInventory inventory = GetComponent<vp_PlayerInventory>();
		if (!m_Chosen && inventory != null && inventory.FirstUnitBank != null)
			SetWeapon(Weapons.FindIndex(w => w != null && w.name == inventory.FirstUnitBank.name) + 1);
		vp_FPPlayerEventHandler player = GetComponent<vp_FPPlayerEventHandler>();
		vp_Weapon weapon = CurrentWeapon;
		if (player == null || weapon == null || !player.Attack.Active || player.Reload.Active || Time.time < m_NextFireTime)
			return;
		if (inventory == null || !inventory.TryUseLoadedUnit(weapon))
		{
			player.Reload.TryStart();
			return;
		}
		m_NextFireTime = Time.time + weapon.FireRate;
		weapon.Fire();
		SendMessage("OnShotFired", SendMessageOptions.DontRequireReceiver);
	}
}

public class vp_FPWeaponHandler : vp_WeaponHandler
{
}
