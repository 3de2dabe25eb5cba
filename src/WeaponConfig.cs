/*
 * Holds the weapon table set up in the inspector and keeps a single instance alive across scene
 * loads. On Start, if PlayerDataManager.WeaponsShopStats is empty, it fills that store from the
 * table, one thirteen-int list per weapon index, and makes weapon 0 the primary. GetSpecialAmmo
 * turns a price tier into ammo for a weapon's bullet type. weaponName maps an object name to a
 * WeaponCash value, which AddCashWeapon turns into a cash multiplier.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WeaponConfig : MonoBehaviour
{
    /// <summary>
    /// The list order sets the weapon index used as the key in WeaponsShopStats and by
    /// GetSpecialAmmo.
    /// </summary>
    [SerializeField]
	public List<WeaponsConfig> _Weapons;
    public Sprite GoldIcon;
	public Sprite MoneyIcon;
	public Sprite DolarsIcon;

    PlayerDataManager _playerManager;
	#region sinlgeton class: WeaponConfig

    public static WeaponConfig Instance
    {
        get { return _instance; }
        set { _instance = value; }
    }

    private static WeaponConfig _instance;

    /// <summary>
    /// A later copy destroys its whole GameObject and returns before setting anything, so the first
    /// instance and its table stay in use.
    /// </summary>
    private void Awake()
    {
        //If we don't have [Singleton Instance] set it to this
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            //Sure that this object doesn't get destroyed when we reload our Main scene
            _instance = this;
            // Passing the component keeps its GameObject alive; Start repeats the call with the
            // GameObject itself.
            DontDestroyOnLoad(this);
        }
    }

	#endregion

	#region Controlling Weapon funciton

	private void Start()
	{
        DontDestroyOnLoad(this.gameObject);
		// PlayerDataManager.Instance must already be set when Start runs, or AddWeaponDataManager
		// throws on its first access.
		_playerManager = PlayerDataManager.Instance;

        AddWeaponDataManager();
	}

	/// <summary>
	/// i indexes _Weapons and price must be exactly 10, 50 or 70; any other price, or the NONE
	/// bullet type, gives 0. For example, a Flame weapon at price 50 gets 750 rounds and a Rocket
	/// weapon at 10 gets 25.
	/// </summary>
	public int GetSpecialAmmo(int i, int price)
	{
		int ammo = 0;

		switch(_Weapons[i].BulletsType)
		{
			case WeaponsConfig.BulletType.NONE:
				ammo = 0;
				break;
			// Lighting and Soda share the same tiers: 75, 250 and 350.
			case WeaponsConfig.BulletType.Lighting:
				switch(price)
				{
					case 10:
						ammo = 75;
						break;
					case 50:
						ammo = 250;
						break;
					case 70:
						ammo = 350;
						break;
					default:
						ammo = 0;
						break;
				}
				break;
			case WeaponsConfig.BulletType.Poker_chips:
			switch(price)
				{
					case 10:
						ammo = 50;
						break;
					case 50:
						ammo = 400;
						break;
					case 70:
						ammo = 600;
						break;
					default:
						ammo = 0;
						break;
				}
			break;
			case WeaponsConfig.BulletType.Soda:
			switch(price)
				{
					case 10:
						ammo = 75;
						break;
					case 50:
						ammo = 250;
						break;
					case 70:
						ammo = 350;
						break;
					default:
						ammo = 0;
						break;
				}
			break;
			case WeaponsConfig.BulletType.Flame:
			switch(price)
				{
					case 10:
						ammo = 100;
						break;
					case 50:
						ammo = 750;
						break;
					case 70:
						ammo = 1000;
						break;
					default:
						ammo = 0;
						break;
				}
			break;
			case WeaponsConfig.BulletType.Hooks:
			switch(price)
				{
					case 10:
						ammo = 25;
						break;
					case 50:
						ammo = 150;
						break;
					case 70:
						ammo = 250;
						break;
					default:
						ammo = 0;
						break;
				}
			break;
			case WeaponsConfig.BulletType.Rocket:
			switch(price)
				{
					case 10:
						ammo = 25;
						break;
					case 50:
						ammo = 100;
						break;
					case 70:
						ammo = 150;
						break;
					default:
						ammo = 0;
						break;
				}
			break;
		}
		return ammo;
	}

    #region WeaponDataManager
    /// <summary>
    /// Serializable, so Unity shows and saves the list entries in the inspector.
    /// </summary>
    [Serializable]
    public class WeaponsConfig
    {
        public enum PurchaseType
        {
            GOLD = 0,
            MONEY,
            DOLARS
        }
        public enum WeaponType
        {
            BONUS,
            NORMAL
        }

        public int magazxineSize;
        public int lightningAmmo;
        public BulletType BulletsType;
        public int rateOfFire;
        public int reloadTime;
        public int recoil;
        public int damage;
        public int MAXmagazxineSize;
        public int MAXrateOfFire;
        public int MAXreloadTime;
        public int MAXrecoil;
        public int MAXdamage;
        public WeaponType Type = WeaponType.NORMAL;

        public enum BulletType
        {
            NONE,
            Lighting,
            Poker_chips,
            Soda,
            Flame,
            Hooks,
            Rocket
        }

        public GameObject Object;
        public Sprite ImageWeapon;

        public string name;
        public List<int> UpgradeWeaponPrices = new List<int>();

        public int UpgradeMagazineSizePrice;
        public bool StatusByLocked = true;
        public bool StatusLocked = true;
        public int cashToPurchase;
        public PurchaseType purchaseType;
        public int LevelUnLoked;

        public WeaponsConfig(int magazxineSize, int lightningAmmo, int rateOfFire, int reloadTime, int recoil, int damage, int MAXmagazxineSize, int MAXrateOfFire, int MAXreloadTime, int MAXrecoil, int MAXdamage, List<int> UpgradeWeaponPrices, int UpgradeMagazineSizePrice, int cashToPurchase, PurchaseType purchaseType, WeaponType Type, GameObject Object , Sprite ImageWeapon, bool StatusLocked, BulletType BulletsType, bool StatusByLocked, int LevelUnLoked)
        {
            this.magazxineSize = magazxineSize;
            this.lightningAmmo = lightningAmmo;
            this.BulletsType = BulletsType;
            this.rateOfFire = rateOfFire;
            this.reloadTime = reloadTime;
            this.recoil = recoil;
            this.damage = damage;

            this.MAXmagazxineSize = MAXmagazxineSize;
            this.MAXrateOfFire = MAXrateOfFire;
            this.MAXreloadTime = MAXreloadTime;
            this.MAXrecoil = MAXrecoil;
            this.MAXdamage = MAXdamage;
            this.Type = Type;
            this.Object = Object;
            this.ImageWeapon = ImageWeapon;

            this.StatusLocked = StatusLocked;
            this.StatusByLocked = StatusByLocked;
            this.LevelUnLoked = LevelUnLoked;

            // The caller's list is stored by reference, so later changes to it show here.
            this.UpgradeWeaponPrices = UpgradeWeaponPrices;

            this.UpgradeMagazineSizePrice = UpgradeMagazineSizePrice;

            this.cashToPurchase = cashToPurchase;
            this.purchaseType = purchaseType; 
        }
    }

	/// <summary>
	/// Runs only when WeaponsShopStats is empty, so stats already there are left untouched. Keys
	/// are the indexes 0..Count-1 of _Weapons.
	/// </summary>
	public void AddWeaponDataManager()
	{
		int metka  = 0;
		int metkaByLocked = 0;
		if(_playerManager.WeaponsShopStats.Count == 0)
		{
			for(int i = 0; i < _Weapons.Count; i++)
			{
				// metkaByLocked is 1 when StatusByLocked is true, metka when StatusLocked is true.
				if(_Weapons[i].StatusByLocked == true)
				{
					metkaByLocked = 1;
				}
				else
				{
					metkaByLocked = 0;
				}
				if(_Weapons[i].StatusLocked == true)
				{
					metka = 1;
				}
				else
				{
					metka = 0;
				}

				// List layout: 0 magazine size, 1 lightning ammo, 2 rate of fire, 3 reload time, 4
				// recoil, 5 damage, 6 to 10 the MAX values for magazine, rate, reload, recoil and
				// damage, 11 StatusLocked flag, 12 StatusByLocked flag.
				_playerManager.WeaponsShopStats.Add(i, new List<int>
				{
					_Weapons[i].magazxineSize,
					_Weapons[i].lightningAmmo,
					_Weapons[i].rateOfFire,
					_Weapons[i].reloadTime,
					_Weapons[i].recoil,
					_Weapons[i].damage,
					_Weapons[i].MAXmagazxineSize,
					_Weapons[i].MAXrateOfFire,
					_Weapons[i].MAXreloadTime,
					_Weapons[i].MAXrecoil,
					_Weapons[i].MAXdamage,
					metka,
					metkaByLocked
				});
			}
			// Needs at least one weapon whose Object has a child. The primary is stored by that
			// first child's name, which weaponName can later map, for example AK_47 to
			// GOLDENRUSSIAN.
			_playerManager.Primary = _Weapons[0].Object.transform.GetChild(0).name;
            _playerManager.NumPrimaryWeapon = 0;
		}
	}

    #endregion

		/// <summary>
		/// Multipliers rise from 1 for DIRTYDIANA to 8 for KING; any unlisted value gives 1.
		/// </summary>
		public float AddCashWeapon(WeaponCash weaponName)
    {
      float multiplier = 0;

      switch(weaponName)
		{
			case WeaponCash.DIRTYDIANA:
			multiplier = 1;
			break;
			case WeaponCash.NASTYBADGER:
			multiplier = 1.5f;
			break;
			case WeaponCash.LIBERATOR:
			multiplier = 2f;
			break;
			case WeaponCash.TZAR:
			multiplier = 2.5f;
			break;
			case WeaponCash.WILDBOAR:
			multiplier = 3f;
			break;
			case WeaponCash.GOLDENRUSSIAN:
			multiplier = 4f;
			break;
			case WeaponCash.DESTRUCTOR:
			multiplier = 5f;
			break;
			case WeaponCash.SHARK:
			multiplier = 6f;
			break;
			case WeaponCash.BEAST:
			multiplier = 7f;
			break;
			case WeaponCash.KING:
			multiplier = 8f;
			break;
			default:
			multiplier = 1f;
			break; 
		}
      return multiplier;
    }

    /// <summary>
    /// Matches exact, case-sensitive names. An unmatched name, null included, falls back to
    /// DIRTYDIANA, whose multiplier is 1. For example, "TAR_21" gives DESTRUCTOR, which
    /// AddCashWeapon turns into 5.
    /// </summary>
    public WeaponCash weaponName(string name)
    {
      WeaponCash wpName = WeaponCash.DIRTYDIANA;
      if(name == "Dragunov-SVU")
      {
        wpName = WeaponCash.TZAR;
      }
      else if(name == "W0_M9A1")
      {
        wpName = WeaponCash.DIRTYDIANA;
      }
      else if(name == "W9_CBJ-MS")
      {
        wpName = WeaponCash.NASTYBADGER;
      }
      else if(name == "W5_Remington R5RGP")
      {
        wpName = WeaponCash.LIBERATOR;
      }
      else if(name == "W10_VEPR")
      {
        wpName = WeaponCash.WILDBOAR;
      }
      else if(name == "AK_47")
      {
        wpName = WeaponCash.GOLDENRUSSIAN;
      }
      else if(name == "TAR_21")
      {
        wpName = WeaponCash.DESTRUCTOR;
      }
      else if(name == "Vector")
      {
        wpName = WeaponCash.SHARK;
      }
      else if(name == "W8_PP19 Bizon")
      {
        wpName = WeaponCash.BEAST;
      }
      else if(name == "ARX 160")
      {
        wpName = WeaponCash.KING;
      }
      return wpName;
    }

	#endregion
}
