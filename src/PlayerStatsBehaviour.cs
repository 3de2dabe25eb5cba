/*
 * Keeps the player's currencies, energy and per-game counters on one shared instance and drives
 * their UI. Store callbacks, ad callbacks, shop buttons and inspector hooks all feed AddGold,
 * AddCash or the energy value in PlayerDataManager, then refresh the display through WriteGold,
 * WriteMoney or EnergyState. Energy counts as full at 60, and the timer refills it by 10 for each
 * whole BonusTimeSpan that has passed. Update checks this about once a second through TimeBonus
 * once GetRealDateTime.isGetTime is set. GetCurrParam zeroes and snapshots the per-game counters
 * when a game starts, and GameOverStats reads them back as an array when it ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerStatsBehaviour : MonoBehaviour
{
    [SerializeField]
    public Parameters parameters;


    [SerializeField]
    public Reward reward;

    /// <summary>
    /// Set by the first Start to run; other scripts reach this object through it.
    /// </summary>
    public static PlayerStatsBehaviour Instance;

    /// <summary>
    /// Guards CheckToRemoveEnergy so energy is charged only once until this is set back to false.
    /// </summary>
    public bool isEnergyRemoved = false;

    #region Параметры игрока

    [HideInInspector]
    public int currentMoney;
    [HideInInspector]
    public int currentGold;

    #endregion
    #region Рейтинг игрока

    /// <summary>
    /// Serializable so Unity shows and saves these thresholds in the inspector; values saved there
    /// override the defaults written here.
    /// </summary>
    [Serializable]
    public class Parameters
    {
        public int timeForEpicFail = 10;
        public int timeForAdrenaline = 9000;
        public int numberOfBeaconsForInvincible = 6;  //Кол-во маяков для Invincible
        public int numberOfBeaconsForInsane = 9;      //Кол-во маяков для Insane
        public int numberOfKillsForKaboom = 2;        //Кол-во убитых зомби для Kaboom
        public int numberOfKillsForMegakill = 30;     //Кол-во убитых зомби для Megakill
        public int numberOfKillsForMonsterkil = 50;   //Кол-во убитых зомби для Monsterkill
        public int numberOfKillsForGodlike = 100;     //Кол-во убитых зомби для Godlike
    }

    /// <summary>
    /// The minute rewards without initializers are zero unless set in the inspector.
    /// </summary>
    [Serializable]
    public class Reward
    {
        public int oneMinReward;
        public int twoMinReward;
        public int threeMinReward;
        public int fourMinReward = 1000;
        public int easyZombieReward = 2;
        public int mediumZombieReward = 5;
        public int hardZombieReward = 10;
    }

    #endregion

    #region Достижения

    [HideInInspector]
    public int shotsCountsP;

    [HideInInspector]
    public int hitsCountsP;

    [HideInInspector]
    public int shotsCountsS;

    [HideInInspector]
    public int hitsCountsS;

    [HideInInspector]
    public int beacons;             //Количество использований маячков

    [HideInInspector]
    public int headshots;            //Количество хедшотов

    [HideInInspector]
    public int kills;                //Количество убийств

    [HideInInspector]
    public int playerLvlAtStart;     //Уровень игрока в начале игры

    [HideInInspector]
    public int cashReward;           //Награда валютой в кон. игры

    [HideInInspector]
    public int goldReward;           //Награда золотом в кон. игры

    [HideInInspector]
    public int zeusUse;              //Использование зевса

    [HideInInspector]
    public int SmushballUse;         //Использование смушбола

    [HideInInspector]
    public int BulletTimeUse;        //Использование bullet time

    [HideInInspector]
    public int headshotInGame;       //Headshot in a game

    [HideInInspector]
    public int tripleKillInGame;     //3 kill in a game

    [HideInInspector]
    public int killsEasy;            //Кол-во убитых zombie1

    [HideInInspector]
    public int killsMedium;          //Кол-во убитых zombie2

    [HideInInspector]
    public int killsHard;            //Кол-во убитых zombie3

    [HideInInspector]
    public int spawnedEasy;          //Кол-во заспавненых zombie1

    [HideInInspector]
    public int spawnedMedium;        //Кол-во заспавненых zombie2

    [HideInInspector]
    public int spawnedHard;          //Кол-во заспавненых zombie3

    #endregion

    [HideInInspector]
    public Text TimerText;
    /// <summary>
    /// Found under GuyAndCam by child index in GetAllComponents and handed on to UIResources.
    /// </summary>
    private GameObject guy;
    private GameObject weaponsRot;

    #region Проверка бонусов
    [HideInInspector]
    public bool InvincibleEarned;
    [HideInInspector]
    public bool InsaneEarned; 
    [HideInInspector]
    public bool megakillsEarned; 
    [HideInInspector]
    public bool monsterkillEarned; 
    [HideInInspector]
    public bool godlikeEarned; 
    #endregion


    /// <summary>
    /// Fill of the energy bar; EnergyState sets its width straight from the energy value.
    /// </summary>
    private Transform energyCount;
    private DateTime energyTimer;

    string _iosGameID = "YOUR_IOS_GAME_ID";

    int secondsLeft = 0;

    public DateTime lastBonusStartTime;
   
    DateTime currentDate;
    DateTime oldDate;

    /// <summary>
    /// Countdown shown in the energy timer text. It starts at zero, so the first Update with real
    /// time available calls TimeBonus at once to set it.
    /// </summary>
    TimeSpan timeLeftForNextBonus;

    /// <summary>
    /// Length of one refill period, 15 minutes; each whole period that passes adds 10 energy.
    /// </summary>
    public TimeSpan BonusTimeSpan = new TimeSpan(0, 15, 0);

    /// <summary>
    /// Collects frame time so Update ticks the countdown about once a second.
    /// </summary>
    float timer;


    /// <summary>
    /// Scene 0 brings new GuyAndCam and UI objects on each load, so the references are fetched
    /// again and the time scale is reset to 1 so the scene runs at normal speed.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        if (level == 0)
        {
            Time.timeScale = 1;
            GetAllComponents();
        }
       
    }

    /// <summary>
    /// Only the first instance registers itself and the button listeners; any later copy returns
    /// early, so the listeners are not added twice.
    /// </summary>
    void Start()
    {
        //If has been created an instance of class PlayerStatsBehaviour, we don't create new
        if (Instance != null) return;

        Resources.UnloadUnusedAssets();
        Instance = this; //assigne this object to static field. All scripts will be access this object through PlayerStatsBehaviour.Instance field.



        GetAllComponents();
        // These handlers go through the store, so their rewards arrive in callbacks rather than
        // straight away.
        UIResources.Instance.BuyEnergyButton.GetComponent<Button>().onClick.AddListener(BuyEnergyButtonClicked);
        UIResources.Instance.BackToMenuButton.GetComponent<Button>().onClick.AddListener(BackToMenuButtonClicked);

        //Покупка за золото
        UIResources.Instance.BuyGoldLVL1Button.GetComponent<Button>().onClick.AddListener(BuyGoldLVL1ButtonClicked);
        UIResources.Instance.BuyGoldLVL2Button.GetComponent<Button>().onClick.AddListener(BuyGoldLVL2ButtonClicked);
        UIResources.Instance.BuyGoldLVL3Button.GetComponent<Button>().onClick.AddListener(BuyGoldLVL3ButtonClicked);

        //Покупка за реал
        UIResources.Instance.BuyCashLVL1Button.GetComponent<Button>().onClick.AddListener(BuyCashLVL1ButtonClicked);
        UIResources.Instance.BuyCashLVL2Button.GetComponent<Button>().onClick.AddListener(BuyCashLVL2ButtonClicked);
        UIResources.Instance.BuyCashLVL3Button.GetComponent<Button>().onClick.AddListener(BuyCashLVL3ButtonClicked);
        
    }
    /// <summary>
    /// Charges 10 energy once; later calls do nothing until isEnergyRemoved is cleared.
    /// </summary>
    public void CheckToRemoveEnergy()
    {
        if (isEnergyRemoved == false)
        {
            PlayerDataManager.Instance.Energy = PlayerDataManager.Instance.Energy - 10;
            isEnergyRemoved = true;
        }
    }

    /// <summary>
    /// Child order under GuyAndCam matters: index 1 is taken as the player and index 3 as the
    /// weapon rotator. energyCount is found before EnergyState runs at the end, because EnergyState
    /// resizes it.
    /// </summary>
    public void GetAllComponents()
    {
        guy = GameObject.Find("GuyAndCam").transform.GetChild(1).gameObject;
        weaponsRot = GameObject.Find("GuyAndCam").transform.GetChild(3).gameObject;
        UIResources.Instance.PlayerPrefab = guy;
        UIResources.Instance.RotWeapon = weaponsRot;
        UIResources.Instance.WeaponShopScreenPrefab.GetComponent<WeaponShopScreen>().Rot = weaponsRot.GetComponent<RotationWeapon>();
        Cursor.lockState = CursorLockMode.None;
        energyCount = UIResources.Instance.EnergyBar.transform.FindChild("Energy_color");

        WriteGold();
        WriteMoney();
        EnergyState(PlayerDataManager.Instance.Energy);
    }

    /// <summary>
    /// Skips the update when no UIResources instance exists, so it can be called before the UI is
    /// up.
    /// </summary>
    public void WriteGold()
    {
        if (UIResources.Instance)
        {
            UIResources.Instance.GoldText.text = PlayerDataManager.Instance.Gold.ToString();
        }
    }

    public void WriteMoney()
    {
        if (UIResources.Instance)
        {
            UIResources.Instance.CashText.text = PlayerDataManager.Instance.Money.ToString();
        }
    }

    #region Energy
    /// <summary>
    /// The grant runs in the store callback, and only when the reported product matches the one
    /// requested. It sets energy to the maximum of 60, shows the full panel and logs the price the
    /// store reports.
    /// </summary>
    void BuyEnergyButtonClicked()
    {
        //покупка за доллары
        InAppPurchasesManager.Instance.PurchaseProduct("com.talrozo.savedan.fullenergy", delegate (string skuname, float price) //упоковал доллар
        {
            if (skuname == "com.talrozo.savedan.fullenergy")
            {
                PlayerDataManager.Instance.Energy = 60;
                EnergyState(PlayerDataManager.Instance.Energy);
                if (UIStateManager.Instance.CurrentState == UIStateManager.UIState.WeaponShop)
                {
                    UIResources.Instance.WeaponSwipe.SetActive(true);
                }
                UIResources.Instance.EnergyNotFull.SetActive(false);
                UIResources.Instance.EnergyFull.SetActive(true);
                Monitor.Instance.RegisterPurchase("ENERGY+ BAR", "BUY FULL ENERGY", true, price, "dollar");
            };
        });
    }
    #endregion

    /// <summary>
    /// The popup is shown either way; whether energy is below 60 only decides which of the two
    /// panels is visible.
    /// </summary>
    public void OpenEnergyPopUp()
    {
        if (PlayerDataManager.Instance.Energy < 60)
        {
            UIResources.Instance.EnergyPopUp.SetActive(true);
            UIResources.Instance.EnergyNotFull.SetActive(true);
            UIResources.Instance.EnergyFull.SetActive(false);
        }
        else
        {
            UIResources.Instance.EnergyPopUp.SetActive(true);
            UIResources.Instance.EnergyNotFull.SetActive(false);
            UIResources.Instance.EnergyFull.SetActive(true);
        }
    }

    /// <summary>
    /// MinusGold both checks and deducts, so gold is spent only on success. On failure the popup
    /// named Energy_up is hidden and the gold offer is shown; GameObject.Find only finds active
    /// objects, so the popup must be showing.
    /// </summary>
    public void BuyEnergyGold(int gold)
    {
        if (MinusGold(gold))
        {
            PlayerDataManager.Instance.Energy = 60;
            EnergyState(PlayerDataManager.Instance.Energy);
            if (UIStateManager.Instance.CurrentState == UIStateManager.UIState.WeaponShop)
            {
                UIResources.Instance.WeaponSwipe.SetActive(true);
            }
            UIResources.Instance.EnergyNotFull.SetActive(false);
            UIResources.Instance.EnergyFull.SetActive(true);
        }
        else
        {
            GameObject.Find("Energy_up").gameObject.SetActive(false);
            UIResources.Instance.GoldUp.SetActive(true);
        }
    }


    /// <summary>
    /// Energy is granted only when AdsManager invokes the completion callback, which calls
    /// EndWatch.
    /// </summary>
    public void BuyEnergyWatch(Text _text)
    {
        AdsManager.Instance.ShowRewardedAd(() =>

            EndWatch()
            );
    }

    /// <summary>
    /// Adds 20 capped at 60. From 50 it becomes 70 and is clamped to 60, which shows the full
    /// panel; from 20 it becomes 40 and the popup closes instead.
    /// </summary>
    void EndWatch()
    {

        PlayerDataManager.Instance.Energy += 20;
        if (PlayerDataManager.Instance.Energy > 60)
        {
            PlayerDataManager.Instance.Energy = 60;
        }
        EnergyState(PlayerDataManager.Instance.Energy);
        if (UIStateManager.Instance.CurrentState == UIStateManager.UIState.WeaponShop)
        {
            UIResources.Instance.WeaponSwipe.SetActive(true);
        }
        if (PlayerDataManager.Instance.Energy == 60)
        {
            UIResources.Instance.EnergyNotFull.SetActive(false);
            UIResources.Instance.EnergyFull.SetActive(true);
        }
        else
        {
            if (UIStateManager.Instance.CurrentState == UIStateManager.UIState.WeaponShop)
            {
                UIResources.Instance.WeaponSwipe.SetActive(true);
            }
            UIResources.Instance.EnergyPopUp.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Restores the weapon swipe when a popup is closed over the weapon shop.
    /// </summary>
    public void CloseUp()
    {
        if (UIStateManager.Instance.CurrentState == UIStateManager.UIState.WeaponShop)
        {
            UIResources.Instance.WeaponSwipe.SetActive(true);
        }
    }
   

    #region Купить голду в Шоп Меню
    /// <summary>
    /// Only the listed amounts map to a store product; any other value returns with no purchase.
    /// For example, 50 selects the 50-gold product, and the callback grants 50 gold only if the
    /// product it reports is that same one.
    /// </summary>
    public void BuyGoldShopButtonClicked(int gold)
    {
        string purchaseSKU = string.Empty;

        //Выбираю какой продукт для покупки за золото
        switch (gold)
        {
            case 10:
                purchaseSKU = "com.talrozo.savedan.10gold";
                break;
            case 50:
                purchaseSKU = "com.talrozo.savedan.50gold";
                break;
            case 100:
                purchaseSKU = "com.talrozo.savedan.100gold";
                break;
            case 500:
                purchaseSKU = "com.talrozo.savedan.500gold";
                break;
            case 1000:
                purchaseSKU = "com.talrozo.savedan.1000gold";
                break;
            case 2000:
                purchaseSKU = "com.talrozo.savedan.2000gold";
                break;
            default:
                return;
        }
        //упоковал доллар
        InAppPurchasesManager.Instance.PurchaseProduct(purchaseSKU, delegate (string skuname, float price) //упоковал доллар
        {
            if (skuname == purchaseSKU)
            {
                Monitor.Instance.RegisterPurchase("shop", "gold_" + gold, true, price, "dollar");// доллар 
                AddGold(gold);
            }
        });
    }

    #endregion

    #region Купить Кэш в Шоп Меню
    /// <summary>
    /// Same flow as the gold shop: an amount outside the list, such as 1000, returns without a
    /// purchase, and a match grants that much cash once the callback confirms the product.
    /// </summary>
    public void BuyCashShopButtonClicked(int cash)
    {
        string purchaseSKU = string.Empty;

        //Выбираю какой продукт для покупки за реал
        switch (cash)
        {
            case 5000:
                purchaseSKU = "com.talrozo.savedan.5000money";
                break;
            case 25000:
                purchaseSKU = "com.talrozo.savedan.25000money";
                break;
            case 50000:
                purchaseSKU = "com.talrozo.savedan.50000money";
                break;
            case 100000:
                purchaseSKU = "com.talrozo.savedan.100000money";
                break;
            case 250000:
                purchaseSKU = "com.talrozo.savedan.250000money";
                break;
            case 500000:
                purchaseSKU = "com.talrozo.savedan.500000money";
                break;
            case 1000000:
                purchaseSKU = "com.talrozo.savedan.1000000money";
                break;
            default:
                return;
        }
        //упоковал доллар
        InAppPurchasesManager.Instance.PurchaseProduct(purchaseSKU, delegate (string skuname, float price) //упоковал доллар
        {
            if (skuname == purchaseSKU)
            {
                Monitor.Instance.RegisterPurchase("shop", "ingame_cash_" + cash, true, price, "dollar");// доллар 
                AddCash(cash);
            }
        });
    }
    #endregion

    #region Купить голду в главном меню
    /// <summary>
    /// Main menu versions of the gold purchase with fixed amounts: 10, 100 and 500 gold.
    /// </summary>
    void BuyGoldLVL1ButtonClicked()
    {
        InAppPurchasesManager.Instance.PurchaseProduct("com.talrozo.savedan.10gold", delegate (string skuname, float price) //упоковал доллар
        {
            if (skuname == "com.talrozo.savedan.10gold")
            {
                Monitor.Instance.RegisterPurchase("shop", "gold_10", true, price, "dollar");// доллар 
                AddGold(10);
            }
        });
    }
    void BuyGoldLVL2ButtonClicked()
    {
        InAppPurchasesManager.Instance.PurchaseProduct("com.talrozo.savedan.100gold", delegate (string skuname, float price) //упоковал доллар
        {
            if (skuname == "com.talrozo.savedan.100gold")
            {
                Monitor.Instance.RegisterPurchase("shop", "gold_100", true, price, "dollar");// доллар 
                AddGold(100);
            }
        });
    }
    void BuyGoldLVL3ButtonClicked()
    {
        InAppPurchasesManager.Instance.PurchaseProduct("com.talrozo.savedan.500gold", delegate (string skuname, float price) //упоковал доллар
        {
            if (skuname == "com.talrozo.savedan.500gold")
            {
                Monitor.Instance.RegisterPurchase("shop", "gold_500", true, price, "dollar");// доллар 
                AddGold(500);
            }
        });
    }
    #endregion


    #region Купить кэш в главном меню
    /// <summary>
    /// Main menu cash purchases with fixed amounts: 5000, 50000 and 250000.
    /// </summary>
    void BuyCashLVL1ButtonClicked()
    {
        InAppPurchasesManager.Instance.PurchaseProduct("com.talrozo.savedan.5000money", delegate (string skuname, float price) //упоковал доллар
        {
            if (skuname == "com.talrozo.savedan.5000money")
            {
                Monitor.Instance.RegisterPurchase("shop", "ingame_cash_5000", true, price, "dollar");// доллар 
                AddCash(5000);
            }
        });
    }
    void BuyCashLVL2ButtonClicked()
    {
        InAppPurchasesManager.Instance.PurchaseProduct("com.talrozo.savedan.50000money", delegate (string skuname, float price) //упоковал доллар
        {
            if (skuname == "com.talrozo.savedan.50000money")
            {
                Monitor.Instance.RegisterPurchase("shop", "ingame_cash_50000", true, price, "dollar");// доллар 
                AddCash(50000);
            }
        });
    }
    void BuyCashLVL3ButtonClicked()
    {
        InAppPurchasesManager.Instance.PurchaseProduct("com.talrozo.savedan.250000money", delegate (string skuname, float price) //упоковал доллар
        {
            if (skuname == "com.talrozo.savedan.250000money")
            {
                Monitor.Instance.RegisterPurchase("shop", "ingame_cash_250000", true, price, "dollar");// доллар 
                AddCash(250000);
            }
        });
    }
    #endregion


    #region Методы для инспектора магазина
    /// <summary>
    /// These grant the goods at once without a store call and log a price of zero.
    /// </summary>
    public void Buy_10_shop_gold_platesButtonClicked()
    {
        float price = 0.0f;
        Monitor.Instance.RegisterPurchase("shop", "gold_10", true, price, "dollar");// доллар 
        AddGold(10);
    }

    public void Buy_50_shop_gold_platesButtonClicked()
    {
        float price = 0.0f;
        Monitor.Instance.RegisterPurchase("shop", "gold_50", true, price, "dollar");// доллар 
        AddGold(50);
    }

    /// <summary>
    /// Energy is capped after adding, so 40 + 30 = 70 is cut to 60.
    /// </summary>
    public void Buy_200_shop_gold_plates_30_energyButtonClicked()
    {
        float price = 0.0f;
        Monitor.Instance.RegisterPurchase("shop", "gold_200_energy_30", true, price, "dollar");// доллар 
        AddGold(200);
        PlayerDataManager.Instance.Energy = PlayerDataManager.Instance.Energy + 30;
        if (PlayerDataManager.Instance.Energy > 60)
        {
            PlayerDataManager.Instance.Energy = 60;
        }
        EnergyState(PlayerDataManager.Instance.Energy);
    }

    public void Buy_500_shop_gold_platesButtonClicked()
    {
        float price = 0.0f;
        Monitor.Instance.RegisterPurchase("shop", "gold_500", true, price, "dollar");// доллар 
        AddGold(500);
    }

    public void Buy_1000_shop_gold_platesButtonClicked()
    {
        float price = 0.0f;
        Monitor.Instance.RegisterPurchase("shop", "gold_1000", true, price, "dollar");// доллар 
        AddGold(1000);
    }

    public void Buy_1000_shop_moneyButtonClicked()
    {
        float price = 0.0f;
        Monitor.Instance.RegisterPurchase("shop", "ingame_cash_1000", true, price, "dollar");// доллар 
        AddCash(1000);
    }

    public void Buy_2000_shop_moneyButtonClicked()
    {
        float price = 0.0f;
        Monitor.Instance.RegisterPurchase("shop", "ingame_cash_2000", true, price, "dollar");// доллар 
        AddCash(2000);
    }

    /// <summary>
    /// Uses the same energy cap as the gold and energy pack.
    /// </summary>
    public void Buy_5000_shop_money_30_energyButtonClicked()
    {
        float price = 0.0f;
        Monitor.Instance.RegisterPurchase("shop", "ingame_cash_5000_energy_30", true, price, "dollar");// доллар 
        AddCash(5000);
        PlayerDataManager.Instance.Energy = PlayerDataManager.Instance.Energy + 30;
        if (PlayerDataManager.Instance.Energy > 60)
        {
            PlayerDataManager.Instance.Energy = 60;
        }
        EnergyState(PlayerDataManager.Instance.Energy);
    }

    public void Buy_10000_shop_moneyButtonClicked()
    {
        float price = 0.0f;
        Monitor.Instance.RegisterPurchase("shop", "ingame_cash_10000", true, price, "dollar");// доллар 
        AddCash(10000);
    }

    public void Buy_500000_shop_moneyButtonClicked()
    {
        float price = 0.0f;
        Monitor.Instance.RegisterPurchase("shop", "ingame_cash_500000", true, price, "dollar");// доллар 
        AddCash(500000);
    }

    /// <summary>
    /// Builds the store page address from the app's bundle identifier and opens it.
    /// </summary>
    public void RateUS()
    {
        string url = "http://play.google.com/store/apps/details?id=" + Application.bundleIdentifier;
        Application.OpenURL(url);
    }

    #endregion

    /// <summary>
    /// A negative count subtracts, which is how MinusGold spends; gold is saved with the profile
    /// data.
    /// </summary>
    public void AddGold(int count)
    {
        PlayerDataManager.Instance.Gold += count;
        WriteGold();
        PlayerDataManager.Instance.SavePlayersProfileData();
    }

    /// <summary>
    /// Cash is saved through the game data save, not the profile save that gold uses.
    /// </summary>
    public void AddCash(int count)
    {
        PlayerDataManager.Instance.Money += count;
        WriteMoney();
        PlayerDataManager.Instance.SavePlayersGameData();
    }

    /// <summary>
    /// Finds the popup named Energy_up by name to hide it, so it must be active when this runs.
    /// </summary>
    public void BackToMenuButtonClicked()
    {
        if (UIStateManager.Instance.CurrentState == UIStateManager.UIState.WeaponShop)
        {
            UIResources.Instance.WeaponSwipe.SetActive(true);
        }
        GameObject.Find("Energy_up").gameObject.SetActive(false);
    }


    /// <summary>
    /// The text shows energy as a percentage by multiplying by 1.67, so 60 gives 100.2, rounded to
    /// 100%, and 30 gives 50%. The bar width is the raw energy value, so 60 energy means 60 units
    /// wide, and the height is kept.
    /// </summary>
    public void EnergyState(int energy)
    {
        UIResources.Instance.EnergyBar.transform.FindChild("Score").GetComponent<Text>().text = Mathf.Round(energy * 1.67f).ToString() + "%";
        energyCount.GetComponent<RectTransform>().sizeDelta = new Vector2(energy, energyCount.GetComponent<RectTransform>().sizeDelta.y);
    }

    /// <summary>
    /// Nothing runs until GetRealDateTime.isGetTime is set. Below 60 energy, once more than a
    /// second has built up, the countdown text is drawn, the countdown drops by one second and
    /// TimeBonus recomputes it from the saved time. Separately, a countdown at or below zero calls
    /// TimeBonus every frame until it becomes positive.
    /// </summary>
    void Update()
    {
        if (GetRealDateTime.isGetTime == true)
        {
            if (PlayerDataManager.Instance.Energy < 60)
            {
                timer += Time.deltaTime;
                if (timer > 1)
                {
                    UIResources.Instance.EnergyTimer.text = timeLeftForNextBonus.Minutes.ToString() + ":" + GetSeconds();
                    timeLeftForNextBonus -= new TimeSpan(0, 0, 1);
                    timer = 0;
                    TimeBonus();
                }
            }
            else
            {
                UIResources.Instance.EnergyTimer.text = "FULL";
            }
            if (timeLeftForNextBonus <= new TimeSpan(0, 0, 0))
            {
                TimeBonus();
            }
        }
    }

    /// <summary>
    /// Pads the seconds to two digits: 5 becomes 05, so 3 min 5 s shows as 3:05.
    /// </summary>
    string GetSeconds()
    {
        int seconds = timeLeftForNextBonus.Seconds;
        if (seconds < 10)
        {
            return "0" + seconds;
        }
        else return seconds.ToString();
    }

    /// <summary>
    /// On the very first run LastEnergyBonus is set to now, which gives a span of zero and no
    /// bonus.
    /// </summary>
    private void TimeBonus()
    {
        currentDate = DateTime.Now;

        if (PlayerDataManager.Instance.FirstStartGame == false)
        {
            PlayerDataManager.Instance.LastEnergyBonus = DateTime.Now;
            PlayerDataManager.Instance.FirstStartGame = true;
        }
        // Example: 40 minutes since the last bonus, with 15-minute periods, leaves 10 minutes
        // over. The saved time moves to 10 minutes ago, and the loop below adds two bonuses.
        TimeSpan span = currentDate - PlayerDataManager.Instance.LastEnergyBonus;
        if (span > BonusTimeSpan && PlayerDataManager.Instance.FirstStartGame == true)
        {
            // The part of a period left over is kept, so it counts towards the next bonus; a time never set counts from now.
            PlayerDataManager.Instance.LastEnergyBonus = PlayerDataManager.Instance.LastEnergyBonus == default(DateTime) ? currentDate : currentDate - new TimeSpan(span.Ticks % BonusTimeSpan.Ticks);
        }
        AddEnergyFromTimeBonus(span);
    }

    /// <summary>
    /// Counts the whole periods in the span, and each adds 10 energy while energy is below 60. Once
    /// energy is full the loop stops and the remaining periods are dropped, even though the saved
    /// time has already moved past them. With no whole period, the countdown is BonusTimeSpan minus
    /// the span, for example 15 - 4 = 11 minutes.
    /// </summary>
    private void AddEnergyFromTimeBonus(TimeSpan TSpan)
    {
        timeLeftForNextBonus = BonusTimeSpan - TSpan;

        while (TSpan > BonusTimeSpan)
        {
            TSpan -= BonusTimeSpan;
            if (PlayerDataManager.Instance.Energy < 60)
            {
                PlayerDataManager.Instance.Energy += 10;
                EnergyState(PlayerDataManager.Instance.Energy);
                timeLeftForNextBonus = BonusTimeSpan;
            }
            else
                break;
        }
    }

    /// <summary>
    /// Checks the balance, then deducts through AddCash with a negative count, so a successful
    /// spend is also saved. An equal balance is enough, and on failure nothing changes.
    /// </summary>
    public bool MinusCash(int p)
    {
        if (PlayerDataManager.Instance.Money >= p)
        {
            AddCash(-p);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same rule for gold, with the change saved through AddGold.
    /// </summary>
    public bool MinusGold(int g)
    {
        if (PlayerDataManager.Instance.Gold >= g)
        {
            AddGold(-g);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Kills in this game are the total now minus the total snapshotted by GetCurrParam: 150 now
    /// and 120 at the start gives 30. GetCurrParam must therefore run when the game starts.
    /// </summary>
    public int[] GameOverStats()
    {
        int[] stats = new int[10];
        stats[0] = cashReward;
        stats[1] = goldReward;
        stats[3] = beacons;
        stats[4] = headshots;
        stats[5] = PlayerDataManager.Instance.Kills - kills;
        stats[6] = shotsCountsP;
        stats[7] = hitsCountsP;
        stats[8] = shotsCountsS;
        stats[9] = hitsCountsS;

        return stats;
    }
    /// <summary>
    /// Zeroes the per-game counters and bonus flags and snapshots the total kills before a game.
    /// Achievement steps that are closed but whose loot is still unclaimed have openInLevel
    /// cleared.
    /// </summary>
    public void GetCurrParam()
    {
        zeusUse = 0;
        headshotInGame = 0;
        tripleKillInGame = 0;
        SmushballUse = 0;
        BulletTimeUse = 0;

        currentMoney = 0;
        currentGold = 0;

        shotsCountsP = 0;
        hitsCountsP = 0;
        shotsCountsS = 0;
        hitsCountsS = 0;
        beacons = 0;
        headshots = 0;

        killsEasy = 0;
        killsMedium = 0;
        killsHard = 0;
        spawnedEasy = 0;
        spawnedMedium = 0;
        spawnedHard = 0;

        kills = PlayerDataManager.Instance.Kills;

        #region Параметры бонусов
        InvincibleEarned = false;
        InsaneEarned = false;
        megakillsEarned = false;
        monsterkillEarned = false;
        godlikeEarned = false;
        #endregion
        foreach (KeyValuePair<AchieveManager.AchieveCategory, List<Achievement>> item in GameManager.Instance.AchieveManager.Achivments)
        {
            foreach (Achievement ac in item.Value)
            {
                foreach (AchieveStep step in ac.Property.Steps)
                {                    
                    if (step.closed == true && step.lootReceived == false)
                    {
                        step.openInLevel = false;
                    }
                }
            }
        }
    }
}
