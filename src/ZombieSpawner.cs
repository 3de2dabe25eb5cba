/*
 * Spawns zombies at random child points of this object, only while the UI is in the Game state and
 * the WaveManager count is within its maximum. Each used point is queued in deletedObj and later
 * reattached by GetSpawn, oldest first. On level 4 the point itself is the spawn position, its
 * child 0 Animator opens and child 1 is restarted. On other levels zombies appear offset by 5 on x
 * and z and show their spawn particle. Shortly after spawning, each zombie plays a random sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZombieSpawner : MonoBehaviour
{
	public GameObject Part;
	Transform _tr;
	private GameObject zombi;
	private WaveManager WM;
	private Vector3 newPos;
	int randPoint;
    Transform _zombiesParent;

	public bool guy = true;
    List<GameObject> deletedObj= new List<GameObject>();
    void Start()
    {
        deletedObj.Clear();
        _zombiesParent = UIGameResources.Instance.Zombies.transform;
        WM = UIGameResources.Instance.ZombiesSpawns.GetComponent<WaveManager>();
    }

	public void SpawnZombie(GameObject zombiePrefab, int nameInd)
	{
        if (UIStateManager.Instance.CurrentState == UIStateManager.UIState.Game)
        {
            if (_tr == null)
            {
                _tr = transform;
            }

            // The check uses <=, so a spawn is still allowed when the count equals MaxNumOfZombie.
            // For example, with a maximum of 10 and 10 counted, an eleventh is created.
            if (_tr.childCount > 0 && WM.countAllZombie <= WM.MaxNumOfZombie)
            {
                randPoint = Random.Range(0, _tr.childCount);

                var spawnPoint = _tr.GetChild(randPoint).gameObject;

                // Each GetSpawn reattaches whichever point is first in the queue when its wait
                // ends. With one fixed delay per level, that is the point queued by the same call.
                deletedObj.Add(spawnPoint);
                StartCoroutine(GetSpawn());
                if (Application.loadedLevel != 4)
                    newPos = new Vector3(spawnPoint.transform.position.x + 5, spawnPoint.transform.position.y, spawnPoint.transform.position.z + 5);
                else 
                {
                    newPos = spawnPoint.transform.position;
                    // Turning child 1 off and on in the same frame makes its objects run their
                    // enable logic again.
                    spawnPoint.transform.GetChild(1).gameObject.SetActive(false);
                    spawnPoint.transform.GetChild(1).gameObject.SetActive(true);
                    spawnPoint.transform.GetChild(0).GetComponent<Animator>().SetBool("Open", true);
                    

                }
                zombi = Instantiate(zombiePrefab, newPos, spawnPoint.transform.rotation);
                zombi.name = "Zombie" + nameInd.ToString();
                zombi.transform.parent = _zombiesParent;
                StartCoroutine(Particle(zombi));
                WM.countAllZombie++;
                // Detaching removes the point from childCount, so later calls choose among the
                // remaining points until GetSpawn reattaches it.
                spawnPoint.transform.parent = null;
            }
        }

    }
    /// <summary>
    /// Reattaches the oldest point after 0.6 s, or after 5 s on level 4. There it also closes the
    /// animator and hides child 1 2.5 s later, unless the point is spawning again by then.
    /// </summary>
    IEnumerator GetSpawn()
    {
        if (Application.loadedLevel != 4)
            yield return new WaitForSeconds(0.6f);
        else 
        {
            yield return new WaitForSeconds(5f);
            if (deletedObj.Count > 0)
            {
                StartCoroutine(OffPart(deletedObj[0]));
                deletedObj[0].transform.GetChild(0).GetComponent<Animator>().SetBool("Open", false);
                
            }
        }
        // The count check skips reattaching when OnDisable has already emptied the queue.
        if (deletedObj.Count > 0)
        {
            deletedObj[0].transform.SetParent(_tr);
            deletedObj.RemoveAt(0);
        }
    }
    void OnDisable()
    {
        deletedObj.Clear();
    }
    IEnumerator OffPart(GameObject go)
    {
        yield return new WaitForSeconds(2.5f);
        if (Application.loadedLevel == 4 && !deletedObj.Contains(go))
        {
            go.transform.GetChild(1).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// After 0.1 s, outside level 4, moves the zombie's spawn part onto it and shows it, then picks
    /// a voice clip for its second audio source.
    /// </summary>
    IEnumerator Particle(GameObject zombi)
    {
        yield return new WaitForSeconds(0.1f);
        if (Application.loadedLevel != 4)
        {
            GameObject _pawnPart = zombi.GetComponent<ZombieBehaviour>().SpownPart;
            _pawnPart.SetActive(true);
            _pawnPart.transform.position = zombi.transform.position;
        }
        AudioSource zombieAudio = zombi.GetComponent<DamageToZombie>()._zombieAudoiS[1];
        // Integer Random.Range gives 0 to 99, so rand < 8 is an 8% chance of an appearance speech
        // clip. It is taken only when no such clip is playing; speakingCD receives the clip length
        // and the flag name.
        var rand = Random.Range(0, 100);
        if (rand < 8 && !GameAudioManager.Instance.isPlayingZAS)
        {
            int clipIndex = Random.Range(0, GameAudioManager.Instance._zombieApearSpeakSound.Length);
            zombieAudio.clip = GameAudioManager.Instance._zombieApearSpeakSound[clipIndex];
            zombieAudio.volume = MainAudioManager.Instance.volumeSound;
            zombieAudio.Play();
            GameAudioManager.Instance.speakingCD(zombieAudio.clip.length, "isPlayingZAS");
            
            

        }
        else 
        {
            // Otherwise a random generic zombie clip plays at the global sound volume.
            int clipIndex = Random.Range(0, GameAudioManager.Instance._zombieClips.Length);
            zombieAudio.clip = GameAudioManager.Instance._zombieClips[clipIndex];
            zombieAudio.volume = MainAudioManager.Instance.volumeSound;
            zombieAudio.Play();
        }
    }
}
