/*
 * Scene-wide registry of game UI objects, prefabs and runtime references, read by other scripts
 * through the static Instance property. The first access finds the component in the scene. Init
 * then fills five scene references by object name and takes the weapon handler from Player.
 * OnDisable clears the cached instance, so the next scene's object is found afresh. Other scripts
 * also write into it, such as the spawned human and its FreandlyFire.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIGameResources : MonoBehaviour
{
	private static UIGameResources _instance;
	public GameObject ZombieCounter, SignalsCounter;
    public GameObject SignalBeaconsSpawn;
    public Transform Signals;
    public GameObject GuySpawns, Zombies, ZombiesSpawns, 
		Guy, PornZombie, ZombieWaveCreator, NewZombieUI, AddZombieUI, NewWaveUI, AddWaveUI, WavePanelUI, PickupSlomo, PickupAmmo,PickupPistolAmmoLoot, Money, Gold, TextPowerUp, HealthBar, Goat,Cenzure,CenzureQuad;

    public FatalityTextEvents FatalityTextPrefab;
    public Radar Radar;
	public BloodScreen BloodScreen;
	public Transform Player;
    public List<GameObject> PowerUpBox = new List<GameObject>();
    public GameObject Human;
    public FreandlyFire HumanFreandlyFire;
    public vp_FPWeaponHandler WeaponHandler;
    public GameObject cross;
    public bool isDead;

    public GameScreen GameScreen;
    public GameObject GameOverScreenPrefab;
    public GameObject LoadScreen, WeaponCamera, Crosshair, NumberBulet, AdrenalineScreen, RateUs, buyGoatButton, buyCatButton, buyTimeButton;


    /// <summary>
    /// Lazy singleton: the first access after a clear finds the scene object and runs Init. With no
    /// active object in the scene it returns null.
    /// </summary>
    public static UIGameResources Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = FindObjectOfType<UIGameResources>();
                if (_instance != null)
                    Init();
            }
            return _instance;
        }
    } 

	/// <summary>
	/// Needs objects named SignalBeaconsSpawn, Signals, GuySpawns, Zombies and ZombieSpawns, and
	/// Player assigned. A missing Signals object or an unset Player throws here.
	/// </summary>
	private static void Init()
	{
		_instance.SignalBeaconsSpawn = GameObject.Find("SignalBeaconsSpawn");
		_instance.Signals = GameObject.Find("Signals").transform;
        _instance.GuySpawns = GameObject.Find("GuySpawns");
		_instance.Zombies = GameObject.Find("Zombies");
		_instance.ZombiesSpawns = GameObject.Find("ZombieSpawns");
		_instance.WeaponHandler = _instance.Player.GetComponent<vp_FPWeaponHandler>();
	}

    void OnDisable()
    {
        _instance = null;
    }
}
