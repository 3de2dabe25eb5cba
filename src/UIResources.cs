/*
 * Holds inspector-assigned references to the menu canvas, screen prefabs, shop and currency
 * buttons, currency and energy texts and panels, and popups. These are published through the
 * static Instance field. Awake sets Instance to this component without checking for an existing
 * one, and OnDisable sets it back to null.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIResources : MonoBehaviour
{
    public RectTransform canvas;

	/// <summary>
	/// A plain public static field, so any script can also overwrite it or read it as null.
	/// </summary>
	public static UIResources Instance;

	public GameObject MainMenuScreenPrefab;
	public GameObject SelectLevelScreenPrefab;
	public GameObject ReturnToGameScreenPrefab;
	public GameObject ShopScreenPrefab;
	public GameObject WeaponShopScreenPrefab;
	public GameObject ProfileScreenPrefab;
	public GameObject AchievementsScreenPrefab;
	public GameObject LeaderboardsScreenPrefab;
	public GameObject SettingsScreenPrefab;
	public GameObject InvestScreenPrefab;
	public GameObject PlayerStatsPrefab;
	public GameObject TopMenuScreenPrefab;
	public GameObject PlayerPrefab;
    public GameObject DailyBonusPrefab;

	public GameObject RotWeapon;
	public GameObject LoadScreen;
	public GameObject EnergyPopUp;
	public GameObject WeaponSwipe;
	public GameObject ShopBulletsUp;
	public GameObject SecondaryPanel;
	public GameObject FreeWeaponPanel;

	public GameObject PausePopupPrefab;

	public GameObject BuyGoldLVL1Button, BuyGoldLVL2Button, BuyGoldLVL3Button;

	public GameObject BuyCashLVL1Button, BuyCashLVL2Button, BuyCashLVL3Button;

	public Text CashText, GoldText;

	public GameObject EnergyFull, EnergyNotFull;

	public GameObject BuyEnergyButton;

	public GameObject BackToMenuButton;

	public GameObject EnergyBar;
	public Text EnergyTimer,EnergyCountWatch;
	public GameObject ColliderBlock;
	public GameObject ShopGold,ShopCash,ShopSpecial;
	public GameObject GoldUp,CashUp;

	public GameObject Cheat;

	public GameObject Options;

    public GameObject ExitPopUp;

    public GameObject PressNamePopUp;

    public GameObject Camera;

    public GameObject SplashScreen;

    void Awake()
	{
		Instance = this;
	}

    void OnDisable()
    {
        Instance = null;
    }
}
