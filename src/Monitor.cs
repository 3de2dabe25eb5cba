/*
 * Singleton that sends purchase and gameplay statistics through ActivityBridge when the last
 * connectivity probe succeeded, and otherwise queues them in memory and appends them to JSON-line
 * files under persistentDataPath on quit. Each successful probe registers the device if needed,
 * reloads both files into the queues and resends everything, then clears the queues and deletes
 * the files. The probe coroutine yields on its web request, so a flag check right after
 * StartCoroutine sees the result of an earlier probe.
 */
using UnityEngine;
using System;
using System.Collections;
using Newtonsoft.Json;
using System.IO;
using System.Collections.Generic;

public class Monitor : MonoBehaviour {

	private PlayerDataManager _dataManager;

	/// <summary>
	/// Result of the most recent completed probe; false until the first one finishes.
	/// </summary>
	private bool _haveInternetConnection = false;
	/// <summary>
	/// Holds the return value of ActivityBridge.RegisterDevice, so a failed registration is retried
	/// on the next successful probe.
	/// </summary>
	private bool _isRegisteredDevice = false;

	private static Monitor _instance;
	public static Monitor Instance {
		get {
			return _instance;
		}
		set { _instance = value; }
	}

	private List<GameplayData> _gameplayDataLocal;
	private List<PurchaseData> _purchaseDataLocal;

	/// <summary>
	/// A second Monitor destroys its own GameObject, so the first instance persists across scenes
	/// and only it starts the initial probe.
	/// </summary>
	void Awake()
	{
		if (_instance != null) {
			Destroy(this.gameObject);
		} else {
			_instance = this;
			DontDestroyOnLoad(this);
			StartCoroutine(CheckInternetConnection());
		}
	}

	void Start()
	{		
		_purchaseDataLocal = new List<PurchaseData>();
		_gameplayDataLocal = new List<GameplayData>();
		DontDestroyOnLoad(this.gameObject);

		_dataManager = PlayerDataManager.Instance;


	}

    /// <summary>
    /// The probe started here has not finished when the flag is read on the next line, so with no
    /// connection recorded the queued records go to disk. When the flag is already true, nothing is
    /// saved. Deregistration runs in both cases.
    /// </summary>
    void OnApplicationQuit()
    {
		if (!_haveInternetConnection) 
		{
			StartCoroutine(CheckInternetConnection());
			if(_haveInternetConnection)
			{
				if(!_isRegisteredDevice)
				{
					RegisterDevice();
				}
				SendArchievedData();		
			}
			else
			{
				SaveMonitorData();
			}
			
		}
        DeRegisterDevice();
    }
	
	/// <summary>
	/// Uses CONNECTIVITY_PROBE_URL if set, else a fixed URL; any request error counts as offline.
	/// Since every RegisterPurchase and RegisterGamePlay call starts a probe, each successful probe
	/// also flushes whatever is queued.
	/// </summary>
	IEnumerator CheckInternetConnection()
	{
		WWW www = new WWW(System.Environment.GetEnvironmentVariable("CONNECTIVITY_PROBE_URL") ?? "http://www.google.com/");
		yield return www;
		
		if(www.error != null) {
			_haveInternetConnection = false;
		}
		else {
			_haveInternetConnection = true;
			if(!_isRegisteredDevice)
			{
				RegisterDevice();
			}
			ReturnArchievedMonitorData();
		}
	}

    /// <summary>
    /// Falls back from SIM to network to locale country, returning "XX" when all three are empty;
    /// for example an empty SIM value and "DE" from the network gives "DE".
    /// </summary>
    public static string GetCurrentCountry()
    {
        string country = "XX";
		country = DeviceInfoBridge.GetSimCountry();
		Debug.Log ("SIM Country: " + country);
		if (string.IsNullOrEmpty (country)) 
		{
			country = DeviceInfoBridge.GetNetworkCountry();
			Debug.Log ("NET Country: " + country);
			if (string.IsNullOrEmpty (country)) 
			{
				country = DeviceInfoBridge.GetLocaleCountry();
				Debug.Log ("LOC Country: " + country);
				if(string.IsNullOrEmpty (country)) 
				{
					country = "XX";
					
				}
			}
		}

		return country;
    }

