/*
 * Runs the in-game HUD. Each frame it copies the current weapon's ammo and clip counts into a
 * label and shows elapsed play time as mm:ss, and about every 20 seconds of game time it grants an
 * ammo pack to the player's WeaponController with an animated icon. Three power-up buttons (goat,
 * cat, bullet time) keep their own counts: a click spends one and asks PowerUpsManager to activate
 * it, and at zero the button is dimmed and rewired to open a purchase popup. A successful purchase
 * calls AddPowerUp, which restores the button's normal handler and plays an appear or glow
 * animation. OnEnable resets counts and the ammo timer, and it needs an object tagged Player to
 * exist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Threading;
using UnityEngine.UI;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

/// <summary>
/// Screen shown during play; PreviousState is recorded for the UI state manager and
/// IsNeedToShowPlayerStats always reports false.
/// </summary>
public class GameScreen : MonoBehaviour, IScreen {

    public Image WeaponIcon;
    public GameObject TimeAmountText;
    public GameObject PointsText;
    public GameObject AmmoText;
    public GameObject Goat;
    public GameObject Cat;
    public GameObject Bullet;
    public GameObject GoatImg;
    public GameObject CatImg;
    public GameObject BulletImg;
    public GameObject Glow;
    public RectTransform AddAmmoImage;
    /// <summary>
    /// Power-up charges held by this screen: reset in OnEnable, lowered by one on each use, raised
    /// by AddPowerUp.
    /// </summary>
    private int _countGoat;
    private int _countCat;
    private int _countBullet;
    public GameObject Health;
    public GameObject Energy;
    public GameObject headShotSprite;
    public GameObject fatalityTextPrefab;
    public Button pauseButton;
    public GameObject pausePopUp;
    public GameObject GoatPopUp;
    public GameObject CatPopUp;
    public GameObject BulletPopUp;
    /// <summary>
    /// Completed purchases per power-up; BuyGoat, BuyCat and BuyBullet use it to pick the SKU tier,
    /// and CountBuy uses it to pick the popup price and title.
    /// </summary>
    int _countBuyGoat;
    int _countBuyCat;
    int _countBuyBullet;
    private WeaponController _weaponController;

    /// <summary>
    /// Found in the Player object's children; only Reload uses it.
    /// </summary>
    protected vp_FPPlayerEventHandler m_FPPlayer;
    private UIGameResources _uiGameResourcese;

    [HideInInspector]
    public UIStateManager.UIState PreviousState;
    private int _amountOfAmmo;
    private int _amountOfAmmoMax;
    private int _amountOfAmmoClip;
    /// <summary>
    /// Read from the Player object itself; Update pulls the current weapon's ammo, clip and max
    /// counts from it each frame.
    /// </summary>
    private vp_FPPlayerEventHandler _playerInfo;
	/// <summary>
	/// getAmmoTimer is the game-time second at which the next ammo pack is due; AddAmmo moves it 20
	/// seconds ahead after each grant, and getAmmo is set and cleared within the same call.
	/// </summary>
	private bool getAmmo;
	private int getAmmoTimer = 20;
	
    void Awake() {
        
    }

    /// <summary>
    /// Caches UIGameResources for Update and wires the three power-up click handlers once; after
    /// that the *ButtonNull methods swap each button between its use handler and its purchase
    /// handler.
    /// </summary>
    void Start() {
        _uiGameResourcese = UIGameResources.Instance;
        // Lets Unity report more than one touch at a time.
        Input.multiTouchEnabled = true;

        Goat.GetComponent<Button>().onClick.AddListener(GoatButtonClicked);
        Cat.GetComponent<Button>().onClick.AddListener(CatButtonClicked);
        Bullet.GetComponent<Button>().onClick.AddListener(BulletButtonClicked);
        
    }

    void OnEnable()
    {
        // Build index 2 gets no popup or buy-button wiring and no pause button; there every
        // power-up starts with one charge instead of zero.
        if(Application.loadedLevel != 2)
        {
        GoatPopUp.transform.Find("Back/Close_Btn").GetComponent<Button>().onClick.AddListener(ResumeButtonGoat);
        CatPopUp.transform.Find("Back/Close_Btn").GetComponent<Button>().onClick.AddListener(ResumeButtonCat);
        BulletPopUp.transform.Find("Back/Close_Btn").GetComponent<Button>().onClick.AddListener(ResumeButtonBullet);
        UIGameResources.Instance.buyGoatButton.GetComponent<Button>().onClick.AddListener(BuyGoat);
        UIGameResources.Instance.buyCatButton.GetComponent<Button>().onClick.AddListener(BuyCat);
        UIGameResources.Instance.buyTimeButton.GetComponent<Button>().onClick.AddListener(BuyBullet);
        }

        _weaponController = UIGameResources.Instance.Player.GetComponent<WeaponController>();
        getAmmo = false;
        getAmmoTimer = 20;
        // Both lookups dereference the result of FindGameObjectWithTag, so they throw if no object
        // carries the Player tag when the screen is enabled.
        m_FPPlayer = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<vp_FPPlayerEventHandler>();
        _playerInfo = GameObject.FindGameObjectWithTag("Player").GetComponent<vp_FPPlayerEventHandler>();
        if(Application.loadedLevel != 2)
        {
            pauseButton.onClick.AddListener(PauseClickHandler);
            _countBullet = 0;
            _countCat = 0;
            _countGoat = 0;
        }
        else
        {
            _countBullet = 1;
            _countCat = 1;
            _countGoat = 1;
        }
        // A button is shown only while it holds at least one charge, so outside build index 2 all
        // three start hidden until AddPowerUp reveals them.
        if (_countBullet <= 0)
            Bullet.SetActive(false);
        else
            Bullet.SetActive(true);
        if (_countCat <= 0)
            Cat.SetActive(false);
        else
            Cat.SetActive(true);
        if (_countGoat <= 0)
            Goat.SetActive(false);
        else
            Goat.SetActive(true);
        // Labels are written only for visible buttons; hidden ones get their text when an
        // animation shows them.
        if(Cat.gameObject.activeSelf)
            Cat.GetComponentInChildren<Text>().text = _countCat.ToString();
        if(Goat.gameObject.activeSelf)
            Goat.GetComponentInChildren<Text>().text = _countGoat.ToString();
        if(Bullet.gameObject.activeSelf)
            Bullet.GetComponentInChildren<Text>().text = _countBullet.ToString();
    }

    void OnDisable()
    {
        if(Application.loadedLevel != 2)
        {
        GoatPopUp.transform.Find("Back/Close_Btn").GetComponent<Button>().onClick.RemoveListener(ResumeButtonGoat);
        CatPopUp.transform.Find("Back/Close_Btn").GetComponent<Button>().onClick.RemoveListener(ResumeButtonCat);
        BulletPopUp.transform.Find("Back/Close_Btn").GetComponent<Button>().onClick.RemoveListener(ResumeButtonBullet);
        GoatPopUp.transform.Find("Back/BuyNow_Btn").GetComponent<Button>().onClick.RemoveListener(BuyGoat);
        CatPopUp.transform.Find("Back/BuyNow_Btn").GetComponent<Button>().onClick.RemoveListener(BuyCat);
        BulletPopUp.transform.Find("Back/BuyNow_Btn").GetComponent<Button>().onClick.RemoveListener(BuyBullet);
        // Clears the PauseClickHandler added in OnEnable, so repeated enable cycles don't stack
        // pause calls.
        pauseButton.onClick.RemoveAllListeners();
        }
    }
    /// <summary>
    /// Close handler for the goat popup: calls GameManager.Pause and records the popup in UI
    /// history with a false flag (new bool[1] holds false), where PauseGoat records it with true.
    /// </summary>
    public void ResumeButtonGoat()
    {
        GameManager.Instance.Pause();
        UIStateManager.Instance.AddToHistory(
                new GameObject[] { GoatPopUp },
                new bool[1],
                UIStateManager.Instance.CurrentState);
    }
    /// <summary>
    /// Same as ResumeButtonGoat, for the cat popup.
    /// </summary>
    public void ResumeButtonCat()
    {
        GameManager.Instance.Pause();
        UIStateManager.Instance.AddToHistory(
                new GameObject[] { CatPopUp },
                new bool[1],
                UIStateManager.Instance.CurrentState);
    }
    /// <summary>
    /// Same as ResumeButtonGoat, for the bullet-time popup.
    /// </summary>
    public void ResumeButtonBullet()
    {
        GameManager.Instance.Pause();
        UIStateManager.Instance.AddToHistory(
                new GameObject[] { BulletPopUp },
                new bool[1],
                UIStateManager.Instance.CurrentState);
    }

    /// <summary>
    /// Spends a charge only when bullet time isn't already running and one remains; when the count
    /// reaches zero the button is dimmed and now opens the purchase popup.
    /// </summary>
    private void BulletButtonClicked() {
        if (!PowerUpsManager.Instance.ActiveBullet && _countBullet > 0)
        {
            PlayerStatsBehaviour.Instance.CheckToRemoveEnergy();
            _countBullet--;
            PowerUpsManager.Instance.ActivateBulletTime();
            Bullet.GetComponentInChildren<Text>().text = _countBullet.ToString();
            if(_countBullet <= 0)
                BulletButtonNull(true);
        }
    }
    private void CatButtonClicked() {
        // A null ActiveKitten means no kitten is in play, so only one can be active at a time.
        if (PowerUpsManager.Instance.ActiveKitten == null && _countCat > 0)
        {
            PlayerStatsBehaviour.Instance.CheckToRemoveEnergy();
            _countCat--;
            PowerUpsManager.Instance.ActivateGuysKitten();
            Cat.GetComponentInChildren<Text>().text = _countCat.ToString();
            if (_countCat <= 0)
                CatButtonNull(true);
        }
    }

    private void GoatButtonClicked() {
        // Same rule as the cat: no new goat while ActiveGoat is set.
        if (PowerUpsManager.Instance.ActiveGoat == null && _countGoat > 0)
        {
            PlayerStatsBehaviour.Instance.CheckToRemoveEnergy();
            _countGoat--;
            PowerUpsManager.Instance.ActivateGuysGoat();
            Goat.GetComponentInChildren<Text>().text = _countGoat.ToString();
            if (_countGoat <= 0)
                GoatButtonNull(true);
        }
    }
    /// <summary>
    /// isEmpty true makes the button half transparent, shows its Plus child and routes clicks to
    /// PauseGoat (the purchase popup); false restores full opacity and GoatButtonClicked.
    /// RemoveAllListeners runs first, so either way exactly one handler is attached.
    /// </summary>
    void GoatButtonNull(bool isEmpty)
    {
        if(isEmpty)
        {
            Goat.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
            Goat.GetComponent<Button>().onClick.RemoveAllListeners();
            Goat.GetComponent<Button>().onClick.AddListener(PauseGoat);
            Goat.transform.Find("Plus").gameObject.SetActive(true);
        }
        else
        {
            Goat.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            Goat.GetComponent<Button>().onClick.RemoveAllListeners();
            Goat.GetComponent<Button>().onClick.AddListener(GoatButtonClicked);
            Goat.transform.Find("Plus").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Same pattern as GoatButtonNull, for the cat button and PauseCat.
    /// </summary>
    void CatButtonNull(bool isEmpty)
    {
        if(isEmpty)
        {
            Cat.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
            Cat.GetComponent<Button>().onClick.RemoveAllListeners();
            Cat.GetComponent<Button>().onClick.AddListener(PauseCat);
            Cat.transform.Find("Plus").gameObject.SetActive(true);
        }
        else
        {
            Cat.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            Cat.GetComponent<Button>().onClick.RemoveAllListeners();
            Cat.GetComponent<Button>().onClick.AddListener(CatButtonClicked);
            Cat.transform.Find("Plus").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Same pattern as GoatButtonNull, for the bullet-time button and PauseBullet.
    /// </summary>
    void BulletButtonNull(bool isEmpty)
    {
        if(isEmpty)
        {
            Bullet.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
            Bullet.GetComponent<Button>().onClick.RemoveAllListeners();
            Bullet.GetComponent<Button>().onClick.AddListener(PauseBullet);
            Bullet.transform.Find("Plus").gameObject.SetActive(true);
        }
        else
        {
            Bullet.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            Bullet.GetComponent<Button>().onClick.RemoveAllListeners();
            Bullet.GetComponent<Button>().onClick.AddListener(BulletButtonClicked);
            Bullet.transform.Find("Plus").gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Always false; assignments are ignored.
    /// </summary>
    public bool IsNeedToShowPlayerStats {
        get { return false; }
        set { }
    }

    /// <summary>
    /// Makes the button usable again, then adds count and picks the animation from the new total. A
    /// total of 1 fades the button in with ApearPowerUpAnim; a higher total runs the glow orbit of
    /// AddPowerUpAnim. For example, 0 plus 1 gives 1, so the button appears; 2 plus 1 gives 3, so
    /// the glow plays and the label reads 3 at its end. Ammunition changes nothing here.
    /// </summary>
    public void AddPowerUp(PowerUpsManager.PowerUps ups, int count)
    {
        switch (ups)
        {
            case PowerUpsManager.PowerUps.GuysKitten:
                CatButtonNull(false);
                _countCat += count;
                if (_countCat > 1)
                    StartCoroutine(AddPowerUpAnim(Cat, _countCat));
                else
                    StartCoroutine(ApearPowerUpAnim(CatImg, Cat, _countCat));
                break;
            case PowerUpsManager.PowerUps.GuysGoat:
                GoatButtonNull(false);
                _countGoat += count;
                if (_countGoat > 1)
                    StartCoroutine(AddPowerUpAnim(Goat, _countGoat));
                else
                    StartCoroutine(ApearPowerUpAnim(GoatImg, Goat, _countGoat));
                break;
            case PowerUpsManager.PowerUps.Ammunition:
                break;
            case PowerUpsManager.PowerUps.BulletTime:
                BulletButtonNull(false);
                _countBullet += count;
                if (_countBullet > 1)
                    StartCoroutine(AddPowerUpAnim(Bullet, _countBullet));
                else
                    StartCoroutine(ApearPowerUpAnim(BulletImg, Bullet, _countBullet));
                break;
        }
    }

    /// <summary>
    /// Does nothing in the scene named Level3 or before the game has started. While the player is
    /// dead the ammo label still refreshes, but the timer and the ammo grants, which are driven
    /// from SetTimerValue, stop.
    /// </summary>
    void Update() {
        if (Application.loadedLevelName != "Level3")
        {
            if (PlayerDataManager.Instance.isGameStarted)
            {
                _amountOfAmmo = _playerInfo.CurrentWeaponAmmoCount.Get();
                _amountOfAmmoClip = _playerInfo.CurrentWeaponClipCount.Get();
                _amountOfAmmoMax = _playerInfo.CurrentWeaponMaxAmmoCount.Get();
                SetAmountOfAmmo();
                if(!_uiGameResourcese.isDead)
                    SetTimerValue();
            }
        }
    }

    public void SetPreviousUiState(UIStateManager.UIState prevState)
    {
        PreviousState = prevState;
    }

    /// <summary>
    /// Shows ammo over clip count; 12 and 3 give "12/3".
    /// </summary>
    private void SetAmountOfAmmo()
    {
        AmmoText.GetComponent<Text>().text =
                String.Format("{0}/{1}", _amountOfAmmo, _amountOfAmmoClip);
    }

    /// <summary>
    /// For the bottom slider, half the max is taken off first, so each slider covers half the
    /// range; the result is scaled so half the max fills slider.maxValue. Example: max 60, slider
    /// max 10, ammo 45, bottom slider: 45 - 30 = 15, and 15 / (30 / 10) = 5. The subtraction
    /// changes the _amountOfAmmo field itself, which Update overwrites on the next frame.
    /// </summary>
    private void SetSliderValue(Slider slider, bool isBottomSlider)
    {
        if (isBottomSlider)
            _amountOfAmmo -= _amountOfAmmoMax / 2;

        var newValue = _amountOfAmmo / (_amountOfAmmoMax / 2f / slider.maxValue);
        slider.value = Mathf.Floor(newValue);
    }

    /// <summary>
    /// Example at 125 seconds: minutes floor to 2, giving "02", and seconds are 125 % 60 = 5,
    /// giving "05", so the label reads "02:05". Parsing those strings back gives TimeNumberValue
    /// 125, a whole number of seconds. The call also runs the ammo-grant check.
    /// </summary>
    private void SetTimerValue()
    {
        var minutes = Mathf.Floor(PlayerDataManager.Instance.TimeInGameSeconds / 60)
                             .ToString("00");
        var seconds = Mathf.Floor(PlayerDataManager.Instance.TimeInGameSeconds % 60)
                           .ToString("00");
        TimeAmountText.GetComponent<Text>().text =
                String.Format("{0}:{1}", minutes, seconds);
        PlayerDataManager.Instance.Timer = TimeAmountText.GetComponent<Text>().text;
        PlayerDataManager.Instance.TimeNumberValue = int.Parse(minutes) * 60 + int.Parse(seconds);
        AddAmmo();
    }

   
    /// <summary>
    /// Saves and pauses through PauseClickHandler, then switches to the Game state for the scene
    /// named "Level" plus the number; 2 gives "Level2".
    /// </summary>
    public void HowToPlay(int Level)
    {
        PauseClickHandler();
        GameStateManager.Instance.ChangeState(GameStateManager.GameState.Game, "Level"+Level, false);
    }

    /// <summary>
    /// Acts only in the Game UI state. Once game time reaches getAmmoTimer, the deadline moves 20
    /// seconds ahead and one pack is granted. With the primary weapon out, the banked packs plus
    /// this one go to AddAmmo and the bank is cleared; otherwise the pack is only banked in
    /// AmmoPacks. Example: with the timer at 20 and time at 20 a pack is granted, and the next is
    /// due at 40.
    /// </summary>
    private void AddAmmo()
    {
        if(UIStateManager.Instance.CurrentState == UIStateManager.UIState.Game)
        {
        if (getAmmoTimer <= PlayerDataManager.Instance.TimeInGameSeconds)
        {
            getAmmo = true;
        }
        if (getAmmo)
        {
            getAmmoTimer += 20;
            StartCoroutine(AnimateAmmoClip());
            if (_weaponController.isPrimary)
            {
                _weaponController.AmmoPacks++;
                _weaponController.AddAmmo(_weaponController.AmmoPacks);
                _weaponController.AmmoPacks = 0;
            }
            else
                _weaponController.AmmoPacks++;
            getAmmo = false;
        }

        }
    }
    /// <summary>
    /// Grows the icon to full size while sliding it right and up, flashes it with a sound, then
    /// speeds it upward. Finally it puts the icon back at its start position with zero scale, which
    /// hides it until the next grant.
    /// </summary>
    private IEnumerator AnimateAmmoClip()
    {
        bool white = false;
        var ammoImage = AddAmmoImage.gameObject.GetComponent<Image>(); 
        var position = AddAmmoImage.anchoredPosition;
        // Steps only while the scale is below 1; from the zero scale left by the previous run, ten
        // steps of 0.1 bring it to full size.
        for(int i=0; i<10; i++)
        {
            if(AddAmmoImage.localScale.x < 1.0f)
            {
                AddAmmoImage.localScale += new Vector3(0.1f, 0.1f, 0.1f);
                AddAmmoImage.anchoredPosition += new Vector2(16.0f,4.0f);
                yield return new WaitForSeconds(0.01f);
            }
            else
            {
                AddAmmoImage.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }
        }
        GameAudioManager.Instance.PlayBulletPowerUpSound("AddAmmo");
        // White is shown on odd iterations; after each 0.2 s wait the colour returns to yellow, so
        // the icon ends yellow.
        for(int i=0; i<5; i++)
        {
            if(white)
            {
                ammoImage.color = new Color(1.0f,1.0f,0.0f);
                white = false;
            }
            else
            {
                ammoImage.color = new Color(1.0f,1.0f,1.0f);
                white = true;
            }
            yield return new WaitForSeconds(0.2f);
            ammoImage.color = new Color(1.0f,1.0f,0.0f);
        }

        var speed = 0f;
        // speed rises by 1 each step, so the icon climbs 1, 2, ... 70 units per step, about 2485
        // in total, and goes off its start point before being reset.
        for(int i=0; i<70; i++)
        {
            speed++; 
            AddAmmoImage.anchoredPosition += new Vector2(0.0f,speed);
            yield return new WaitForSeconds(0.01f);
        }
        AddAmmoImage.anchoredPosition = position;
        AddAmmoImage.localScale = new Vector3(0,0,0);
    }

    /// <summary>
    /// Asks the player's Reload activity to start, using the handler found in OnEnable.
    /// </summary>
    public void Reload() {
        m_FPPlayer.Reload.TryStart(true);

    }

    /// <summary>
    /// Saves player data and clears the slow-motion pickup's stopTime flag before pausing.
    /// </summary>
    public void PauseClickHandler() {
        PlayerDataManager.Instance.SavePlayersGameData();
        UIGameResources.Instance.PickupSlomo.GetComponent<vp_SlomoPickup>().stopTime = false;
        GameManager.Instance.Pause();
    }

    /// <summary>
    /// Runs when a dimmed goat button is clicked: fills the popup's price and title from the
    /// purchase count, pauses, swaps the pause popup for the goat popup and records it in UI
    /// history as visible.
    /// </summary>
    public void PauseGoat()
    {
        CountBuy(GoatPopUp,_countBuyGoat, "ZEUS");
        GameManager.Instance.Pause();
        pausePopUp.SetActive(false);
        GoatPopUp.SetActive(true);
        UIStateManager.Instance.AddToHistory(
                new GameObject[] { GoatPopUp },
                new bool[] {true},
                UIStateManager.Instance.CurrentState);
    }
    /// <summary>
    /// Same flow as PauseGoat, for the cat popup.
    /// </summary>
    public void PauseCat()
    {
        CountBuy(CatPopUp,_countBuyCat, "SMUSHBALL");
        GameManager.Instance.Pause();
        pausePopUp.SetActive(false);
        CatPopUp.SetActive(true);
        UIStateManager.Instance.AddToHistory(
                new GameObject[] { CatPopUp },
                new bool[] { true },
                UIStateManager.Instance.CurrentState);
    }
    /// <summary>
    /// Same flow as PauseGoat, for the bullet-time popup.
    /// </summary>
    public void PauseBullet()
    {
        CountBuy(BulletPopUp,_countBuyBullet, "BULLET TIME");
        GameManager.Instance.Pause();
        pausePopUp.SetActive(false);
        BulletPopUp.SetActive(true);
        UIStateManager.Instance.AddToHistory(
                new GameObject[] { BulletPopUp },
                new bool[] { true },
                UIStateManager.Instance.CurrentState);
    }

    /// <summary>
    /// Only hides the popup; no pause call or history entry.
    /// </summary>
    public void CloseBtnGoat()
    {
        GoatPopUp.SetActive(false);
    }
    public void CloseBtnCat()
    {
        CatPopUp.SetActive(false);
    }
    public void CloseBtnBullet()
    {
        BulletPopUp.SetActive(false);
    }

    /// <summary>
    /// count is the purchase count. 0 gives "1ST " plus the popup name, 1 gives "2ND CONTINUE", 2
    /// gives "3RD CONTINUE", and 3 or more use TH, so 4 gives "5TH CONTINUE". Counts from 4 upward
    /// all show the fifth-tier price.
    /// </summary>
    private void CountBuy(GameObject go, int count, string popup)
    {
        switch(count)
        {
            case 0:
                go.transform.Find("Back/BuyNow_Btn/Text").GetComponent<Text>().text = InAppPurchasesManager.Instance.GetPrice("com.talrozo.savedan.smush1");
                go.transform.Find("Back/TextND").GetComponent<Text>().text = "1ST "+popup;
                break;
            case 1:
                go.transform.Find("Back/BuyNow_Btn/Text").GetComponent<Text>().text = InAppPurchasesManager.Instance.GetPrice("com.talrozo.savedan.smush2");
                go.transform.Find("Back/TextND").GetComponent<Text>().text = (count+1)+"ND CONTINUE";
                break;
            case 2:
                go.transform.Find("Back/BuyNow_Btn/Text").GetComponent<Text>().text = InAppPurchasesManager.Instance.GetPrice("com.talrozo.savedan.smush3");
                go.transform.Find("Back/TextND").GetComponent<Text>().text = (count+1)+"RD CONTINUE";
                break;
			case 3:
                go.transform.Find("Back/BuyNow_Btn/Text").GetComponent<Text>().text = InAppPurchasesManager.Instance.GetPrice("com.talrozo.savedan.smush4");
                go.transform.Find("Back/TextND").GetComponent<Text>().text = (count+1)+"TH CONTINUE";
                break;
            default:
                go.transform.Find("Back/BuyNow_Btn/Text").GetComponent<Text>().text = InAppPurchasesManager.Instance.GetPrice("com.talrozo.savedan.smush5");
                go.transform.Find("Back/TextND").GetComponent<Text>().text = (count+1)+"TH CONTINUE";
                break;
        }
    }

    /// <summary>
    /// Picks the SKU from _countBuyGoat (0 to 3 map to tiers one to four, and 4 or more share the
    /// fifth) and starts the purchase. The callback acts only when the reported SKU equals the one
    /// requested.
    /// </summary>
    public void BuyGoat()
    {
        string skuName = String.Empty;
        switch(_countBuyGoat)
        {
            case 0:
                skuName = "com.talrozo.savedan.zeus1";
                break;
            case 1:
                skuName = "com.talrozo.savedan.zeus2";
                break;
            case 2:
                skuName = "com.talrozo.savedan.zeus3";
                break;
            case 3:
                skuName = "com.talrozo.savedan.zeus4";
                break;
            default:
                skuName = "com.talrozo.savedan.zeus5";
                break;
        }
        InAppPurchasesManager.Instance.PurchaseProduct(skuName, (string skuname, float price) => 
        {
            if(skuname == skuName)
            {
            // Raising the count first moves the next purchase, and CountBuy's text, to the next
            // tier. Hiding the button and overlay lets ApearPowerUpAnim show them again when the
            // new total is 1.
            _countBuyGoat++;
            Goat.SetActive(false);
            GoatImg.SetActive(false);
            UIGameResources.Instance.GameScreen.AddPowerUp(PowerUpsManager.PowerUps.GuysGoat, 1 );
            GameManager.Instance.Pause();

            Goat.GetComponent<Button>().onClick.RemoveAllListeners();
            Goat.GetComponent<Button>().onClick.AddListener(GoatButtonClicked);
            UIStateManager.Instance.AddToHistory(
                new GameObject[] { GoatPopUp },
                new bool[1],
                UIStateManager.Instance.CurrentState);
            // Records the sale with the price the store callback reported.
            Monitor.Instance.RegisterPurchase("Gameplay", "BUY GOAT", true, price, "dollar");
            }
        });
    }
    /// <summary>
    /// Same flow as BuyGoat, for the cat and its SKU tiers.
    /// </summary>
    public void BuyCat()
    {
        string skuName = String.Empty;
        switch(_countBuyCat)
        {
            case 0:
                skuName = "com.talrozo.savedan.smush1";
                break;
            case 1:
                skuName = "com.talrozo.savedan.smush2";
                break;
            case 2:
                skuName = "com.talrozo.savedan.smush3";
                break;
            case 3:
                skuName = "com.talrozo.savedan.smush4";
                break;
            default:
                skuName = "com.talrozo.savedan.smush5";
                break;
        }

        InAppPurchasesManager.Instance.PurchaseProduct(skuName, (string skuname, float price) => 
        {
            if(skuname == skuName)
            {
            _countBuyCat++;
            Cat.SetActive(false);
            CatImg.SetActive(false);
            UIGameResources.Instance.GameScreen.AddPowerUp(PowerUpsManager.PowerUps.GuysKitten, 1);
            GameManager.Instance.Pause();
            Cat.GetComponent<Button>().onClick.RemoveAllListeners();
            Cat.GetComponent<Button>().onClick.AddListener(CatButtonClicked);
            UIStateManager.Instance.AddToHistory(
                new GameObject[] { CatPopUp },
                new bool[] { true },
                UIStateManager.Instance.CurrentState);
            Monitor.Instance.RegisterPurchase("Gameplay", "BUY CAT", true, price, "dollar");
            }
        });
    }
    /// <summary>
    /// Same flow as BuyGoat, for bullet time and its SKU tiers.
    /// </summary>
    public void BuyBullet()
    {
        string skuName = String.Empty;
        switch(_countBuyBullet)
        {
            case 0:
                skuName = "com.talrozo.savedan.time1";
                break;
            case 1:
                skuName = "com.talrozo.savedan.time2";
                break;
            case 2:
                skuName = "com.talrozo.savedan.time3";
                break;
            case 3:
                skuName = "com.talrozo.savedan.time4";
                break;
            default:
                skuName = "com.talrozo.savedan.time5";
                break;
        }

        InAppPurchasesManager.Instance.PurchaseProduct(skuName, (string skuname, float price) => 
        {
            if(skuname == skuName)
            {
            _countBuyBullet++;
            Bullet.SetActive(false);
            BulletImg.SetActive(false);
            UIGameResources.Instance.GameScreen.AddPowerUp(PowerUpsManager.PowerUps.BulletTime, 1);
            GameManager.Instance.Pause();
            Bullet.GetComponent<Button>().onClick.RemoveAllListeners();
            Bullet.GetComponent<Button>().onClick.AddListener(BulletButtonClicked);
            UIStateManager.Instance.AddToHistory(
                new GameObject[] { BulletPopUp },
                new bool[] { true },
                UIStateManager.Instance.CurrentState);
            Monitor.Instance.RegisterPurchase("Gameplay", "BUY BULLET TIME", true, price, "dollar");
            }
        });
    }
    /// <summary>
    /// overlay is the image shown over button, the real one. The label first shows count-1, then
    /// changes to count when the overlay fades out, so the number seems to tick up at the end.
    /// </summary>
    private IEnumerator ApearPowerUpAnim(GameObject overlay, GameObject button, int count)
    {
        overlay.SetActive(true);
        var overlayImage = overlay.GetComponent<Image>();
        var buttonImage = button.GetComponent<Image>();
        var overlayRect = overlay.GetComponent<RectTransform>();
        overlayRect.localScale = new Vector3(1.0f,1.0f,1.0f);
        yield return new WaitForSeconds(1.0f);
        // Thirteen steps of 0.08 add 1.04 to fillAmount, so an overlay that starts empty, as the
        // reset at the end leaves it, ends fully filled, since Image keeps fillAmount within 0 to
        // 1.
        for(int i=0; i<13; i++)
        {
            overlayImage.fillAmount += 0.08f;
            overlayRect.localScale += new Vector3(0.01f,0.01f,0.01f);
            yield return new WaitForSeconds(0.01f);
        }
        button.SetActive(true);
        button.GetComponentInChildren<Text>().text = (count-1).ToString();
        buttonImage.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        var speed = 1.0f;
        // Over 43 steps speed falls from 1 to -0.05. The overlay goes from opaque yellow (blue 0,
        // alpha 1) toward transparent white, while the button's alpha climbs from -0.1 to 0.95.
        for(int i=42; i>=0; i--)
        {
            overlayImage.color = new Color(1.0f,1.0f,1.0f-speed, speed);
            buttonImage.color = new Color(1.0f,1.0f,1.0f, 1.0f-speed-0.1f);
            speed-=0.025f; 
            overlayRect.localScale -= new Vector3(0.005f,0.005f,0.005f);
            yield return new WaitForSeconds(0.02f);
        }
        overlayImage.fillAmount = 0.0f;
        overlayImage.color = new Color(1.0f, 1.0f, 0.0f, 1.0f);
        overlay.SetActive(false);
        // The label changes from count-1 to count only here, after the overlay is gone.
        button.GetComponentInChildren<Text>().text = (count).ToString();
    }
    /// <summary>
    /// Moves Glow around the button on a circle of radius 75, through angles -6 to 6 radians in 0.5
    /// steps. That is 25 positions, nearly two turns. The glow fades in over the six angles below
    /// -3 and out over the six above 3 (0.17 each, 1.02 in all), then the label shows the new
    /// count.
    /// </summary>
    private IEnumerator AddPowerUpAnim(GameObject go, int count)
    {
        Glow.SetActive(true);
        var glowImage = Glow.GetComponent<Image>();
        var glowRect = Glow.GetComponent<RectTransform>();
        var goRect = go.GetComponent<RectTransform>();
        float glowX = 0.0f;
        float buttonX = goRect.anchoredPosition.x;
        float glowY = 0.0f;
        float buttonY = goRect.anchoredPosition.y;
        int r = 75;
        for(float i=-6; i<=6; i+=0.5f)
        {
            if(i<-3)
                glowImage.color += new Color(0.0f,0.0f,0.0f,0.17f);
            else if(i>3)
                glowImage.color -= new Color(0.0f,0.0f,0.0f,0.17f);
            
            // The Vector3 is assigned to a Vector2 property, so its z is dropped.
            glowX = ((float)Math.Cos(i) * r)+buttonX;
            glowY = ((float)Math.Sin(i) * r)+buttonY;
            glowRect.anchoredPosition = new Vector3(glowX, glowY, 0.0f);
            yield return new WaitForSeconds(0.02f);
        }
        Glow.SetActive(false);
        go.GetComponentInChildren<Text>().text = (count).ToString();
    }
    
}
