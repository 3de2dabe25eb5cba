/*
 * Runs a weapon shop screen. It shows one weapon at a time from the list held by the WeaponList on
 * Rot, draws that weapon's upgrade stats from PlayerDataManager.WeaponsShopStats, and lets the
 * player buy weapons, upgrade them and assign them to a primary or secondary slot. OnEnable loads
 * the list and the current weapon, and nearly every action ends in RefreshPanel, which redraws
 * stats, slot markers, lock visuals and prices from the shared stats row. Browsing runs through
 * NextWeaponButtonClicked and PrevWeaponButtonClicked, reached from buttons or from horizontal
 * drags read in Update. numWeapon indexes both _Weapons and the stats table, and browsing bounds
 * it by Rot's child count, so the three must line up.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;


public class WeaponShopScreen : MonoBehaviour, IScreen
{
    /// <summary>
    /// Holds the Scrollbar whose value acts as the slot tab: 0 for the primary side, which browses
    /// NORMAL weapons, and 1 for the secondary side, which browses the other types. Browsing reads
    /// it, and RefreshPanel and the tab handlers set it.
    /// </summary>
    public GameObject SliderBtn;

    public Button btnPrimaryUNLOCKED;
    public Button btnSecondaryUNLOCKED;
    public Button btnSecondaryLocked;

    /// <summary>
    /// Slot markers set by RefreshPanel according to which stored slot, if any, holds the shown
    /// weapon. When column 11 of the stats row is non-zero, the lock section hides all four.
    /// </summary>
    public GameObject primaryUNLOCKED;
    public GameObject primaryIsYour;
    public GameObject secondaryUNLOCKED;
    public GameObject secondaryIsYour;
    public GameObject Locked;

    /// <summary>
    /// Shortage panels opened when a charge is refused: backs after MinusCash, gold after
    /// MinusGold.
    /// </summary>
    public GameObject backs;
    public GameObject gold;

    public GameObject UnlockButton;
    public GameObject UnlockPanel;
    public Text NameWeapon;
    public GameObject BackButton;
    public GameObject PrevWeaponButton;
    public GameObject NextWeaponButton;
    /// <summary>
    /// Parent of every weapon model. Its child count bounds browsing, and its weaponLock flag
    /// blocks new navigation while it is set.
    /// </summary>
    public RotationWeapon Rot;

    public Text rateOfFireText;
    public Transform rateOfFireSlider;
    public Image rateOfFireUpgraded;
    public Button rateOfFireBoostBtn;

    /// <summary>
    /// Magazine size is drawn as two stretched bars, yellow for the value and grey for the max,
    /// instead of the segmented slider the other stats use.
    /// </summary>
    public GameObject panelMagazxineSize;
    public Text magazxineSizeText;
    public Transform magazxineSizeSliderYellow;
    public Transform magazxineSizeSliderGrey;
    public Image magazxineSizeUpgraded;
    public Button magazxineSizeBoostBtn;

    /// <summary>
    /// Shown in place of the magazine panel for non-NORMAL weapons. Each lightningAmmoIcon entry is
    /// matched by its object name against the weapon's BulletsType followed by "_icon".
    /// </summary>
    public GameObject panelLightningAmmo;
    public Text lightningAmmoText;
    public Button lightningAmmoBoostBtn;
    public List<Image> lightningAmmoIcon = new List<Image>();

    public Text reloadTimeText;
    public Transform reloadTimeSlider;
    public Image reloadTimeUpgraded;
    public Button reloadTimeBoostBtn;
 
    public Text recoilText;
    public Transform recoilSlider;
    public Image recoilUpgraded;
    public Button recoilBoostBtn;

    public Text damageText;
    public Transform damageSlider;
    public Image damageUpgraded;
    public Button damageBoostBtn;

    /// <summary>
    /// Set in WaitStartMenu. RefreshPanel, the boosts and the purchase handlers dereference it, so
    /// they need OnEnable to have run first.
    /// </summary>
    private PlayerDataManager _playerManager;
    private WeaponConfig _weaponConfig;
    
    /// <summary>
    /// Index of the shown weapon into _Weapons and into WeaponsShopStats. Each stats row uses fixed
    /// columns: 0 for magazine size with its max in 6, 1 for the special ammo count, 2 to 5 for
    /// rate of fire, reload time, recoil and damage with their maxes in 7 to 10, and 11 and 12 as
    /// flags that the purchase and level checks reset to 0.
    /// </summary>
    public int numWeapon;

    public Text Multiplier;
    public GameObject MultiplierPanel;
    /// <summary>
    /// Taken from the WeaponList config in WaitStartMenu and indexed by numWeapon, in step with the
    /// stats table.
    /// </summary>
    private List<WeaponConfig.WeaponsConfig> _Weapons = new List<WeaponConfig.WeaponsConfig>();
    public Text PriceBuyWeapon;

	/// <summary>
	/// Three ammo-offer rows filled by ButtonBuyBullets. ShopCostText holds the matching amount
	/// labels in the order of the gold prices 10, 50 and 70.
	/// </summary>
	public List<Image> ShopOnelightningAmmoIcon = new List<Image>();
	public List<Image> ShopTwolightningAmmoIcon = new List<Image>();
	public List<Image> ShopThreelightningAmmoIcon = new List<Image>();

    public List<Text> ShopCostText = new List<Text>();

    public Button SpecialInfoBtn;
    public GameObject AmmoInfoPanel;

    /// <summary>
    /// Number of stats found at their max during one RefreshPanel. It is reset at the start of that
    /// pass and tested against 4 at its end.
    /// </summary>
    private  int countFullyUpgrade;
    /// <summary>
    /// Palette indices: 0 to 7 colour filled segments, 8 colours an empty segment below the max,
    /// and 9 colours a segment beyond the max. The array therefore needs at least 10 entries.
    /// </summary>
    private  Color[] _sliderColors;

    /// <summary>
    /// Fetches the palette from PlayerDataManager on the first call and reuses the same array
    /// afterwards.
    /// </summary>
    private  Color GetColor(int step)
    {
        if (_sliderColors == null)
        {
            _sliderColors = PlayerDataManager.Instance.sliderColors;
        }

        return _sliderColors[step];
    }

    /// <summary>
    /// Colours the eight child images named Part1 to Part8. With value 3 and max 6, parts 1 to 3
    /// take colours 0 to 2, parts 4 to 6 take colour 8, and parts 7 and 8 take colour 9. Any value
    /// of 8 or more fills every part.
    /// </summary>
    private  void DrawSlider(Transform slider, int value, int max)
    {
        for (int i = 0; i < 8; i++)
        {
            if (i < value)
            {
                slider.Find("Part" + (i + 1)).GetComponent<Image>().color = GetColor(i);
            }
            else
            {
                if (i < max)
                    slider.Find("Part" + (i + 1)).GetComponent<Image>().color = GetColor(8);
                else
                    slider.Find("Part" + (i + 1)).GetComponent<Image>().color = GetColor(9);
            }
        }
    }
    /// <summary>
    /// Sets the bar widths directly in UI units, keeping their heights. Grey spans the max and
    /// yellow spans the current value, both already scaled by the caller.
    /// </summary>
    private  void DrawSlider(Transform yellow, Transform gray, int value, int max)
    {
        gray.GetComponent<RectTransform>().sizeDelta = new Vector2(max, gray.GetComponent<RectTransform>().sizeDelta.y);
        yellow.GetComponent<RectTransform>().sizeDelta = new Vector2(value, yellow.GetComponent<RectTransform>().sizeDelta.y);
    }

    /// <summary>
    /// Slot that purchases equip into. ClickPrimaryBtn sets it to true and ClickSecondaryBtn sets
    /// it to false.
    /// </summary>
    private bool isPrimary = true;
    public Color goldColor = new Color(1f, 1f, 1f, 1f);
    public Color greenColor = new Color(1f, 1f, 1f, 1f);
    #region IScreen implementation

    /// <summary>
    /// Always reports true; the setter discards the value it is given.
    /// </summary>
    public bool IsNeedToShowPlayerStats { get { return true; } set { } }

    #endregion

    // Use this for initialization
    void Start()
    {
        // Wires the button listeners once. The screen state itself is loaded in OnEnable, which
        // Unity runs before Start on the first activation.
        UnlockButton.GetComponent<Button>().onClick.AddListener(UnlockButtonClicked);
        BackButton.GetComponent<Button>().onClick.AddListener(BackButtonClicked);
        PrevWeaponButton.GetComponent<Button>().onClick.AddListener(PrevWeaponButtonClicked);
        NextWeaponButton.GetComponent<Button>().onClick.AddListener(NextWeaponButtonClicked);
    }

    /// <summary>
    /// Reloads the references and the weapon list each time the screen is enabled, then shows a
    /// single weapon. When UIStateManager.backed is false the view jumps to the player's primary
    /// weapon; otherwise numWeapon keeps its current value.
    /// </summary>
    void WaitStartMenu()
    {
        UIResources.Instance.WeaponSwipe.SetActive(true);
        // Update casts its drag rays from this camera.
        UICam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        Rot.GetComponent<WeaponList>().WeaponsToList();
        _weaponConfig = Rot.GetComponent<WeaponList>().weaponConfig;
        _Weapons = _weaponConfig._Weapons;
        _playerManager = PlayerDataManager.Instance;
        if (!UIStateManager.Instance.backed)
        {
            numWeapon = _playerManager.NumPrimaryWeapon;
        }
        // Hides every model under Rot so only the chosen one is visible. Its local x and y are
        // then zeroed while z is kept.
        for (int i = 0; i < Rot.gameObject.transform.childCount; i++)
        {
            Rot.gameObject.transform.GetChild(i).gameObject.SetActive(false);
        }
        GameObject gun;
        gun = _Weapons[numWeapon].Object;
        gun.SetActive(true);
        NameWeapon.text = _Weapons[numWeapon].name;
        gun.transform.localPosition = new Vector3(0, 0, gun.transform.localPosition.z);
        RefreshPanel();
    }

    void OnEnable()
    {
        _uIResources = UIResources.Instance;
        WaitStartMenu();
    }

    void OnDisable()
    {
        // Saves the weapon data whenever the screen closes and hands the shown index to
        // UIStateManager.
        PlayerDataManager.Instance.SavePlayersWeaponData();
        UIStateManager.Instance.numWeapon = numWeapon;
    }

    /// <summary>
    /// Rebuilds the whole panel from the stats row of numWeapon, and every purchase, upgrade, slot
    /// change and navigation step calls it. The order matters: stat drawing fills
    /// countFullyUpgrade, the slot section sets markers that the lock section may then hide, and
    /// prices come last.
    /// </summary>
    public void RefreshPanel()
    {
        countFullyUpgrade = 0;
        if (_Weapons[numWeapon].Type == WeaponConfig.WeaponsConfig.WeaponType.NORMAL)
        {
			// NORMAL weapons show the magazine bar (stat column 0, max column 6) and the
			// multiplier panel.
			DrawAndActive(magazxineSizeText, panelMagazxineSize, panelLightningAmmo, magazxineSizeSliderYellow, magazxineSizeSliderGrey, magazxineSizeBoostBtn.gameObject, magazxineSizeUpgraded.gameObject, 0, 6);
            MultiplierPanel.SetActive(true);
        }
        else
        {
            // Other weapon types show the special ammo count from column 1 and only the icon that
            // matches their bullet type.
            MultiplierPanel.SetActive(false);
            panelMagazxineSize.SetActive(false);
            panelLightningAmmo.SetActive(true);
            DrawAndActive(lightningAmmoText, panelLightningAmmo, panelMagazxineSize, 1);

            foreach (var item in lightningAmmoIcon)
            {
                item.gameObject.SetActive(false);
                if (item.name == _Weapons[numWeapon].BulletsType + "_icon")
                {
                    item.gameObject.SetActive(true);
                }
            }
        }

		// Columns 2 to 5 hold the current levels and columns 7 to 10 their maxes. Each stat found
		// at its max adds one to countFullyUpgrade.
		DrawAndActive(rateOfFireText, rateOfFireSlider, rateOfFireBoostBtn.gameObject, rateOfFireUpgraded.gameObject, 2, 7);
		DrawAndActive(reloadTimeText, reloadTimeSlider, reloadTimeBoostBtn.gameObject, reloadTimeUpgraded.gameObject, 3, 8);
		DrawAndActive(recoilText, recoilSlider, recoilBoostBtn.gameObject, recoilUpgraded.gameObject, 4, 9);
		DrawAndActive(damageText, damageSlider, damageBoostBtn.gameObject, damageUpgraded.gameObject, 5, 10);

        // Slot section for a NORMAL weapon. The primary tab label is highlighted, and the markers
        // show whether this weapon is the stored Primary, compared by the name of the model's
        // first child.
        if (_Weapons[numWeapon].Type == WeaponConfig.WeaponsConfig.WeaponType.NORMAL)
        {
            btnPrimaryUNLOCKED.GetComponentInChildren<Text>().color = Color.black;
            if (btnSecondaryUNLOCKED.gameObject.activeSelf == true)
            {
                btnSecondaryUNLOCKED.GetComponentInChildren<Text>().color = Color.white;
            }

            // With two slots the scrollbar is enabled and moved to the primary side. The ammo info
            // button stays visible until ClickDontSeeAmmoInfo sets IsSeeFreeAmmoInfo.
            if (_playerManager.weaponCount == 2)
            {
                SliderBtn.GetComponent<Scrollbar>().enabled = true;
                SliderBtn.GetComponent<Scrollbar>().value = 0;
                if (!_playerManager.IsSeeFreeAmmoInfo)
                {
                    SpecialInfoBtn.gameObject.SetActive(true);
                }
                else
                {
                    SpecialInfoBtn.gameObject.SetActive(false);
                }

            }


            if (_playerManager.Primary != string.Empty)
            {
                if (_playerManager.Primary == _Weapons[numWeapon].Object.transform.GetChild(0).name)
                {
                    primaryUNLOCKED.gameObject.SetActive(false);
                    primaryIsYour.gameObject.SetActive(true);
                    secondaryUNLOCKED.gameObject.SetActive(false);
                    secondaryIsYour.gameObject.SetActive(false);
                    Locked.gameObject.SetActive(false);
                }
                else
                {
                    primaryUNLOCKED.gameObject.SetActive(true);
                    primaryIsYour.gameObject.SetActive(false);
                    secondaryUNLOCKED.gameObject.SetActive(false);
                    secondaryIsYour.gameObject.SetActive(false);
                    Locked.gameObject.SetActive(false);
                }
            }
            else
            {
                primaryUNLOCKED.gameObject.SetActive(true);
                primaryIsYour.gameObject.SetActive(false);
                secondaryUNLOCKED.gameObject.SetActive(false);
                secondaryIsYour.gameObject.SetActive(false);
                Locked.gameObject.SetActive(false);
            }

            // With fewer than two slots the secondary tab is shown as locked and both secondary
            // markers are hidden.
            if (_playerManager.weaponCount != 2)
            {
                btnSecondaryUNLOCKED.gameObject.SetActive(false);
                btnSecondaryLocked.gameObject.SetActive(true);
                secondaryUNLOCKED.gameObject.SetActive(false);
                secondaryIsYour.gameObject.SetActive(false);
            }
            else
            {
                btnSecondaryUNLOCKED.gameObject.SetActive(true);
                btnSecondaryLocked.gameObject.SetActive(false);
            }
        }
        else
        {
            
                // Reaching level 10 while holding one slot grants the second slot here, but this
                // check runs only while a non-NORMAL weapon is shown.
                if (_playerManager.weaponCount == 1 && _playerManager.Level >= 10)
                {
                    _playerManager.weaponCount = 2;
                }
            
            // With two slots the secondary tab is highlighted and the scrollbar is moved to the
            // secondary side.
            if (_playerManager.weaponCount == 2)
            {
                btnSecondaryUNLOCKED.gameObject.SetActive(true);
                btnPrimaryUNLOCKED.GetComponentInChildren<Text>().color = Color.white;
                btnSecondaryUNLOCKED.GetComponentInChildren<Text>().color = Color.black;
                SliderBtn.GetComponent<Scrollbar>().enabled = true;
                SliderBtn.GetComponent<Scrollbar>().value = 1;

                if (!_playerManager.IsSeeFreeAmmoInfo)
                {
                    SpecialInfoBtn.gameObject.SetActive(true);
                }
                else
                {
                    SpecialInfoBtn.gameObject.SetActive(false);
                }


                // When a Secondary is stored, the markers show "is yours" if it is this weapon,
                // and the secondary unlocked marker otherwise.
                if (_playerManager.Secondary != string.Empty)
                {
                    if (_playerManager.Secondary == _Weapons[numWeapon].Object.transform.GetChild(0).name)
                    {
                        btnSecondaryLocked.gameObject.SetActive(false);
                        primaryUNLOCKED.gameObject.SetActive(false);
                        primaryIsYour.gameObject.SetActive(false);
                        secondaryUNLOCKED.gameObject.SetActive(false);
                        secondaryIsYour.gameObject.SetActive(true);
                        Locked.gameObject.SetActive(false);
                    }
                    else
                    {
                        btnSecondaryUNLOCKED.gameObject.SetActive(true);
                        btnSecondaryLocked.gameObject.SetActive(false);
                        primaryUNLOCKED.gameObject.SetActive(false);
                        primaryIsYour.gameObject.SetActive(false);
                        secondaryUNLOCKED.gameObject.SetActive(true);
                        secondaryIsYour.gameObject.SetActive(false);
                        Locked.gameObject.SetActive(false);
                    }

                }
                else
                {
                    // With no Secondary stored, the secondary unlocked marker is set only when
                    // this weapon is not the Primary. If it is the Primary, the four markers keep
                    // whatever state they already had.
                    btnSecondaryUNLOCKED.gameObject.SetActive(true);
                    btnSecondaryLocked.gameObject.SetActive(false);
                    if (_playerManager.Primary != _Weapons[numWeapon].Object.transform.GetChild(0).name)
                    {
                        primaryUNLOCKED.gameObject.SetActive(false);
                        primaryIsYour.gameObject.SetActive(false);
                        secondaryUNLOCKED.gameObject.SetActive(true);
                        secondaryIsYour.gameObject.SetActive(false);
                    }
                    
                    Locked.gameObject.SetActive(false);
                }


            }
            else
            {
                btnSecondaryUNLOCKED.gameObject.SetActive(false);
                btnSecondaryLocked.gameObject.SetActive(true);
                secondaryUNLOCKED.gameObject.SetActive(false);
                secondaryIsYour.gameObject.SetActive(false);
            }
        }

        // Lock section. A value of 0 in column 12 shows the Locked overlay. Otherwise the unlock
        // panel shows, and once Level reaches LevelUnLoked both columns 12 and 11 are reset to 0.
        // For example, LevelUnLoked 8 with Level 9 clears both columns on this refresh and shows
        // the overlay.
        if (_playerManager.WeaponsShopStats[numWeapon][12] == 0)
        {
            UnLockedWeapon();
        }
        else
        {

            UnlockPanel.gameObject.SetActive(true);

          if (_Weapons[numWeapon].LevelUnLoked <= _playerManager.Level)
            {
                _playerManager.WeaponsShopStats[numWeapon][12] = 0;
                _playerManager.WeaponsShopStats[numWeapon][11] = 0;

                UnLockedWeapon();
            }

        }

        // A value of 0 in column 11 hides both lock visuals and enables all six boost buttons. Any
        // other value disables those buttons and hides all four slot markers, so the weapon can be
        // neither upgraded nor shown as assigned.
        if (_playerManager.WeaponsShopStats[numWeapon][11] == 0)
        {
            Locked.gameObject.SetActive(false);
            UnlockPanel.gameObject.SetActive(false);
            lightningAmmoBoostBtn.gameObject.GetComponent<Button>().interactable = true;
            magazxineSizeBoostBtn.gameObject.GetComponent<Button>().interactable = true;
            rateOfFireBoostBtn.gameObject.GetComponent<Button>().interactable = true;
            reloadTimeBoostBtn.gameObject.GetComponent<Button>().interactable = true;
            recoilBoostBtn.gameObject.GetComponent<Button>().interactable = true;
            damageBoostBtn.gameObject.GetComponent<Button>().interactable = true;
        }
        else
        {
            lightningAmmoBoostBtn.gameObject.GetComponent<Button>().interactable = false;
            magazxineSizeBoostBtn.gameObject.GetComponent<Button>().interactable = false;
            rateOfFireBoostBtn.gameObject.GetComponent<Button>().interactable = false;
            reloadTimeBoostBtn.gameObject.GetComponent<Button>().interactable = false;
            recoilBoostBtn.gameObject.GetComponent<Button>().interactable = false;
            damageBoostBtn.gameObject.GetComponent<Button>().interactable = false;
            primaryUNLOCKED.gameObject.SetActive(false);
            primaryIsYour.gameObject.SetActive(false);
            secondaryUNLOCKED.gameObject.SetActive(false);
            secondaryIsYour.gameObject.SetActive(false);
        }

		// Only NORMAL weapons can pass this test. They draw five stats that can reach a max, while
		// other types draw four, so the count exceeds 4 only when all five are at max.
		if (countFullyUpgrade > 4) {

			CheckFullyUpgrate();

		}

        // Runs last because GetPurchaseWeapon checks whether the lock section above left
        // UnlockPanel active.
        Multiplier.text = MultiplierCash();
        GetPurchaseWeapon();
    }

	/// <summary>
	/// Sets to 1 the PlayerDataManager flag tied to the current weapon's display name; a name with
	/// no case changes nothing. The match is on the exact name string, so renaming a weapon in its
	/// config drops it from this mapping.
	/// </summary>
	private void CheckFullyUpgrate()
	{
		switch (_Weapons[numWeapon].name) {
		case "BLADE 92":
			PlayerDataManager.Instance.FullyDIRTYDIANA = 1;			
			break;
		case "5BK-MS":
			PlayerDataManager.Instance.FullyNASTY = 1;						
			break;
		case "PHANTOM R5":
			PlayerDataManager.Instance.FullyLIBERATOR = 1;						
			break;
		case "VITALY SVD":
			PlayerDataManager.Instance.FullyTZAR = 1;						
			break;
		case "WILD BOAR":
			PlayerDataManager.Instance.FullyWILD_BOAR = 1;						
			break;
		case "RX 47":
			PlayerDataManager.Instance.FullyGOLDEN_RUSSIAN = 1;						
			break;
		case "MFR-21":
			PlayerDataManager.Instance.FullyDESTRUCTOR = 1;						
			break;
		case "KRS TOR":
			PlayerDataManager.Instance.FullySHARK = 1;						
			break;
		case "BEAST":
			PlayerDataManager.Instance.FullyBEAST = 1;						
			break;
		case "GXR-160":
			PlayerDataManager.Instance.FullyKING = 1;						
			break;
		default:			
			break;
		}
	}

    /// <summary>
    /// заблокировано
    /// </summary>
    public void UnLockedWeapon()
    {
        // Swaps the unlock panel for the Locked overlay. RefreshPanel hides that overlay again
        // afterwards when column 11 is 0.
        UnlockPanel.gameObject.SetActive(false);           
            Locked.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows one panel, hides the other and prints the raw value of the given column. It is used
    /// for the special ammo count, which has no slider or max and never adds to countFullyUpgrade.
    /// </summary>
    public void DrawAndActive(Text text, GameObject active, GameObject off, int stat)
    {
        active.SetActive(true);
        off.SetActive(false);
        text.text = _playerManager.WeaponsShopStats[numWeapon][stat].ToString();       
    }
    /// <summary>
    /// максимальное значение магазина
    /// </summary>
    private void DrawAndActive(Text text, GameObject active, GameObject off,Transform SliderYellow, Transform SliderGray, GameObject Btn, GameObject Upgraded, int stat, int max)
    {
        // Magazine bar: each level is 12.5 units wide. Value 4 with max 8 gives a yellow width of
        // 50 and a grey width of 100, while the text prints the raw "4 / 8".
        active.SetActive(true);
        off.SetActive(false);
        int _stat = Mathf.RoundToInt(_playerManager.WeaponsShopStats[numWeapon][stat] * 12.5f);
        int _max = Mathf.RoundToInt(_playerManager.WeaponsShopStats[numWeapon][max] * 12.5f);
        DrawSlider(SliderYellow, SliderGray, _stat, _max);
        text.text = _playerManager.WeaponsShopStats[numWeapon][stat] + " / " + _playerManager.WeaponsShopStats[numWeapon][max];

        // Below the max, the boost button shows the price of the next step. Column 0 always uses
        // the flat UpgradeMagazineSizePrice; any other column indexes UpgradeWeaponPrices by its
        // current level.
        if (_playerManager.WeaponsShopStats[numWeapon][stat] < _playerManager.WeaponsShopStats[numWeapon][max])
        {
            Upgraded.SetActive(false);
            Btn.SetActive(true);

            if (stat != 0)
            {
                Btn.transform.FindChild("Price").GetComponent<Text>().text = DrawCash(_Weapons[numWeapon].UpgradeWeaponPrices[_playerManager.WeaponsShopStats[numWeapon][stat]]);
            }
            else
            {
                Btn.transform.FindChild("Price").GetComponent<Text>().text = DrawCash(_Weapons[numWeapon].UpgradeMagazineSizePrice);
            }
        }

        else
        {
            // At the max, the Upgraded badge replaces the button and the stat counts toward the
            // full-upgrade check.
            countFullyUpgrade++;
            Upgraded.SetActive(true);
            Btn.SetActive(false);
        }
    }

    /// <summary>
    /// если цена бол .. то выводит в сокращении 
    /// </summary>
    /// <param name="cash"></param>
    public string DrawCash(int cash)
    {
     
       // Abbreviates large prices: 1500000 gives "1.5M", 25000 gives "25K", and anything under
       // 10000, such as 9999, prints in full. The float division keeps fractions, so 12500 gives
       // "12.5K", and the decimal separator follows the current culture.
       string teg = string.Empty;

        if (cash >= 1000000)
        {
            teg = cash / 1000000f + "M";
        }  
        else if (cash >= 10000)
        {
            teg = cash / 1000f + "K";
        }       
        else
            teg = cash.ToString();
        return teg;
    }

    /// <summary>
    /// все остальное
    /// </summary>
    public void DrawAndActive(Text text, Transform slider, GameObject Btn, GameObject Upgraded, int stat, int max)
    {    
        // Segmented stats pass raw levels to the slider but print them scaled by 12.5, so level 4
        // of max 8 shows as "50 / 100".
        DrawSlider(slider, _playerManager.WeaponsShopStats[numWeapon][stat], _playerManager.WeaponsShopStats[numWeapon][max]);
        text.text =  Mathf.RoundToInt(_playerManager.WeaponsShopStats[numWeapon][stat] * 12.5f )+ " / " + Mathf.RoundToInt(_playerManager.WeaponsShopStats[numWeapon][max] * 12.5f);
        
        if (_playerManager.WeaponsShopStats[numWeapon][stat] < _playerManager.WeaponsShopStats[numWeapon][max])
        {

            Upgraded.SetActive(false);
            Btn.SetActive(true);

            // The next-step price is UpgradeWeaponPrices at the current level. A stat at level 3
            // shows UpgradeWeaponPrices[3], the same index the Boost wrappers charge.
            if (stat != 0)
            {
                Btn.transform.FindChild("Price").GetComponent<Text>().text = DrawCash(_Weapons[numWeapon].UpgradeWeaponPrices[_playerManager.WeaponsShopStats[numWeapon][stat]]);
            }
        }
        else
        {
            countFullyUpgrade++;
            Upgraded.SetActive(true);
            Btn.SetActive(false);
        }

        
    }

    /// <summary>
    /// Switches to the primary tab and shows the weapon stored in NumPrimaryWeapon, using the same
    /// hide-all, show-one steps as WaitStartMenu.
    /// </summary>
    public void ClickPrimaryBtn()
    {
        isPrimary = true;
        btnPrimaryUNLOCKED.GetComponentInChildren<Text>().color = Color.black;
        btnSecondaryUNLOCKED.GetComponentInChildren<Text>().color = Color.white;
       
        SliderBtn.GetComponent<Scrollbar>().value = 0;
        numWeapon = _playerManager.NumPrimaryWeapon;
        for (int i = 0; i < Rot.gameObject.transform.childCount; i++)
        {
            Rot.gameObject.transform.GetChild(i).gameObject.SetActive(false);
        }
        GameObject gun;
        gun = _Weapons[numWeapon].Object;
        gun.SetActive(true);
        NameWeapon.text = _Weapons[numWeapon].name;
        gun.transform.localPosition = new Vector3(0, 0, gun.transform.localPosition.z);
        RefreshPanel();
    }

    /// <summary>
    /// An index of 0 in NumSecondaryWeapon is read as "no secondary chosen". In that case the
    /// scrollbar has already been set to 1, so NextWeaponButtonClicked steps to the next non-NORMAL
    /// weapon instead.
    /// </summary>
    public void ClickSecondaryBtn()
    {
        isPrimary = false;
        btnSecondaryUNLOCKED.GetComponentInChildren<Text>().color = Color.black;
        btnPrimaryUNLOCKED.GetComponentInChildren<Text>().color = Color.white;
       
        SliderBtn.GetComponent<Scrollbar>().value = 1;
        if (_playerManager.NumSecondaryWeapon != 0)
        {
            numWeapon = _playerManager.NumSecondaryWeapon;
            for (int i = 0; i < Rot.gameObject.transform.childCount; i++)
            {
                Rot.gameObject.transform.GetChild(i).gameObject.SetActive(false);
            }
            GameObject gun;
            gun = _Weapons[numWeapon].Object;
            gun.SetActive(true);
            NameWeapon.text = _Weapons[numWeapon].name;
            gun.transform.localPosition = new Vector3(0, 0, gun.transform.localPosition.z);
            RefreshPanel();
        }
        else
        {            
            NextWeaponButtonClicked();
        }
    }

    /// <summary>
    /// Any scrollbar value other than exactly 0 counts as the secondary tab.
    /// </summary>
    public void ValueScrollChanged(Scrollbar scrollbar)
    {
        if (scrollbar.value == 0)
        {
            ClickPrimaryBtn();
        }
        else
        {
           ClickSecondaryBtn();
        }
    }
  
    /// <summary>
    /// Assigns the shown weapon to the primary slot only when column 11 is 0. The slot stores the
    /// name of the model's first child along with the index. If that name equals the Secondary, the
    /// Secondary is cleared so the weapon does not fill both slots.
    /// </summary>
    public void SetPrimaryBtn()
    {
        if (_playerManager.WeaponsShopStats[numWeapon][11] == 0)
        {
            _playerManager.Primary = _Weapons[numWeapon].Object.transform.GetChild(0).name;
            _playerManager.NumPrimaryWeapon = numWeapon;
            if (_playerManager.Secondary == _playerManager.Primary)
            {
                _playerManager.Secondary = string.Empty;
            }
            
            RefreshPanel();
        }
        else
        {

        }
    }
    /// <summary>
    /// Hides SpecialInfoBtn from then on by setting the flag that the slot section reads.
    /// </summary>
    public  void ClickDontSeeAmmoInfo()
    {
        _playerManager.IsSeeFreeAmmoInfo = true;
        RefreshPanel();
    }

    /// <summary>
    /// Resets the image colour to opaque white and enables the first Text found on the image or its
    /// children, if there is one.
    /// </summary>
    public void AlfaTrue(Image _image)
    {
        _image.color = new Color(1f, 1f, 1f, 1f);
        if (_image.gameObject.GetComponentInChildren<Text>())
        {
            _image.gameObject.GetComponentInChildren<Text>().enabled = true;
        }
    }
	//Кнопка покупки оружия    
    public void BuyWeapon()
    {
        // Charges according to the weapon's purchaseType. For GOLD and MONEY, a successful charge
        // clears columns 12 and 11, records the purchase with Monitor and assigns the weapon to
        // the slot chosen by isPrimary; a refused charge opens the matching shortage panel. DOLARS
        // records the purchase without changing the stats row.
        switch (_Weapons[numWeapon].purchaseType)
        {

            case WeaponConfig.WeaponsConfig.PurchaseType.GOLD:
                if (PlayerStatsBehaviour.Instance.MinusGold(_Weapons[numWeapon].cashToPurchase))
                {

                    _playerManager.WeaponsShopStats[numWeapon][12] = 0;
                    _playerManager.WeaponsShopStats[numWeapon][11] = 0;

                    Monitor.Instance.RegisterPurchase(
                                   "weapons", _Weapons[numWeapon].name, true, _Weapons[numWeapon].cashToPurchase, "gold");

                    // The columns are cleared first because SetPrimaryBtn and SetSecondaryBtn do
                    // nothing while column 11 is non-zero.
                    if (!isPrimary)
                    {
                        SetSecondaryBtn();
                        RefreshPanel();
                    }
                    else
                    {
                        SetPrimaryBtn();
                        RefreshPanel();
                    }


                }
                else
                {
                    gold.SetActive(true);
                }
                break;


            case WeaponConfig.WeaponsConfig.PurchaseType.MONEY:
                if (PlayerStatsBehaviour.Instance.MinusCash(_Weapons[numWeapon].cashToPurchase))
                {


					// A cash purchase sets to 1 a per-weapon ownership flag in PlayerDataManager
					// chosen by display name; a name with no case sets nothing.
					switch (_Weapons[numWeapon].name) {
					case "5BK-MS":
						PlayerDataManager.Instance.NASTY = 1;						
						break;
					case "PHANTOM R5":
						PlayerDataManager.Instance.LIBERATOR = 1;						
						break;
					case "VITALY SVD":
						PlayerDataManager.Instance.TZAR = 1;						
						break;
					case "WILD BOAR":
						PlayerDataManager.Instance.WILD_BOAR = 1;						
						break;
					case "RX 47":
						PlayerDataManager.Instance.GOLDEN_RUSSIAN = 1;						
						break;
					case "MFR-21":
						PlayerDataManager.Instance.DESTRUCTOR = 1;						
						break;
					case "KRS TOR":
						PlayerDataManager.Instance.SHARK = 1;						
						break;
					case "BEAST":
						PlayerDataManager.Instance.BEAST = 1;						
						break;
					case "GXR-160":
						PlayerDataManager.Instance.KING = 1;						
						break;
					default:			
						break;
					}

					_playerManager.WeaponsShopStats[numWeapon][12] = 0;
                    _playerManager.WeaponsShopStats[numWeapon][11] = 0;

                    Monitor.Instance.RegisterPurchase(
                                "weapons", _Weapons[numWeapon].name, true, _Weapons[numWeapon].cashToPurchase, "ingame_cash");

                    if (!isPrimary)
                    {
                        SetSecondaryBtn();
                        RefreshPanel();
                    }
                    else
                    {
                        SetPrimaryBtn();
                        RefreshPanel();
                    }
                }
                else
                {
                    backs.SetActive(true);
                }
                break;
            case WeaponConfig.WeaponsConfig.PurchaseType.DOLARS:
                        Monitor.Instance.RegisterPurchase(
                                     "weapons", _Weapons[numWeapon].name, true, _Weapons[numWeapon].cashToPurchase, "dollar");
                        break;

            default:
                break;
        }


    }

    /// <summary>
    /// A free grant clears only column 11, which opens boosts and slot assignment. Column 12 is
    /// left for RefreshPanel's level check.
    /// </summary>
    public  void BuyWeapon(bool free)
    {
        if (free)
        {
            _playerManager.WeaponsShopStats[numWeapon][11] = 0;
            if (isPrimary) { SetPrimaryBtn(); } else { SetSecondaryBtn(); }
        }
        else
        {
            Debug.Log("))))0");
        }
    }

    public void BuyWeaponCash()
    {
        BuyWeapon();
    }

    /// <summary>
    /// Formats the cash multiplier for the shown weapon, looked up by the name of its model's first
    /// child, as the value followed by " X".
    /// </summary>
    public string MultiplierCash()
    {
            string multi = WeaponConfig.Instance.AddCashWeapon(WeaponConfig.Instance.weaponName(_Weapons[numWeapon].Object.transform.GetChild(0).name)) + " X";

            return multi;
    }

    /// <summary>
    /// Acts only when numWeapon is between 1 and 15. In that case it clears both lock columns,
    /// records a dollar purchase and refreshes; index 0 and any index above 15 leave the row
    /// unchanged.
    /// </summary>
    public void BuyWeaponDolars()
    {
        for (int i = 1; i <= 15; i++)
        {

            if (i == numWeapon)
            {
                _playerManager.WeaponsShopStats[numWeapon][12] = 0;
                _playerManager.WeaponsShopStats[numWeapon][11] = 0;

                Monitor.Instance.RegisterPurchase(
                             "weapons", _Weapons[numWeapon].name, true, _Weapons[numWeapon].cashToPurchase, "dollar");

                RefreshPanel();
                break;
            }
        }
    }

    /// <summary>
    /// Grants the second slot for a fixed 20 gold through OpenSecondary; a refused charge shows the
    /// gold panel.
    /// </summary>
    public void BuySecondaryCash()
    { 
        
            int _gold = 20;
           
            if (PlayerStatsBehaviour.Instance.MinusGold(_gold))
            {
                OpenSecondary();

				Monitor.Instance.RegisterPurchase(
						"WEAPONS", "UNLOCK SPECIAL", true, _gold, "gold");
				
            }
            else
            {
                gold.SetActive(true);
            }
        
    }

    /// <summary>
    /// Starts a store purchase. The callback grants the slot only when the product id it receives
    /// equals the one requested, and it records the price the store reports.
    /// </summary>
    public void BuySecondaryDolars()
    {
        InAppPurchasesManager.Instance.PurchaseProduct("com.talrozo.savedan.unlockspecial", delegate(string skuname, float price)
            {
                if (skuname == "com.talrozo.savedan.unlockspecial")
                {
                    OpenSecondary();

                    Monitor.Instance.RegisterPurchase(
                        "WEAPONS", "UNLOCK SPECIAL", true, price, "dollar");
                }
                
            });
    }

    /// <summary>
    /// Prepares the ammo offer dialog. In each of the three icon lists only the icon named after
    /// the weapon's BulletsType stays visible, and each amount label gets GetSpecialAmmo for its
    /// gold price.
    /// </summary>
    public void ButtonBuyBullets()
    { int cost = 0;
        foreach (var item in ShopOnelightningAmmoIcon)
        {
            item.gameObject.SetActive(false);
            if (item.name == _Weapons[numWeapon].BulletsType + "_icon")
            {
                item.gameObject.SetActive(true);
            }
        }
		foreach (var item in ShopTwolightningAmmoIcon)
		{
			item.gameObject.SetActive(false);
			if (item.name == _Weapons[numWeapon].BulletsType + "_icon")
			{
				item.gameObject.SetActive(true);
			}
		}
		foreach (var item in ShopThreelightningAmmoIcon)
		{
			item.gameObject.SetActive(false);
			if (item.name == _Weapons[numWeapon].BulletsType + "_icon")
			{
				item.gameObject.SetActive(true);
			}
		}

        // Label i is paired with price 10, 50 or 70. Any label beyond the third is queried with
        // price 0.
        for(int i = 0; i < ShopCostText.Count; i++)
        {
            switch (i)
            {
                case 0:
                    {
                        cost = 10;
                        break;
                    }
                case 1:
                    {
                        cost = 50;
                        break; }
                case 2:
                    {
                        cost = 70;
                        break;
                    }
                default:
                    {
                        cost = 0;
                        break;
                    }

            }
            ShopCostText[i].text = WeaponConfig.Instance.GetSpecialAmmo(numWeapon, cost).ToString();
        }
    }

    /// <summary>
    /// Mirror of SetPrimaryBtn for the second slot: it clears Primary when the same model name ends
    /// up in both slots.
    /// </summary>
    public void SetSecondaryBtn()
    {
        if (_playerManager.WeaponsShopStats[numWeapon][11] == 0)
        {
            _playerManager.Secondary = _Weapons[numWeapon].Object.transform.GetChild(0).name;
            _playerManager.NumSecondaryWeapon = numWeapon;
            if (_playerManager.Secondary == _playerManager.Primary)
            {
                _playerManager.Primary = string.Empty;
            }
            
            RefreshPanel();
        }
        else
        {

        }
    }

    /// <summary>
    /// For NORMAL weapons, countStat is the number of magazine levels to add at the flat magazine
    /// price. For other types it is a gold price: the charge is countStat gold, and column 1 grows
    /// by GetSpecialAmmo for that price, the amount ButtonBuyBullets displays.
    /// </summary>
    public void BoostMagazxineSize(int countStat)
    {
        if (_Weapons[numWeapon].Type == WeaponConfig.WeaponsConfig.WeaponType.NORMAL)
        {
            Boost(_Weapons[numWeapon].UpgradeMagazineSizePrice, 0, 6, countStat);
        }
        else
        {
            
            if (PlayerStatsBehaviour.Instance.MinusGold(countStat))
            {
                _playerManager.WeaponsShopStats[numWeapon][1] += WeaponConfig.Instance.GetSpecialAmmo(numWeapon, countStat);
                RefreshPanel();
            }
            else
            {
                gold.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Records two owned slots and shows the secondary tab. WeaponSwipe is switched on again only
    /// while the weapon shop is the current UI state, and the method ends by switching to the
    /// secondary tab.
    /// </summary>
    public void OpenSecondary()
    {
        _playerManager.weaponCount = 2;
        btnSecondaryUNLOCKED.gameObject.SetActive(true);
        btnSecondaryLocked.gameObject.SetActive(false);
        if (UIStateManager.Instance.CurrentState == UIStateManager.UIState.WeaponShop)
        {
            UIResources.Instance.WeaponSwipe.SetActive(true);
        }
        ClickSecondaryBtn();
    }

    /// <summary>
    /// Each of these wrappers charges UpgradeWeaponPrices at the stat's current level and passes
    /// the stat column together with its max column.
    /// </summary>
    public void BoostRateOfFire()
    {
        Boost(_Weapons[numWeapon].UpgradeWeaponPrices[_playerManager.WeaponsShopStats[numWeapon][2]], 2, 7);
    }

    public void BoostReloadTime()
    {
        Boost(_Weapons[numWeapon].UpgradeWeaponPrices[_playerManager.WeaponsShopStats[numWeapon][3]], 3, 8);
    }

    public void BoostRecoil()
    {
        Boost(_Weapons[numWeapon].UpgradeWeaponPrices[_playerManager.WeaponsShopStats[numWeapon][4]], 4, 9);
    }

    public void BoostDamage()
    {
        Boost(_Weapons[numWeapon].UpgradeWeaponPrices[_playerManager.WeaponsShopStats[numWeapon][5]], 5, 10);
    }

    /// <summary>
    /// Does nothing while column 11 is non-zero. Otherwise it charges cash, raises the level by one
    /// if it is still below its max, and refreshes; a refused charge shows the cash panel.
    /// </summary>
    private void Boost(int cash, int stat, int max)
    {
        if (_playerManager.WeaponsShopStats[numWeapon][11] == 0)
        {
            if (PlayerStatsBehaviour.Instance.MinusCash(cash))
            {
                if (_playerManager.WeaponsShopStats[numWeapon][stat] < _playerManager.WeaponsShopStats[numWeapon][max])
                {
                    _playerManager.WeaponsShopStats[numWeapon][stat]++;
                }
                RefreshPanel();
            }
            else
            {
                backs.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Same as the three-argument form, but adds countStat in one step: level 2 with countStat 2
    /// becomes 4.
    /// </summary>
    private void Boost(int cash, int stat, int max, int countStat)
    {
        if (_playerManager.WeaponsShopStats[numWeapon][11] == 0)
        {
            if (PlayerStatsBehaviour.Instance.MinusCash(cash))
            {
                if (_playerManager.WeaponsShopStats[numWeapon][stat] < _playerManager.WeaponsShopStats[numWeapon][max])
                {

                    _playerManager.WeaponsShopStats[numWeapon][stat] += countStat;
                }
                RefreshPanel();
            }
            else
            {
                backs.SetActive(true);
            }
        }
    }

    private void UnlockButtonClicked()
    {
    }

    /// <summary>
    /// Writes the purchase prompt with the current weapon's name into the given label.
    /// </summary>
    public void ClickByButton(Text _text)
    {
        _text.text = "TO BUY " + _Weapons[numWeapon].name;
     
    }

    /// <summary>
    /// Hides the weapon rotator and returns to the state saved through SetPreviousUiState. It then
    /// records a history entry of four objects with active flags true, true, false, false, tagged
    /// with CurrentState as read after ChangeState has run.
    /// </summary>
    private void BackButtonClicked()
    {
        UIResources.Instance.RotWeapon.SetActive(false);
        UIStateManager.Instance.ChangeState(PreviousState, true);
        UIStateManager.Instance.AddToHistory(
            new GameObject[]
        {
            UIResources.Instance.MainMenuScreenPrefab, 
            UIResources.Instance.PlayerPrefab, 
            UIResources.Instance.WeaponShopScreenPrefab, 
            UIResources.Instance.RotWeapon
        }, new[] { true, true, false, false }, UIStateManager.Instance.CurrentState);
       
    }
   /// <summary>
   /// настройка анимации экрана и гроба с оружием при нажатии вперед назад
   /// </summary>
    private void NextWeaponButtonClicked()
    {
        
        // Ignored while Rot.weaponLock is set. This method sets the flag and never clears it.
        if (!Rot.weaponLock)
        {
            Rot.weaponLock = true;
            GameObject _actObj;
            // Steps forward one index, or wraps to 0 from the last child. With the scrollbar at 0
            // it then skips ahead to the next NORMAL weapon, and at 1 to the next non-NORMAL one,
            // wrapping as it goes; the loop needs at least one matching weapon to end. For
            // example, with six children and numWeapon 5 it wraps to 0 and then advances until a
            // matching type is found.
            if (Rot.gameObject.transform.childCount - 1 > numWeapon)
            {
                
                _actObj = _Weapons[numWeapon].Object;
                numWeapon++;
                if (SliderBtn.GetComponent<Scrollbar>().value == 0)
                {
                    while (_Weapons[numWeapon].Type != WeaponConfig.WeaponsConfig.WeaponType.NORMAL)
                    {
                        if (Rot.gameObject.transform.childCount - 1 > numWeapon)
                        {
                            numWeapon++;
                        }
                        else
                        {
                            numWeapon = 0;
                        }
                    }
                }
                if (SliderBtn.GetComponent<Scrollbar>().value == 1)
                {
                    while (_Weapons[numWeapon].Type == WeaponConfig.WeaponsConfig.WeaponType.NORMAL)
                    {
                        if (Rot.gameObject.transform.childCount - 1 > numWeapon)
                        {
                            numWeapon++;
                        }
                        else
                        {
                            numWeapon = 0;
                        }
                    }
                }
            }
            else
            {               
                _actObj = _Weapons[numWeapon].Object;
                numWeapon = 0; 
                if (SliderBtn.GetComponent<Scrollbar>().value == 0)
                {
                    while (_Weapons[numWeapon].Type != WeaponConfig.WeaponsConfig.WeaponType.NORMAL)
                    {
                        if (Rot.gameObject.transform.childCount - 1 > numWeapon)
                        {
                            numWeapon++;
                        }
                        else
                        {
                            numWeapon = 0;
                        }
                    }
                }
                if (SliderBtn.GetComponent<Scrollbar>().value == 1)
                {
                    while (_Weapons[numWeapon].Type == WeaponConfig.WeaponsConfig.WeaponType.NORMAL)
                    {
                        if (Rot.gameObject.transform.childCount - 1 > numWeapon)
                        {
                            numWeapon++;
                        }
                        else
                        {
                            numWeapon = 0;
                        }
                    }
                }
            }
            // The old model is captured before the index moves, so weaponActive can leave both
            // models visible and RotNextWeapon receives the new and the old one.
            weaponActive(_actObj);
            Rot.RotNextWeapon(_Weapons[numWeapon].Object, _actObj);
        }

     
       
    }

    /// <summary>
    /// Prints the purchase price. Only while UnlockPanel is active does it also swap the image on
    /// the panel's third child to the currency icon.
    /// </summary>
    public void GetPurchaseWeapon()
    {
        PriceBuyWeapon.text = DrawCash(_Weapons[numWeapon].cashToPurchase);

        if (UnlockPanel.activeSelf)
        {
            var _image = UnlockPanel.transform.GetChild(2).GetComponent<Image>();
            _image.sprite = StriteCash(_Weapons[numWeapon].purchaseType, _image);
        }

    }

    /// <summary>
    /// Returns the icon for the currency and resizes the image. GOLD and MONEY also tint
    /// UnlockPanel with goldColor or greenColor, while DOLARS leaves the tint as it was. Any other
    /// type falls back to the gold icon with no layout change.
    /// </summary>
    private Sprite StriteCash(WeaponConfig.WeaponsConfig.PurchaseType _purchaseType, Image _image)
    {

        Sprite _sprite = WeaponConfig.Instance.GoldIcon;

        switch (_purchaseType)
        {
            case WeaponConfig.WeaponsConfig.PurchaseType.GOLD:
                _sprite = WeaponConfig.Instance.GoldIcon;
                _image.GetComponent<RectTransform>().anchoredPosition = new Vector2(109, -33);
                _image.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 50);
                UnlockPanel.GetComponent<Image>().color = goldColor;
                break;

            case WeaponConfig.WeaponsConfig.PurchaseType.MONEY:               
                _sprite = WeaponConfig.Instance.MoneyIcon;
                _image.GetComponent<RectTransform>().anchoredPosition = new Vector2(109, -33);
                _image.GetComponent<RectTransform>().sizeDelta = new Vector2(78, 84);
                UnlockPanel.GetComponent<Image>().color = greenColor;
                break;
            case WeaponConfig.WeaponsConfig.PurchaseType.DOLARS:               
                _sprite = WeaponConfig.Instance.DolarsIcon;
                _image.GetComponent<RectTransform>().anchoredPosition = new Vector2(109, -33);
                _image.GetComponent<RectTransform>().sizeDelta = new Vector2(78, 84);                
                break;
            default:
                break;
        }

        return _sprite;
    }

    /// <summary>
    /// Mirror of NextWeaponButtonClicked: it steps back one index, wrapping from 0 to the last
    /// child, then skips weapons of the wrong type for the current tab. With six children on the
    /// primary tab at index 0, it jumps to 5 and walks down until a NORMAL weapon appears, wrapping
    /// from 0 to 5 again if needed.
    /// </summary>
    private void PrevWeaponButtonClicked()
    {
        if (!Rot.weaponLock)
        {
            Rot.weaponLock = true;
            GameObject _actObj;
            if (Rot.gameObject.transform.childCount - 1 >= numWeapon && numWeapon != 0)
            {

                _actObj = _Weapons[numWeapon].Object;
                numWeapon--;
                if (SliderBtn.GetComponent<Scrollbar>().value == 0)
                {
                    while (_Weapons[numWeapon].Type != WeaponConfig.WeaponsConfig.WeaponType.NORMAL)
                    {
                        if (Rot.gameObject.transform.childCount - 1 >= numWeapon && numWeapon != 0)
                        {
                            numWeapon--;
                        }
                        else
                        {
                            numWeapon = Rot.gameObject.transform.childCount - 1;
                        }
                    }
                }
                if (SliderBtn.GetComponent<Scrollbar>().value == 1)
                {
                    while (_Weapons[numWeapon].Type == WeaponConfig.WeaponsConfig.WeaponType.NORMAL)
                    {
                        if (Rot.gameObject.transform.childCount - 1 >= numWeapon && numWeapon != 0)
                        {
                            numWeapon--;
                        }
                        else
                        {
                            numWeapon = Rot.gameObject.transform.childCount - 1;
                        }
                    }
                }
            }
            else
            {
                _actObj = _Weapons[numWeapon].Object;
                numWeapon = Rot.gameObject.transform.childCount - 1; 
                if (SliderBtn.GetComponent<Scrollbar>().value == 0)
                {
                    while (_Weapons[numWeapon].Type != WeaponConfig.WeaponsConfig.WeaponType.NORMAL)
                    {
                        if (Rot.gameObject.transform.childCount - 1 >= numWeapon && numWeapon != 0)
                        {
                            numWeapon--;
                        }
                        else
                        {
                            numWeapon = Rot.gameObject.transform.childCount - 1;
                        }
                    }
                }
                if (SliderBtn.GetComponent<Scrollbar>().value == 1)
                {
                    while (_Weapons[numWeapon].Type == WeaponConfig.WeaponsConfig.WeaponType.NORMAL)
                    {
                        if (Rot.gameObject.transform.childCount - 1 >= numWeapon && numWeapon != 0)
                        {
                            numWeapon--;
                        }
                        else
                        {
                            numWeapon = Rot.gameObject.transform.childCount - 1;
                        }
                    }
                }
            }
            weaponActive(_actObj);
            Rot.RotPrevWeapon(_Weapons[numWeapon].Object, _actObj);
        }
    }

    /// <summary>
    /// Hides all models, then shows both the new and the previous one, names the new one and
    /// refreshes the panel for it.
    /// </summary>
    private void weaponActive(GameObject oldGun)
    {
        for (int i = 0; i < Rot.gameObject.transform.childCount; i++)
        {
            Rot.gameObject.transform.GetChild(i).gameObject.SetActive(false);
        }
        _Weapons[numWeapon].Object.SetActive(true);
        oldGun.SetActive(true);
        NameWeapon.text = _Weapons[numWeapon].name;
        RefreshPanel();  
    }

    /// <summary>
    /// Switches to the Shop UI state, passing false as ChangeState's second argument, and hides the
    /// weapon rotator.
    /// </summary>
    public void ShowOffersUp()
    {
        UIStateManager.Instance.ChangeState(UIStateManager.UIState.Shop, false);
        Rot.gameObject.SetActive(false);
    }

    #region IScreen implementation

    [HideInInspector]
    public UIStateManager.UIState PreviousState;

    /// <summary>
    /// Stored for BackButtonClicked, which returns to this state.
    /// </summary>
    public void SetPreviousUiState(UIStateManager.UIState prevState)
    {
        PreviousState = prevState;
    }

    #endregion

    /// <summary>
    /// можно ли таскать за оружием
    /// </summary>
    public Boolean isInited;
    public Boolean enabledSwipeR;
    public Boolean enabledSwipeL;
    /// <summary>
    /// Screen x position where the current drag began on the weapon layer.
    /// </summary>
    private float startPos;
    private float minSwipeDistY = 10f;

    private UIResources _uIResources;
    public Camera UICam;
    private int _touchId;
    private Touch _touch;
    /// <summary>
    /// A drag starts only when a ray hits a collider on this layer mask, which by default holds
    /// layer 13 alone.
    /// </summary>
    public LayerMask mask = 1 << 13;

    /// <summary>
    /// Reads horizontal drags from touches and from the mouse. On release, a horizontal move of
    /// more than 35 pixels picks a direction: starting at 200 and ending at 150 is a 50-pixel move
    /// left and shows the next weapon, while a move right shows the previous one. A move of 35
    /// pixels or less does nothing.
    /// </summary>
    private void Update()
    {

        for (_touchId = 0; _touchId < Input.touches.Length; _touchId++)
        {

            _touch = Input.touches[_touchId];
            // A new touch is accepted only while no drag is in progress, so a second finger cannot
            // reset the start point.
            if (_touch.phase == TouchPhase.Began && !isInited && !enabledSwipeR && !enabledSwipeL)
            {
                Ray ray = UICam.ScreenPointToRay(_touch.position);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 1000, mask))
                {

                    startPos = _touch.position.x;
                    isInited = true;

                }
            }

            if (_touch.phase == TouchPhase.Ended && isInited)
            {
                float endPos = _touch.position.x;

                if (endPos > startPos)
                {
                    float delta = (endPos - startPos);
                    if (delta > 35)
                    {
                        PrevWeaponButtonClicked();

                    }
                }
                if (endPos < startPos)
                {
                    float delta = (startPos - endPos);
                    if (delta > 35)
                    {
                        NextWeaponButtonClicked();
                    }

                }

                // Every release ends the drag, including one below the threshold.
                isInited = false;
                enabledSwipeR = false;
                enabledSwipeL = false;

            }
        }
       
        
        // Mouse drags follow the same steps, but this branch checks only enabledSwipeR, not
        // enabledSwipeL, before starting, and resets only those two flags on release.
        if (Input.GetMouseButtonDown(0) && !isInited && !enabledSwipeR)
        {
            Ray ray = UICam.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 1000, mask))
            {
                
                startPos = Input.mousePosition.x;
                isInited = true;

            }

        }

        if (Input.GetMouseButtonUp(0) && isInited)
        {
            float endPos = Input.mousePosition.x;

            if (endPos > startPos)
            {
                float delta = (endPos - startPos);
                if (delta > 35)
                {
                    PrevWeaponButtonClicked();

                }
            }
            if (endPos < startPos)
            {
                float delta = (startPos - endPos);
                if (delta > 35)
                {
                    NextWeaponButtonClicked();

                }
                

            }  

            isInited = false;
            enabledSwipeR = false;

        }
    }
}
