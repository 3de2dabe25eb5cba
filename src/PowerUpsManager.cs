/*
 * Runs the in-game power-ups. TackeUps either applies a reward at once (ammo loot, gold or money)
 * or reveals one random box from UIGameResources.PowerUpBox, and every path ends by flagging the
 * ZombieCounter for its next spawn. The goat, kitten and bullet-time Activate methods play their
 * effect, bump the session and lifetime usage counters, and raise the stored per-session best.
 * Kitten and goat despawns run through timed coroutines, while bullet time halves the pitch of the
 * Human-tagged object's audio for eight seconds. The rest of the game reaches it through the
 * static Instance.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class PowerUpsManager : MonoBehaviour {

	public enum PowerUps {
		GuysKitten,
		GuysGoat,
		Ammunition,
		BulletTime,
		Gold,
		Money
	}
	/// <summary>
	/// gold and money are the amounts that ActivateGold and ActivateMoney add to the player's
	/// totals on each pick-up.
	/// </summary>
	public int gold, money, Ammo;
	public int chanseGuysKitten, chanseGuysGoat, chanseAmmunition, chanseBulletTime, chanseGold, chanseMoney;
	/// <summary>
	/// Copies of this session's use counts, read by CheckAllPowerUpUsing.
	/// </summary>
	private int ZeusUsing, SmushballUsing, BulletTimeUsing;
	private float timeForBeaconsActivating;
	public float TimeKittenHealth = 10f;
	public float TimeGoat = 10f;
	public int idPowerUp;
	public GameObject CreatureDeath;
	public List <Vector3> KittenPos = new List<Vector3> ();
	public GameObject ActiveGoat;
	public bool ActiveBullet;
	private Kitten _kittenScript;
	private GameObject _kitty;
	/// <summary>
	/// Set when a kitten spawns and cleared by Update once the despawn timer starts, so only one
	/// timer runs per spawn.
	/// </summary>
	private bool _isDespownKitten;
	/// <summary>
	/// Cleared four seconds after Start; while it is true, WaitForSlow leaves the halved pitch in
	/// place.
	/// </summary>
	public bool isAudio;
	private List<float> beaconsActivatingList = new List<float> ();

	public GameObject ActiveKitten {
		get {
			return _kitty;
		}
		set {
			_kitty = value;
		}	
	}

	public PowerUps CurrentUps { 
		get; 
		private set; 
	}

	public void DestroySignal (GameObject prefSignal, GameObject human) {
		BeaconsActiving (Time.time);
	}

	public static PowerUpsManager Instance { get; set;}

	/// <summary>
	/// The first instance stays registered, and a later one returns early without replacing it.
	/// </summary>
	void Awake () {
		if (Instance != null) {
			return;
		}
		Instance = this;
	}

	void Start () {
		StartCoroutine (StartAudioPinch ());
	}

	IEnumerator StartAudioPinch () {
		yield return new WaitForSeconds (4f);
		isAudio = false;
	}

	/// <summary>
	/// Appends the time and sums the last three entries, or every entry when there are three or
	/// fewer; with times 1, 2, 3, 4 the sum is 2 + 3 + 4 = 9.
	/// </summary>
	public void BeaconsActiving (float Time) {

		int countElements = 3;
		float sum = 0;

		beaconsActivatingList.Add (Time);

		if (beaconsActivatingList.Count > countElements) {

			for (int i = (beaconsActivatingList.Count - countElements); i < beaconsActivatingList.Count; i++) {
				sum += beaconsActivatingList[i];
			}

		} else {

			for (int i = 0; i < beaconsActivatingList.Count; i++) {
				sum += beaconsActivatingList[i];
			}

		}

	}		

	public void RandUps () {
		GameAudioManager.Instance.PlayBulletPowerUpSound("PowerUp");
		// Integer Range excludes the upper bound, so rand is 0, 1 or 2, and only kitten, goat or
		// bullet time can come from here.
		int rand = Random.Range (0, 3);
		if (rand == 0) {
			TackeUps (PowerUpsManager.PowerUps.GuysKitten);
		}
		if (rand == 1) {
			TackeUps (PowerUpsManager.PowerUps.GuysGoat);
		}
		if (rand == 2) {
			TackeUps (PowerUpsManager.PowerUps.BulletTime);
		}
	}

	/// <summary>
	/// Kitten, goat and bullet time only reveal a box here, while ammunition, gold and money are
	/// applied at once and each of those methods calls Spown itself.
	/// </summary>
	public void TackeUps (PowerUps ups) {
		switch (ups) {
		case PowerUps.GuysKitten:
			CurrentUps = ups;
			PlusPowerAndSpown(ups);
			break;
		case PowerUps.GuysGoat:
			CurrentUps = ups;
			PlusPowerAndSpown(ups);
			break;
		case PowerUps.Ammunition:
			ActiveAmmunition ();
			CurrentUps = ups;
			break;
		case PowerUps.BulletTime:
			CurrentUps = ups;
			PlusPowerAndSpown(ups);
			break;
		case PowerUps.Gold:
			ActivateGold ();
			CurrentUps = ups;
			break;
		case PowerUps.Money:
			ActivateMoney ();
			CurrentUps = ups;
			break;
		default: 
			break;
		}

	}

	/// <summary>
	/// Each call reveals one random box and removes it from the list, so the same box is never
	/// picked twice; while every box is out (none shot down yet), no box is shown.
	/// </summary>
	void PlusPowerAndSpown (PowerUps ups) {
		
		if (UIGameResources.Instance.PowerUpBox.Count > 0) {
			idPowerUp = Random.Range(0,UIGameResources.Instance.PowerUpBox.Count);
			UIGameResources.Instance.PowerUpBox[idPowerUp].gameObject.SetActive (true);
			UIGameResources.Instance.PowerUpBox.RemoveAt (idPowerUp);
		}
		Spown ();
	}

	public void ActivateGuysGoat () {
		UIGameResources.Instance.FatalityTextPrefab.AddAnimation (FatalityTextEvents.AnimState.ZEUS_BLACK);
		GameAudioManager.Instance.PlayBulletPowerUpSound("Goat");
		// The session count is raised first and then compared, so UseZeus keeps the highest count
		// reached in any one session and UseZeusCommon keeps the lifetime total.
		PlayerStatsBehaviour.Instance.zeusUse++;
		PlayerDataManager.Instance.UseZeusCommon++;
		ZeusUsing = PlayerStatsBehaviour.Instance.zeusUse;
		if(ZeusUsing > PlayerDataManager.Instance.UseZeus){
			PlayerDataManager.Instance.UseZeus = ZeusUsing;
		}
		GameObject goatGO = UIGameResources.Instance.Goat.gameObject;
		ActiveGoat = goatGO.gameObject;
		goatGO.SetActive (true);
		UIGameResources.Instance.Goat.GetComponent<Goat> ().OnSpawn ();
	}

	public void DespawnGoat () {
		StartCoroutine (Wait (TimeGoat, UIGameResources.Instance.Goat.gameObject, null));
	}

	public void ActivateGuysKitten () {
		UIGameResources.Instance.FatalityTextPrefab.AddAnimation (FatalityTextEvents.AnimState.SMUSHBALL);
		GameAudioManager.Instance.PlayPussycatSound();
		PlayerStatsBehaviour.Instance.SmushballUse++;
	    PlayerDataManager.Instance.UseSmushballCommon++;
		SmushballUsing = PlayerStatsBehaviour.Instance.SmushballUse;
		if(SmushballUsing > PlayerDataManager.Instance.UseSmushball){
			PlayerDataManager.Instance.UseSmushball = SmushballUsing;
		}
		UIGameResources.Instance.HumanFreandlyFire.transform.FindChild("Kitten").gameObject.SetActive (true);
		GameObject kittenGO = UIGameResources.Instance.HumanFreandlyFire.transform.FindChild("Kitten").gameObject;
		// The target sits 0.8 below the origin and two units behind the player's facing; facing +z
		// gives (0, -0.8, -2).
		Vector3 targetPoint = new Vector3(0f,-0.8f, 0f) + UIGameResources.Instance.Player.forward * -2f;
		int idSpown = 0;
		// KittenPos needs at least one entry, and the strict comparison keeps the lower index on a
		// tie.
		float oldDiss = Vector3.Distance(targetPoint, KittenPos[0]);
		for (int i = 1; i < KittenPos.Count; i++) {
			if(Vector3.Distance(targetPoint, KittenPos[i])< oldDiss){
				idSpown = i;
				oldDiss = Vector3.Distance(targetPoint, KittenPos[i]);
			}
		}
		kittenGO.transform.position = KittenPos[idSpown];
	
		ActiveKitten = kittenGO;
		_kittenScript = ActiveKitten.GetComponent<Kitten>();
		// Update starts the despawn timer only after the kitten's jump flag turns true.
		_isDespownKitten = true;
	}

	private IEnumerator DespawnKitten(float healthTime, GameObject kittenGO){
		
		yield return new WaitForSeconds(healthTime);
		
		// The despawn is skipped if the game left the Game state or the kitten was destroyed
		// during the wait.
		if (UIStateManager.Instance.CurrentState == UIStateManager.UIState.Game && kittenGO) {
			kittenGO.GetComponent<Kitten>().DespawnKitten();
		}
		
	}

	/// <summary>
	/// After the delay, despawns the object through its Goat component if it has one and through
	/// Kitten otherwise; when a transform is given, a kitten is also moved to that transform's
	/// position.
	/// </summary>
	IEnumerator Wait (float delay, GameObject activeGO, Transform activeTrans) {
		yield return new WaitForSeconds (delay);
		if (!activeTrans) {
			if (activeGO) {
				if (activeGO.GetComponent <Goat>()) {
					activeGO.GetComponent <Goat> ().DespawnGoat ();
				} else {
					activeGO.GetComponent <Kitten> ().DespawnKitten ();
				}
			}
		} else {
			if (activeGO) {
				if (activeGO.GetComponent <Goat>()) {
					activeGO.GetComponent <Goat>().DespawnGoat ();
				} else {
					activeGO.GetComponent <Kitten> ().DespawnKitten ();
					activeGO.transform.position = activeTrans.position;
				}
			}
		}

	}

	public void ActivateBulletTime () {
		PlayerStatsBehaviour.Instance.BulletTimeUse++;
		BulletTimeUsing = PlayerStatsBehaviour.Instance.BulletTimeUse;
		PlayerDataManager.Instance.UseBulletTimeCommon++;

		if(BulletTimeUsing > PlayerDataManager.Instance.UseBulletTime){
			PlayerDataManager.Instance.UseBulletTime = BulletTimeUsing;
		}
		UIGameResources.Instance.FatalityTextPrefab.AddAnimation (FatalityTextEvents.AnimState.SLOW_TIME);
		// Turning the pickup off and on again restarts it even if it is still active from an
		// earlier use.
		UIGameResources.Instance.PickupSlomo.SetActive (false);
		UIGameResources.Instance.PickupSlomo.SetActive (true);
		UIGameResources.Instance.PickupSlomo.GetComponent <vp_SlomoPickup>().stopTime = true;
		StartCoroutine (WaitForSlow ());
	}

	IEnumerator WaitForSlow () {
		// Needs an object tagged Human, and all of its audio sources play at half pitch for eight
		// seconds.
		var hausrc = GameObject.FindGameObjectWithTag ("Human").GetComponents<AudioSource>();
		float[] soundVolumes = new float[hausrc.Length];

		for (int i = 0; i < hausrc.Length; i++)
		{
			
			hausrc[i].pitch = 0.5f;
			
		}

		yield return new WaitForSeconds (8f);
		// Pitch goes back to 1 only while the game is still in the Game state and isAudio is
		// false; ActiveBullet is cleared either way.
		if (UIStateManager.Instance.CurrentState == UIStateManager.UIState.Game && !isAudio) {
			for (int i = 0; i < hausrc.Length; i++)
			{
				
				hausrc[i].pitch = 1f;
				
			}
		}
		ActiveBullet = false;
	}

	public void CheckAllPowerUpUsing(){
		// Counts only when each of the three session counts is exactly 1.
		if (BulletTimeUsing == 1 && ZeusUsing == 1 && SmushballUsing == 1) {
			PlayerDataManager.Instance.UseAllPowerUps ++;
		}
	}

	public void ActiveAmmunition () {
		// The ammo loot is cloned at the position and rotation of PickupAmmo.
		GameObject pick = Instantiate (UIGameResources.Instance.PickupPistolAmmoLoot, UIGameResources.Instance.PickupAmmo.transform.position, UIGameResources.Instance.PickupAmmo.transform.rotation);
		Spown ();
	}

	public void ActivateGold () {
		PlayerDataManager.Instance.Gold += gold;
		PlayerStatsBehaviour.Instance.WriteGold();
		Spown ();
	}

	public void ActivateMoney () {
		PlayerDataManager.Instance.Money += money;
		PlayerStatsBehaviour.Instance.WriteMoney();
		Spown ();
	}

	void Spown () {
		// Raises the flag that the ZombieCounter reads for its next spawn.
		UIGameResources.Instance.SignalsCounter.GetComponent <ZombieCounter> ().timeNextSpown = true;
	}

	void Update () {
		// _kittenScript is checked for existence, so a destroyed kitten ends the wait.
		if (_isDespownKitten && _kittenScript && _kittenScript.jump) {
			StartCoroutine(DespawnKitten( TimeKittenHealth, ActiveKitten));
			_isDespownKitten = false;
		}
	}

}
