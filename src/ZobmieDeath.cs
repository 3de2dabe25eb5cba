/*
 * Lowers the wave manager's zombie count once when the DamageToZombie health falls to zero or
 * below. It also destroys the object when that object stops being visible to any camera while
 * dead. OnEnable resets _once, so a reactivated object is counted again.
 */
using UnityEngine;

public class ZobmieDeath : MonoBehaviour {

    DamageToZombie _dtz;
    bool _once;
    bool _isEnableTimerToPlaySound;
    float _tempTimeToPlaySound;
    [SerializeField]
    float _timeToPlaySound = 10f;

    void Awake()
    {
        _dtz = gameObject.GetComponent<DamageToZombie>();
    }
    void OnEnable()
    {
        _once = false;
    }

    void Update()
    {
        if (_dtz.CurrentHealth <= 0)
        {
            if (!_once)
            {
                UIGameResources.Instance.ZombiesSpawns.GetComponent<WaveManager>().countAllZombie--;
                _once = true;
            }
        }
    }

    public void OnBecameInvisible()
    {
        if (_dtz.CurrentHealth <= 0)
        {
            Destroy(this.gameObject);
        }
    }
    void TimerToPlaySound()
    {
        Debug.Log("ZDeathPlayed");
        if (_tempTimeToPlaySound > 0)
        {
            _tempTimeToPlaySound -= Time.deltaTime;
        }
        else
        {
            
            _tempTimeToPlaySound = _timeToPlaySound;
            GameAudioManager.Instance.PlayRandomZombieSound();
        }
    }
}
