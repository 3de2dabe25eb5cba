/*
 * Spawns three signal beacons at random, distinct child points of the scene's SignalBeaconsSpawn
 * object, and registers itself with GameManager while enabled. GetFreeSignalPoint returns the
 * nearest inactive beacon. When none is inactive, it rerolls power-ups and schedules one refresh
 * of every beacon 10 seconds later. Points used by beacons are removed from signalsPositions, so
 * GetRandomMapPoint only draws from the unused ones.
 */
using System.Collections.Generic;
using UnityEngine;

public class SignalBeaconsSpowner : MonoBehaviour
{

    public GameObject[] prefSignalBeacon;

    private ZombieCounter zombieCounter;
    public List<Transform> signalsPositions;
    public List<ActivateSignals> signals = new List<ActivateSignals>();
    private GameManager _gm;
    bool needRefresh;
    private void Awake()
    {
        _gm = GameManager.Instance;
        _gm.signalsController = this;
        zombieCounter = UIGameResources.Instance.SignalsCounter.GetComponent<ZombieCounter>();
    }

    void Start () 
	{
		needRefresh = false;

        // Points are appended, so any already set in the inspector stay in the list as well.
        foreach (Transform child in UIGameResources.Instance.SignalBeaconsSpawn.transform)
        {
            signalsPositions.Add(child);
        }

        SpawnSignals();
    }

    private void OnDisable()
    {
        _gm.signalsController = null;
    }

    void SpawnSignals()
	{
        signals.Clear();
        for(var i = 0; i < 3; i++)
        {
            // Each chosen point is removed below, so the three beacons get distinct points; this
            // needs at least three points in the list.
            var _signalPoint = signalsPositions[Random.Range( 0, signalsPositions.Count)];
            GameObject beacon;
            // Level 4 uses the second prefab; every other level uses the first.
            if (Application.loadedLevel != 4)
                beacon = Instantiate(prefSignalBeacon[0], _signalPoint.position, _signalPoint.rotation);
            else
                beacon = Instantiate(prefSignalBeacon[1], _signalPoint.position, _signalPoint.rotation);
            signals.Add(beacon.GetComponent<ActivateSignals>());
            signalsPositions.Remove(_signalPoint);
        }
	}

    /// <summary>
    /// Returns the nearest inactive beacon, or null when all are active.
    /// </summary>
    public ActivateSignals GetFreeSignalPoint(Vector3 playerPosition)
	{
		float minDist = float.MaxValue,tmpDist=0;
		int ind = -1;
		for (var i = 0; i < signals.Count; i++) 
		{
			if (!signals [i].isActive) {
				tmpDist = Vector3.Distance (playerPosition, signals [i].transform.position);
				if (minDist > tmpDist) {
					ind = i;
					minDist = tmpDist;
				}
			}
		}
		if (ind >= 0) {
			return signals [ind];
		}else
        {
            // needRefresh blocks further scheduling until RefreshSignalsStates clears it. Many
            // calls while every beacon is active therefore cause one reroll and one refresh.
            if (!needRefresh)
            {
                needRefresh = true;
                PowerUpsManager.Instance.RandUps();
                Invoke("RefreshSignalsStates", 10);
            }
            return null;
        }
	}
    public Vector3 GetRandomMapPoint()
    {
        return signalsPositions[Random.Range(0, signalsPositions.Count)].position;
    }
    void RefreshSignalsStates()
    {
        foreach (var signal in signals)
        {
            signal.RefreshSignal();
        }
        needRefresh = false;
    }

}