	/// <summary>
	/// Repeats the GetCurrentCountry lookup, then registers the device with its hardware details
	/// and that country code.
	/// </summary>
	private void RegisterDevice()
	{
		string deviceModel = string.Empty;
		string countryCode = "XX";
		
		deviceModel = SystemInfo.deviceModel;
		countryCode = DeviceInfoBridge.GetSimCountry();
		Debug.Log ("SIM Country: " + countryCode);
		if (string.IsNullOrEmpty (countryCode)) 
		{
			countryCode = DeviceInfoBridge.GetNetworkCountry();
			Debug.Log ("NET Country: " + countryCode);
			if (string.IsNullOrEmpty (countryCode)) 
			{
				countryCode = DeviceInfoBridge.GetLocaleCountry();
				Debug.Log ("LOC Country: " + countryCode);
				if(string.IsNullOrEmpty (countryCode)) 
				{
					countryCode = "XX";
					
				}
			}
		}

		_isRegisteredDevice = ActivityBridge.RegisterDevice(SystemInfo.deviceUniqueIdentifier, System.DateTime.Now, deviceModel, 
		                                           SystemInfo.deviceType.ToString(), SystemInfo.graphicsDeviceName, SystemInfo.graphicsDeviceType.ToString(), 
		                                           SystemInfo.graphicsDeviceVendor, SystemInfo.graphicsDeviceVersion, SystemInfo.graphicsMemorySize, 
		                                           SystemInfo.operatingSystem, SystemInfo.processorType, SystemInfo.processorCount, 
		                                           SystemInfo.systemMemorySize, countryCode);
	}

    /// <summary>
    /// Skipped when registration never succeeded; the bridge result is only logged.
    /// </summary>
    private void DeRegisterDevice()
    {
        if (!_isRegisteredDevice)
            return;
        Debug.Log("DeRegisterDevice: "+ActivityBridge.DeRegisterDevice(SystemInfo.deviceUniqueIdentifier, System.DateTime.Now));
    }

    /// <summary>
    /// Offline, the record is stamped with the device id and current time and queued; online, it is
    /// sent directly and nothing is queued.
    /// </summary>
    public void RegisterPurchase(string itemLocation, string itemName, bool isVirtual, float price, string currencyType)
	{
		StartCoroutine(CheckInternetConnection());
		if (!_haveInternetConnection) 
		{
				PurchaseData data 	= new PurchaseData();
				data.itemLocation 	= itemLocation;
				data.itemName 		= itemName;
				data.isVirtual 		= isVirtual;
				data.price 			= price;
				data.currencyType 	= currencyType;
				data.dateTime 		= System.DateTime.Now;
				data.deviceIdentifier = SystemInfo.deviceUniqueIdentifier;

				AddLocalData(data);
		}
		else
		{
		 
                Debug.Log("RegisterPuchase: "+ActivityBridge.RegisterPurchase(SystemInfo.deviceUniqueIdentifier, System.DateTime.Now, itemLocation, itemName,
                isVirtual, price, currencyType)
                );
		}
		
	}

	/// <summary>
	/// Same split as RegisterPurchase; the id and time are set on the passed object only when it is
	/// queued, while a direct send stamps the current time itself.
	/// </summary>
	public void RegisterGamePlay(GameplayData data)
	{
		StartCoroutine(CheckInternetConnection());
		if (!_haveInternetConnection) 
		{
            data.deviceIdentifier = SystemInfo.deviceUniqueIdentifier;
            data.dateTime = System.DateTime.Now;
			AddLocalData (data);
		}
		else
		{
                Debug.Log("RegisterGamePlay: " + ActivityBridge.RegisterGamePlay(SystemInfo.deviceUniqueIdentifier, System.DateTime.Now, data.gameStartEnergy, data.gameLength,
                    data.cashEarned, data.cashTotal, data.primWeapon, data.secWeapon, data.bulletsShotPri, data.bulletsHitPri, data.bulletsShotSec, data.bulletsHitSec,
                    data.killEasy, data.killMid, data.killHard, data.killDan, data.beacons, data.crates, data.powerZeus, data.powerSmush, 
                    data.powerSlow, data.spawnEasy, data.spawnMid, data.spawnHard,  data.playerLevel, data.barrels, data.headShots)
                    );
        }
		
	}
	
	/// <summary>
	/// Routes by runtime type; an object of any other type is not stored.
	/// </summary>
	private void AddLocalData(object data)
	{
		if(data is GameplayData)
			_gameplayDataLocal.Add((GameplayData)data);
		else if(data is PurchaseData)
			_purchaseDataLocal.Add((PurchaseData)data);
	}
	
