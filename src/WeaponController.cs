/*
 * Sets up the player's primary and secondary weapons from the saved loadout and switches between
 * them. Start caches components and singletons, reads the loadout indexes and calls GetWeapon.
 * GetWeapon finds the weapons named by PlayerDataManager.Primary and Secondary among the weapon
 * handler's weapons, gives each its ammo and unit bank, and stores them in Primary and Secondary.
 * Swipe and the Q and E keys in Update call TapPrimary or TapSecondary, which select the weapon,
 * update weaponState, weaponId, isPrimary, the icon and the crosshair, and start Wait. The _tap
 * flag stays set from a tap until Wait ends 0.2 seconds later, and blocks key switching meanwhile.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;


public class WeaponController : MonoBehaviour {

    vp_FPPlayerEventHandler FPPlayer;
    /// <summary>
    /// Unit bank types searched by GetUnitBank; a bank is found only if its name equals the weapon
    /// object's name.
    /// </summary>
    public List<vp_UnitBankType> Weapons;
    /// <summary>
    /// Ammo unit types; GetWeapon gives units of the entry whose name equals the primary or
    /// secondary name.
    /// </summary>
    public List<vp_UnitType> type;
    
    /// <summary>
    /// Currently selected weapon; Swipe compares it with Secondary to decide which way to switch,
    /// and the taps stop its audio before replacing it.
    /// </summary>
    public vp_Weapon weaponState;
    vp_Weapon Primary;
    vp_Weapon Secondary;
    /// <summary>
    /// Indexes into _weaponConfig._Weapons and WeaponsShopStats for the two weapons; numSecondary
    /// keeps its default 0 when no secondary is set.
    /// </summary>
    int numPrimary, numSecondary;
    /// <summary>
    /// Index of the selected weapon, used to pick the icon from _weaponConfig._Weapons.
    /// </summary>
    public int weaponId;
    PlayerDataManager _playerManager;
    WeaponConfig _weaponConfig;
    Image _weaponImage;
    int  i;
    bool  _zoomActive;
    /// <summary>
    /// Set only by Wait: true after a secondary tap, false after a primary tap.
    /// </summary>
    bool  _secondaryHeld;
    bool  _fireFalse;
    /// <summary>
    /// While true, Swipe and the key switching in Update do nothing.
    /// </summary>
    public bool _reload;
    /// <summary>
    /// Set by each tap and cleared by Wait, so a second key press within 0.2 seconds is ignored.
    /// </summary>
    bool  _tap;
    /// <summary>
    /// _ImageCrosshair keeps the crosshair sprite found at Start; _ImageCrosshairCircle is chosen
    /// by the secondary's name on the first TapSecondary.
    /// </summary>
    Sprite _ImageCrosshair;
    Sprite _ImageCrosshairCircle;
    vp_SimpleCrosshair _SimpleCrosshair;
    /// <summary>
    /// Ammo unit type of the primary, set only when the primary's config type is NORMAL; AddAmmo
    /// gives units of this type.
    /// </summary>
    vp_UnitType _type;
    //new param
    public GameObject PrefMuzzle;
    public bool isPrimary;
    /// <summary>
    /// Ammo packs waiting to be added; TapPrimary adds them through AddAmmo and clears the count.
    /// </summary>
    public int AmmoPacks;
    /// <summary>
    /// Becomes true once the first TapSecondary has chosen _ImageCrosshairCircle, so that choice
    /// runs only once.
    /// </summary>
    bool isStart;
    void Start() {
        _SimpleCrosshair = gameObject.GetComponent<vp_SimpleCrosshair>();
        // Saved before any tap assigns m_ImageCrosshair, so switching back can restore the
        // original sprite.
        _ImageCrosshair = _SimpleCrosshair.m_ImageCrosshair;
        _weaponImage = UIGameResources.Instance.GameScreen.WeaponIcon;
        _weaponConfig = WeaponConfig.Instance;
        FPPlayer = gameObject.GetComponent<vp_FPPlayerEventHandler>();
        _playerManager = PlayerDataManager.Instance;
        numPrimary = _playerManager.NumPrimaryWeapon;

       
        // numSecondary is read only when a secondary name is set; an empty name means no secondary
        // weapon.
        if (PlayerDataManager.Instance.Secondary != string.Empty)
        {
            numSecondary = _playerManager.NumSecondaryWeapon;
            
        }
       
        // Runs last because it reads numPrimary and numSecondary.
        GetWeapon();
    }

    void GetWeapon()
    { 
        // The primary is the first weapon set up, so shots count for it until a secondary tap.
        isPrimary = true;
        gameObject.GetComponent<vp_FPWeaponHandler>().Weapons.ForEach(delegate (vp_Weapon weapon) { 
            if(weapon.name == PlayerDataManager.Instance.Primary) { 
                weaponState = weapon;
                weaponId = numPrimary;

                vp_UnitBankType _unitBank = GetUnitBank(weapon.name);
                type.ForEach(delegate (vp_UnitType unitType) {
                    if (unitType.name == PlayerDataManager.Instance.Primary)
                    {
                        // NORMAL weapons get five times stats [0] as spare units, where stats [0]
                        // is also the bank capacity; other types get stats [1] minus stats [0].
                        // Example: stats {30, 100} gives 150 spare units for NORMAL, or 70
                        // otherwise.
                        if (_weaponConfig._Weapons[numPrimary].Type == WeaponConfig.WeaponsConfig.WeaponType.NORMAL)
                        {
                            gameObject.GetComponent<vp_PlayerInventory>().TryGiveUnits(unitType, _playerManager.WeaponsShopStats[numPrimary][0] * 5);
                            _type = unitType;
                        }
                        else
                        {
                            gameObject.GetComponent<vp_PlayerInventory>().TryGiveUnits(unitType, _playerManager.WeaponsShopStats[numPrimary][1] - _playerManager.WeaponsShopStats[numPrimary][0]);
                        }
                    }
                });
                // Capacity is stats [0], and the same value is passed when the bank is given, so
                // with stats {30, 100} a non-NORMAL primary has 30 in the bank plus 70 spare, 100
                // in all.
                _unitBank.Capacity = _playerManager.WeaponsShopStats[numPrimary][0];

                this.gameObject.GetComponent<vp_PlayerInventory>().TryGiveUnitBank(_unitBank, _playerManager.WeaponsShopStats[numPrimary][0], 0);

                _weaponImage.sprite = _weaponConfig._Weapons[numPrimary].ImageWeapon;
                Primary = weapon;
            }
        });
       
        // Second pass for the secondary, which matches nothing when no secondary name is set;
        // unlike the primary pass it does not set _type, so AddAmmo only adds the primary's ammo.
        gameObject.GetComponent<vp_FPWeaponHandler>().Weapons.ForEach(delegate (vp_Weapon weapon)
        {
            if (PlayerDataManager.Instance.Secondary != string.Empty)
            {
                if (weapon.name == PlayerDataManager.Instance.Secondary)
                {
                     
                    vp_UnitBankType _unitBank = GetUnitBank(weapon.name);
                    type.ForEach(delegate (vp_UnitType unitType) {
                        if (unitType.name == PlayerDataManager.Instance.Secondary)
                        {
                            if (_weaponConfig._Weapons[numSecondary].Type == WeaponConfig.WeaponsConfig.WeaponType.NORMAL)
                            {
                                gameObject.GetComponent<vp_PlayerInventory>().TryGiveUnits(unitType, _playerManager.WeaponsShopStats[numSecondary][0] * 5);
                            }
                            else
                            {
                                gameObject.GetComponent<vp_PlayerInventory>().TryGiveUnits(unitType, _playerManager.WeaponsShopStats[numSecondary][1] - _playerManager.WeaponsShopStats[numSecondary][0]);
                            }
                        }
                    });
                    // Capacity is the smaller of stats [0] and stats [1]: stats {8, 5} gives 5,
                    // and stats {8, 20} gives 8.
                    if (_playerManager.WeaponsShopStats[numSecondary][1] > _playerManager.WeaponsShopStats[numSecondary][0])
                    {
                        _unitBank.Capacity = _playerManager.WeaponsShopStats[numSecondary][0];
                    }
                    else
                    {
                        _unitBank.Capacity = _playerManager.WeaponsShopStats[numSecondary][1];
                    }
                    this.gameObject.GetComponent<vp_PlayerInventory>().TryGiveUnitBank(_unitBank, _playerManager.WeaponsShopStats[numSecondary][0], 0);
                    
                   
                    Secondary = weapon;

                }
            }
        });

    }

    /// <summary>
    /// Returns the first entry of Weapons whose name matches, or null when none does.
    /// </summary>
    vp_UnitBankType GetUnitBank(string name)
    {
        foreach (vp_UnitBankType item in Weapons)
        {
            if (item.name == name)
            {
                return item;
            }
        }

        return null;
    }

    public void Swipe()
    {
        if (!this._reload)
        {
            TouchControll _touch = GameManager.Instance.CFreak.GetComponent<TouchControll>();
            // An active zoom is ended before switching, so the next weapon starts unzoomed.
            if (_touch.GetZoomState)
            {
                _touch.ZoomClick(_touch._imageZoom);
            }

            // From the secondary it goes to the primary, and from anything else to the secondary,
            // which TapSecondary ignores when no secondary is set.
            if (weaponState == Secondary)
            {
                TapPrimary();
            }
            else
            {
                TapSecondary();
            }
        }
    }
   
    /// <summary>
    /// Holding the primary means Wait(false) sets _secondaryHeld to false after the delay, so E
    /// switches next.
    /// </summary>
    void TapPrimary() {
       
        isPrimary = true;
        this._tap = true;
        // Raises the event handler's next-weapon request, then selects Primary directly by its
        // index in the weapon handler.
        this.FPPlayer.SetNextWeapon.Try();

        ((vp_FPWeapon)gameObject.GetComponent<WeaponController>().weaponState).WeaponModel.GetComponentInParent<AudioSource>().Stop();
        // weaponState still holds the outgoing weapon on the line above, so the audio stopped
        // there belongs to the weapon being put away.
        StartCoroutine(Wait(false));
        gameObject.GetComponent<vp_WeaponHandler>().SetWeapon(gameObject.GetComponent<vp_WeaponHandler>().GetWeaponIndex(Primary));
        weaponState = Primary;
        weaponId = numPrimary;
        if (gameObject.GetComponent<vp_WeaponHandler>().CurrentWeapon != null)
        {
            gameObject.GetComponent<vp_WeaponHandler>().CurrentWeapon.Wield(true);
        }
        // The icon follows weaponId, which now equals numPrimary.
        _weaponImage.sprite = _weaponConfig._Weapons[weaponId].ImageWeapon;

        

        // The fishing pole hides the second child of CFreak and uses _ImageCrosshairCircle, which
        // only TapSecondary assigns; other primaries show that child and the saved crosshair.
        if (weaponState.name == "fishingPole_swing")
        {
            GameManager.Instance.CFreak.transform.GetChild(1).gameObject.SetActive(false);
            MocTrueFalse(false);
            gameObject.GetComponent<vp_SimpleCrosshair>().m_ImageCrosshair = _ImageCrosshairCircle;
        }
        else
        {
            GameManager.Instance.CFreak.transform.GetChild(1).gameObject.SetActive(true);
            MocTrueFalse(true);
            gameObject.GetComponent<vp_SimpleCrosshair>().m_ImageCrosshair = _ImageCrosshair;
        }

        // Pending packs are added when the primary is drawn and then zeroed, so each pack is added
        // once.
        if (AmmoPacks > 0)
        {
            AddAmmo(AmmoPacks);
            AmmoPacks = 0;
        }
    }
    void TapSecondary() {
        // Without a secondary the whole method does nothing, so a Swipe from the primary leaves
        // the weapon unchanged.
        if (PlayerDataManager.Instance.Secondary != string.Empty) { 
            this._tap = true;
            isPrimary = false;
            // Raises the previous-weapon request, stops the outgoing weapon's audio, starts
            // Wait(true) and then selects Secondary by its index.
            this.FPPlayer.SetPrevWeapon.Try();
            ((vp_FPWeapon)gameObject.GetComponent<WeaponController>().weaponState).WeaponModel.GetComponentInParent<AudioSource>().Stop();
            StartCoroutine(Wait(true));
            gameObject.GetComponent<vp_WeaponHandler>().SetWeapon(gameObject.GetComponent<vp_WeaponHandler>().GetWeaponIndex(Secondary));
            weaponState = Secondary;
            weaponId = numSecondary;
            if (gameObject.GetComponent<vp_WeaponHandler>().CurrentWeapon != null)
            {
                gameObject.GetComponent<vp_WeaponHandler>().CurrentWeapon.Wield(true);
            }
            // Picks the circle sprite from m_ImageCrosshairCircle by the secondary's name, indexes
            // 0 to 5; any other name leaves it unset. Secondary is assigned only in GetWeapon, so
            // choosing once is enough.
            if (!isStart) {
                if (weaponState.name == "fishingPole_swing")
                {
                    _ImageCrosshairCircle = _SimpleCrosshair.m_ImageCrosshairCircle[0];
                }
                else if (weaponState.name == "Flame_Launcher")
                {
                    _ImageCrosshairCircle = _SimpleCrosshair.m_ImageCrosshairCircle[1];
                }
                else if (weaponState.name == "Poker_Chips_GUN")
                {
                     _ImageCrosshairCircle = _SimpleCrosshair.m_ImageCrosshairCircle[2];
                }
                else if (weaponState.name == "rocket_Launcher_recoil")
                {
                    _ImageCrosshairCircle = _SimpleCrosshair.m_ImageCrosshairCircle[3];
                }
                else if (weaponState.name == "Rail_Gun_Rifle")
                {
                    _ImageCrosshairCircle = _SimpleCrosshair.m_ImageCrosshairCircle[4];
                }
                else if (weaponState.name == "Soda_Can_Launcher")
                {
                    _ImageCrosshairCircle = _SimpleCrosshair.m_ImageCrosshairCircle[5];
                }
                isStart = true;
            }



            _weaponImage.sprite = _weaponConfig._Weapons[weaponId].ImageWeapon;
            // The fishing pole hides the CFreak child and uses the circle; Soda_Can_Launcher and
            // Flame_Launcher also hide it, and every other secondary shows it.
            if (weaponState.name == "fishingPole_swing")
            {
                GameManager.Instance.CFreak.transform.GetChild(1).gameObject.SetActive(false);
                MocTrueFalse(false);
                gameObject.GetComponent<vp_SimpleCrosshair>().m_ImageCrosshair = _ImageCrosshairCircle;

            }
            else
            {
                if (weaponState.name == "Soda_Can_Launcher")
                {
                    GameManager.Instance.CFreak.transform.GetChild(1).gameObject.SetActive(false);
                }
                else if (weaponState.name == "Flame_Launcher") {
                    GameManager.Instance.CFreak.transform.GetChild(1).gameObject.SetActive(false);
                }
                else
                {
                    GameManager.Instance.CFreak.transform.GetChild(1).gameObject.SetActive(true);
                }
                
                MocTrueFalse(true);
                gameObject.GetComponent<vp_SimpleCrosshair>().m_ImageCrosshair = _ImageCrosshair;
            }

            // These checks override the default sprite set just above, so Flame_Launcher,
            // Poker_Chips_GUN, rocket_Launcher_recoil, Rail_Gun_Rifle and Soda_Can_Launcher also
            // end with the circle sprite.
            if (weaponState.name == "Flame_Launcher") {
                gameObject.GetComponent<vp_SimpleCrosshair>().m_ImageCrosshair = _ImageCrosshairCircle;
            }
            if (weaponState.name == "Poker_Chips_GUN")
            {
                gameObject.GetComponent<vp_SimpleCrosshair>().m_ImageCrosshair = _ImageCrosshairCircle;
            }
            if (weaponState.name == "rocket_Launcher_recoil")
            {
                gameObject.GetComponent<vp_SimpleCrosshair>().m_ImageCrosshair = _ImageCrosshairCircle;
            }
            if (weaponState.name == "Rail_Gun_Rifle")
            {
                gameObject.GetComponent<vp_SimpleCrosshair>().m_ImageCrosshair = _ImageCrosshairCircle;
            }
            if (weaponState.name == "Soda_Can_Launcher")
            {
                gameObject.GetComponent<vp_SimpleCrosshair>().m_ImageCrosshair = _ImageCrosshairCircle;
            }
        }
    }
    void MocTrueFalse(bool MocActive)
    {
    }
    public void AddAmmo(int Pack)
    {
        // Gives Pack times the primary's stats [0] units of _type; for example, two packs with
        // stats [0] of 30 give 60 units.
        gameObject.GetComponent<vp_PlayerInventory>().TryGiveUnits(_type, _playerManager.WeaponsShopStats[numPrimary][0] * Pack);

    }
    /// <summary>
    /// The kit's weapon handler sends this for each shot fired, counted for the round by the weapon
    /// held.
    /// </summary>
    void OnShotFired()
    {
        PlayerDataManager.Instance.Fire();
        if (isPrimary)
            PlayerStatsBehaviour.Instance.shotsCountsP++;
        else
            PlayerStatsBehaviour.Instance.shotsCountsS++;
    }
    void Update()
    {
        
        // Key switching is ignored while the fire button is held or a reload is running.
        // _secondaryHeld records which weapon Wait last marked as held, so Q only works from the
        // secondary and E only from the primary.
        if (!Input.GetMouseButton(0) && !_reload)
        {
            if (this._secondaryHeld && !this._tap && Input.GetKeyDown(KeyCode.Q))
            {
                TapPrimary();
            }

            // E switches to the secondary, or to the primary when none is set; it sets _tap and
            // starts Wait(true) itself before the tap method starts its own Wait.
            if (!this._secondaryHeld && !this._tap && Input.GetKeyDown(KeyCode.E))
            {
                this._tap = true;
                StartCoroutine(Wait(true));
                if (PlayerDataManager.Instance.Secondary != string.Empty)
                {
                    TapSecondary();
                }
                else
                {
                    TapPrimary();
                }
                
            }
        }
    }

    /// <summary>
    /// After 0.2 seconds, records the held weapon as secondaryHeld, re-enables switching and
    /// resets the weapon camera's far clip plane.
    /// </summary>
    IEnumerator Wait(bool secondaryHeld)
    {
        yield return new WaitForSeconds(0.2f);
        _secondaryHeld = secondaryHeld;
        this._tap = false;
        GameObject.Find("WeaponCamera").GetComponent<Camera>().farClipPlane = 1000;
    }
}
