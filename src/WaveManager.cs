/*
 * Spawns zombies in waves from the inspector list. Each time the wave timer runs out, a coroutine
 * spawns that wave's count, picking each zombie by weighted chance and sending it to either this
 * object's ZombieSpawner or the Human's. When the batch ends, the index moves to the next wave,
 * and the last wave repeats.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class WaveManager : MonoBehaviour
{
	public int chanceGuySpown;
	[SerializeField]
	private List<BonusesConfig> _Waves;
	public enum TypeZombie {
		PornoZombie,
		GuysGoat,
		Ammunition,
		BulletTime,
		Gold,
		Money
	}

	[HideInInspector] 
	public int CurrentWave, countAllZombie;
	public TypeZombie CurrentZombie {
		get; 
		set;
	}

	public int MaxNumOfZombie = 30;
	private float _spawnTime;
	ZombieSpawner zSGlobal;
	ZombieSpawner zSGuy;

	void Start () {
		zSGlobal = gameObject.GetComponent<ZombieSpawner>();
		zSGuy = GameObject.FindGameObjectWithTag("Human").GetComponentInChildren<ZombieSpawner>();
	}
	private int _nameInd;
	public void ChooseRandomSpawn (List<int>  chance) {
		int rand = Random.Range(0, 101);
		// rand runs from 0 to 100; with chanceGuySpown 30, rolls of 30 to 100 go to the Human's
		// spawner.
		if(chanceGuySpown <= rand){
			ChooseRandomZombie (true, chance);
		}else{
			ChooseRandomZombie (false, chance);
		}

	}

	void ChooseRandomZombie (bool guy , List<int> chance) {
		int totalChance = 0;
		for (int u = 0; u < chance.Count; u++) {
			totalChance +=  chance[u];
		}
		// This is a weighted pick: chances 5, 3, 2 give a roll of 0 to 9, and a roll of 6 first
		// falls under the running sum 8, at index 1. With all chances zero nothing spawns, though
		// _nameInd still advances.
		int roll = Random.Range (0, totalChance);
		int summChanse = 0;
		for (int i = 0; i < Zombies.Count; i++) {
			summChanse = summChanse + chance [i];
			if (roll < summChanse) {
				if (guy) {
					zSGuy.SpawnZombie (Zombies [i], _nameInd);
				} else {
					zSGlobal.SpawnZombie (Zombies [i], _nameInd);
				}
				break;
			}
		}
		_nameInd ++;
	}

	public float GetTimer{
		get{
			return _Waves[CurrentWave].timerWaveToNextWave;
		}
	}

	public int GetNumZombies{
		get{
			return _Waves[CurrentWave].countZombies;
		}
	}

	public List<GameObject> Zombies{
		get{
			return _Waves[CurrentWave].zombies;
		}
	}
	public static WaveManager instance{ get; private set;}
	private float _spawnDelay;
	// Update is called once per frame
	void Update ()
	{
		_spawnTime -= Time.deltaTime;

		// _spawnTime starts at zero, so the first wave begins on the first frame.
		if (_spawnTime <= 0f) {
			_spawnTime = GetTimer;
			if(GetNumZombies != 0){
				StartCoroutine (Wait ());
			}
		}		

	}

	IEnumerator Wait () {
		for (int i = 0; i < GetNumZombies; i++) {
			ChooseRandomSpawn (_Waves[CurrentWave].chance);
			// Zombies are spaced at timer/(count+1): a 20 s timer with 4 zombies waits 4 s each,
			// so the batch ends before the next timer fires.
			_spawnDelay = GetTimer / (GetNumZombies + 1);
			yield return new WaitForSeconds (_spawnDelay);

		}
		if(CurrentWave < _Waves.Count - 1){
			CurrentWave++;
		}
	}
	
	[System.Serializable]
	public class BonusesConfig {
		public float timerWaveToNextWave;
		public int countZombies;
		[SerializeField]
		private List<ZombiesConfig> _Zombies;

		public BonusesConfig(int countZombies, float timerWaveToNextWave) {
			this.timerWaveToNextWave = timerWaveToNextWave;
			this.countZombies = countZombies;
		}

		public List<GameObject> zombies{
			get {
				// The list is built fresh on each read, in the same order as chance, so the
				// indexes of the two lists match.
				List<GameObject> _Go = new List<GameObject>();
				foreach (ZombiesConfig _zom in _Zombies) {
					_Go.Add(_zom.typeZombies);				
				}
				return _Go;
			}
		}

		public List<int> chance {
			get {
				List<int> _ch = new List<int> ();
				foreach (ZombiesConfig _zom in _Zombies) {
					_ch.Add (_zom.chance);				
				}
				return _ch;
			}

		}

		[System.Serializable]
		public class ZombiesConfig {
			public GameObject typeZombies;
			public int chance;

			public ZombiesConfig(GameObject typeZombies, int chance) {
				this.typeZombies = typeZombies;
				this.chance = chance;
			}
		}

	}
}