	/// <summary>
	/// Each record is sent with its stored device id and time. Results are only logged, and the
	/// queue and its file are cleared whatever the results were.
	/// </summary>
	private void SendArchievedData()
	{
		foreach (PurchaseData data in _purchaseDataLocal) 
		{
			Debug.Log("RegisterPuchase: "+ActivityBridge.RegisterPurchase(data.deviceIdentifier, data.dateTime, data.itemLocation, data.itemName, data.isVirtual, data.price, data.currencyType));
		}
		_purchaseDataLocal.Clear ();
		if (File.Exists(Path.Combine(Application.persistentDataPath, "purchaseStatistcsLocal.txt")))
		{
			File.Delete(Path.Combine(Application.persistentDataPath, "purchaseStatistcsLocal.txt"));
		}
		
		foreach (GameplayData game in _gameplayDataLocal) 
		{
			Debug.Log("RegisterGamePlay: " + ActivityBridge.RegisterGamePlay(game.deviceIdentifier, game.dateTime, game.gameStartEnergy, game.gameLength,
				game.cashEarned, game.cashTotal, game.primWeapon, game.secWeapon, game.bulletsShotPri, game.bulletsHitPri, game.bulletsShotSec, game.bulletsHitSec,
				game.killEasy, game.killMid, game.killHard, game.killDan, game.beacons, game.crates, game.powerZeus, game.powerSmush,
				game.powerSlow, game.spawnEasy, game.spawnMid, game.spawnHard, game.playerLevel, game.barrels, game.headShots));
		}
		_gameplayDataLocal.Clear ();
		if (File.Exists(Path.Combine(Application.persistentDataPath, "gameplayStatistcsLocal.txt")))
		{
			File.Delete(Path.Combine(Application.persistentDataPath, "gameplayStatistcsLocal.txt"));
		}
	}

	/// <summary>
	/// Writes one JSON object per line, the format ReturnArchievedMonitorData reads back line by
	/// line. The lists are not cleared, and an empty list creates no file.
	/// </summary>
	private void SaveMonitorData()
	{
		string serializedPurchaseData;
		string serializedGameplayData;
		if (_purchaseDataLocal.Count > 0) {
			using (StreamWriter sw = File.AppendText (Path.Combine (Application.persistentDataPath, "purchaseStatistcsLocal.txt"))) {
				foreach (PurchaseData data in _purchaseDataLocal) {
					serializedPurchaseData = JsonConvert.SerializeObject (data);
					sw.WriteLine (serializedPurchaseData);
				}
			}
		}
		
		if(_gameplayDataLocal.Count > 0)
		{
			using (StreamWriter sw = File.AppendText(Path.Combine(Application.persistentDataPath, "gameplayStatistcsLocal.txt")))
			{
				foreach (GameplayData data in _gameplayDataLocal) 
				{
					serializedGameplayData = JsonConvert.SerializeObject (data);
					sw.WriteLine (serializedGameplayData);
				}
			}
		}
	}

	/// <summary>
	/// A missing file is created empty by OpenOrCreate. A line that fails to deserialize is skipped and
	/// the later lines are still read; any other exception is swallowed, and lines read before it stay
	/// in the list. Sending runs either way.
	/// </summary>
	private void ReturnArchievedMonitorData()
	{
		try{		
				// The lists may still be null if this runs before Start creates them.
				if(_purchaseDataLocal == null)
					_purchaseDataLocal = new List<PurchaseData>();
				using (FileStream fs = File.Open(Path.Combine(Application.persistentDataPath, "purchaseStatistcsLocal.txt"), FileMode.OpenOrCreate))
				using (StreamReader sr = new StreamReader(fs)) {
				while(!sr.EndOfStream){
					string srLine = sr.ReadLine();
					try {
						_purchaseDataLocal.Add(JsonConvert.DeserializeObject<PurchaseData>(srLine));
					} catch (JsonException) {
					}
				}
				}
			}
		catch
		{
		}

		try {
			if(_gameplayDataLocal == null)
				_gameplayDataLocal = new List<GameplayData>();
				using (FileStream fs = File.Open(Path.Combine(Application.persistentDataPath, "gameplayStatistcsLocal.txt"), FileMode.OpenOrCreate))
				using (StreamReader sr = new StreamReader(fs)) {
				while(!sr.EndOfStream){
					string srLine = sr.ReadLine();
					try {
						_gameplayDataLocal.Add(JsonConvert.DeserializeObject<GameplayData>(srLine));
					} catch (JsonException) {
					}
				}
				}
		}
		catch
		{
		}
		
		// Sending clears both lists and deletes both files, so the records loaded above are not
		// loaded again by the next successful probe.
		SendArchievedData();
	}

}
