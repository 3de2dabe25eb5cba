// Stands in for the shooter kit's player inventory and its unit types and unit bank types.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A kind of ammunition, kept in the inventory as a count.
/// </summary>
public class vp_UnitType : ScriptableObject
{
}

/// <summary>
/// A weapon's magazine: holds up to Capacity units of Unit (when Unit is null, of the unit type
/// with the bank's name).
/// </summary>
public class vp_UnitBankType : ScriptableObject
{
	public vp_UnitType Unit;
	public int Capacity = 10;
}

/// <summary>
/// Counts the player's spare units by unit type and the units loaded in each unit bank. A weapon
/// uses the bank of its own name.
/// </summary>
public class vp_PlayerInventory : MonoBehaviour
{
	[NonSerialized] Dictionary<vp_UnitType, int> m_Units = new Dictionary<vp_UnitType, int>();
	[NonSerialized] Dictionary<vp_UnitBankType, int> m_Banks = new Dictionary<vp_UnitBankType, int>();
	[NonSerialized] vp_UnitBankType m_FirstUnitBank;

	/// <summary>The first unit bank the player was given, or null.</summary>
	public vp_UnitBankType FirstUnitBank
	{
		get { return m_FirstUnitBank; }
	}

	/// <summary>
	/// Adds amount spare units of the type (amount may be negative, the count stays at least 0).
	/// </summary>
	public bool TryGiveUnits(vp_UnitType unitType, int amount)
	{
		if (unitType == null)
			return false;
		m_Units[unitType] = Mathf.Max(0, GetUnitCount(unitType) + amount);
		return true;
	}

	/// <summary>
	/// Gives the player the bank, loaded with unitsLoaded units (at most its capacity). id is the
	/// kit's item id and is not used.
	/// </summary>
	public bool TryGiveUnitBank(vp_UnitBankType unitBank, int unitsLoaded, int id)
	{
		if (unitBank == null)
			return false;
		m_Banks[unitBank] = Mathf.Clamp(unitsLoaded, 0, unitBank.Capacity);
		if (m_FirstUnitBank == null)
			m_FirstUnitBank = unitBank;
		return true;
	}

	public int GetUnitCount(vp_UnitType unitType)
	{
		int count;
		return unitType != null && m_Units.TryGetValue(unitType, out count) ? count : 0;
	}

	/// <summary>
	/// The bank the player holds for this weapon (same name), or null.
	/// </summary>
	public vp_UnitBankType GetUnitBankOf(vp_Weapon weapon)
	{
		if (weapon == null)
			return null;
		foreach (vp_UnitBankType bank in m_Banks.Keys)
		{
			if (bank != null && bank.name == weapon.name)
				return bank;
		}
		return null;
	}

	/// <summary>
	/// The unit type a bank is filled with: its Unit, or the unit type held of the bank's name.
	/// </summary>
	public vp_UnitType GetUnitTypeOf(vp_UnitBankType bank)
	{
		if (bank == null || bank.Unit != null)
			return bank == null ? null : bank.Unit;
		foreach (vp_UnitType unitType in m_Units.Keys)
		{
			if (unitType != null && unitType.name == bank.name)
				return unitType;
		}
		return null;
	}

	public int GetLoadedUnits(vp_Weapon weapon)
	{
		vp_UnitBankType bank = GetUnitBankOf(weapon);
		return bank == null ? 0 : m_Banks[bank];
	}

	public int GetSpareUnits(vp_Weapon weapon)
	{
		return GetUnitCount(GetUnitTypeOf(GetUnitBankOf(weapon)));
	}

	public int GetCapacity(vp_Weapon weapon)
	{
		vp_UnitBankType bank = GetUnitBankOf(weapon);
		return bank == null ? 0 : bank.Capacity;
	}

	/// <summary>
	/// Takes one loaded unit from the weapon's bank; false when it is empty.
	/// </summary>
	public bool TryUseLoadedUnit(vp_Weapon weapon)
	{
		vp_UnitBankType bank = GetUnitBankOf(weapon);
		if (bank == null || m_Banks[bank] <= 0)
			return false;
		m_Banks[bank]--;
		return true;
	}

	/// <summary>
	/// Moves spare units into the weapon's bank up to its capacity; false when none can move.
	/// </summary>
	public bool TryReload(vp_Weapon weapon)
	{
		vp_UnitBankType bank = GetUnitBankOf(weapon);
		vp_UnitType unitType = GetUnitTypeOf(bank);
		if (bank == null || unitType == null)
			return false;
		int moved = Mathf.Min(bank.Capacity - m_Banks[bank], GetUnitCount(unitType));
		if (moved <= 0)
			return false;
		m_Banks[bank] += moved;
		m_Units[unitType] -= moved;
		return true;
	}
}
