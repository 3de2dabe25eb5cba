/*
 * Takes the weapon table from the WeaponConfig instance at Start; WeaponsToList then assigns the
 * weapons GameObjects to the entries' Object fields by position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WeaponList : MonoBehaviour 
{
	public WeaponConfig weaponConfig;

    private List<WeaponConfig.WeaponsConfig> _Weapons = new List<WeaponConfig.WeaponsConfig>();

    public List<GameObject> weapons;
	// Use this for initialization
	void Start () 
	{
		weaponConfig = WeaponConfig.Instance;
        // This shares WeaponConfig's own list, so WeaponsToList changes its entries; weapons needs
        // at least as many items as _Weapons.
        _Weapons = weaponConfig._Weapons;
	}

	public void WeaponsToList()
	{
		int i = 0;
		foreach(var weapon in _Weapons)
            {
                weapon.Object = weapons[i];
                i++;
            }
	}
}
