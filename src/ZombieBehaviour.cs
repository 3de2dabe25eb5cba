/*
 * Drives one zombie from spawn to death. Update adds it to ZombieMovementManager after four
 * seconds alive, maps isWalk, isAttack and isSex onto animator bools, and damages the human at
 * intervals while attacking. When DamageToZombie health reaches zero, a one-time death block
 * counts the kill, pays the type's reward, lowers the wave count, turns the body into a ragdoll
 * and starts OnBecameInvisible. Child rigidbodies stay kinematic from Awake until rigidBodyTrue.
 * ChangeMaterialColor swaps in _newMaterial once and fades its colour through ColorSmoothChange.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZombieBehaviour : MonoBehaviour
{

    /// <summary>
    /// Seconds of attacking between hits: AttackHuman deals attackDamage each time its timer
    /// reaches this value.
    /// </summary>
    public float attackSpeed = 1f;
    public float attackDamage = 10f;
    /// <summary>
    /// Set by OnBecameInvisible at death; once true, Update stops registering, animating and
    /// attacking.
    /// </summary>
    public bool dead = false;
    private float speed = 2f;
    public bool isSpawn = true;
    public bool isWalk;
    public bool isAttack;
    public bool isSex;
    /// <summary>
    /// Selects which spawn and kill counters rise and which cash reward is paid.
    /// </summary>
    public ZombieType Type;
    /// <summary>
    /// Attack time accumulated by AttackHuman; it is not reset when attacking stops, so a resumed
    /// attack can hit sooner than attackSpeed.
    /// </summary>
    float _timer;
    DamageToZombie _damageToZ;

    [HideInInspector]
    public Animator _animator;
    Dictionary<bool, string> _animDic;
    /// <summary>
    /// Keeps the death block to one run per enable; OnEnable clears it.
    /// </summary>
    bool _once;

    ZombieSpawner _zombieSpawner;
    bool _isEnableTimerToPlaySound;
    float _tempTimeToPlaySound;
    float _timeToPlaySound = 10f;
    public List<GameObject> Head = new List<GameObject>();
    public List<GameObject> LeftHand = new List<GameObject>();
    public List<GameObject> RightHand = new List<GameObject>();
    public List<GameObject> LeftLeg = new List<GameObject>();
    public List<GameObject> RightLeg = new List<GameObject>();
    public List<GameObject> Body = new List<GameObject>();
    public List<GameObject> BloodToExpload = new List<GameObject>();


    public GameObject Rig, MeshExplosion, MeshFire;
    Rigidbody[] _rigidBodies;
    CharacterJoint[] _characterJointBodies;

    AudioSource[]  _zombieAudoiS;
    AudioSource _guyAudoiS;
    public GameObject SpownPart;
    public GameObject head;
    public GameObject rHand;
    public GameObject lHand;
    public GameObject rLeg;
    public GameObject lLeg;
    public GameObject AllMesh;
    public GameObject _Body;
    public ParticleSystem leftLegParticle;
    public ParticleSystem rightLegParticle;
    public ParticleSystem leftHandParticle;
    public ParticleSystem rightHandParticle;
    public ParticleSystem BodyParticle;
    public ParticleSystem HeadParticle;

    GameObject _headShotSprite;
    RadarPointForZombie _radar;

    public List<GameObject> m_largeBloodBullet;

    public GameObject _guy;
    public UnityEngine.NavMeshAgent _agent;
    public Material _newMaterial;
    /// <summary>
    /// Set by the first ChangeMaterialColor call, so the swap and the fade happen once.
    /// </summary>
    bool isGreen;

    /// <summary>
    /// The zombie's killer; KillToEvent checks its name.
    /// </summary>
    public GameObject Killer;
    void Awake()
    {
        _zombieAudoiS = gameObject.GetComponents<AudioSource>();
        _damageToZ = gameObject.GetComponent<DamageToZombie>();
        _animator = gameObject.GetComponent<Animator>();
        _rigidBodies = GetComponentsInChildren<Rigidbody>();
        _characterJointBodies = GetComponentsInChildren<CharacterJoint>();
        _radar = gameObject.GetComponent<RadarPointForZombie>();

        // Ragdoll bodies start kinematic so they follow the animation; rigidBodyTrue releases them
        // at death.
        for (int i = 0; i < _rigidBodies.Length; i++)
        {
            _rigidBodies[i].isKinematic = true;
        }
    }

    void Start()
    {
        _guy = GameObject.FindGameObjectWithTag("Human");
        // Attack sounds play on the human's second audio source, at the sound volume from
        // MainAudioManager.
        _guyAudoiS = _guy.GetComponent<HumanBehaviour>()._guyAudioSrcs[1];
        _guyAudoiS.volume = MainAudioManager.Instance.volumeSound;
        _agent = gameObject.GetComponent<UnityEngine.NavMeshAgent>();
        // Counts the spawn by type; a type outside the three cases counts nothing.
        switch (Type)
        {
            case ZombieType.EASY:
                {
                    PlayerStatsBehaviour.Instance.spawnedEasy++;
                    break;
                }
            case ZombieType.HARD:
                {
                    PlayerStatsBehaviour.Instance.spawnedHard++;
                    break;
                }
            case ZombieType.MEDIUM:
                {
                    PlayerStatsBehaviour.Instance.spawnedMedium++;
                    break;
                }
        }

        if (Application.loadedLevel == 4)
        {
            AllMesh.GetComponent<SkinnedMeshRenderer>().material.mainTexture = textureInLevel2;
        }
    }

    public Texture textureInLevel2;

    void OnEnable()
    {
        _once = false;

    }
    private bool isAdded = false;
    private float t;
    private void Update()
    {
        if (!isAdded && !dead)
        {

            // Time alive is counted only until registration; after four seconds the zombie is
            // added once and t resets.
            t += Time.deltaTime;
            if (t >= 4.0f)
            {
                ZombieMovementManager.Instance.AddZombieToList(this);
                isAdded = true;
                t = 0;
            }
        }
        // isSex disables the agent and clears walk and attack, so the last branch below clears
        // canSeeTarget, idle and WalkAttack.
        if (isSex && !dead)
        {
            _animator.SetBool("Sex", true);
            if (_agent)
                _agent.enabled = false;
            isWalk = false;
            isAttack = false;
        }
        // Damage is dealt only while the human object exists and has health left.
        if (isAttack && !dead)
        {
            if (UIGameResources.Instance.HumanFreandlyFire && UIGameResources.Instance.HumanFreandlyFire.CurrentHealth > 0)
            {
                AttackHuman(attackSpeed, attackDamage);
            }
        }
        if (!dead)
        {
            // Each bool is set only when it differs from the wanted value. Walking and attacking:
            // canSeeTarget and WalkAttack true, idle false. Walking: canSeeTarget true, the others
            // false. Attacking in place: canSeeTarget false, with WalkAttack and idle true if the
            // human lives, else Sex. Neither: all three false.
            if (isWalk && isAttack)
            {
                if (!_animator.GetBool("canSeeTarget"))
                    _animator.SetBool("canSeeTarget", true);
                if (!_animator.GetBool("WalkAttack"))
                    _animator.SetBool("WalkAttack", true);
                if (_animator.GetBool("idle"))
                    _animator.SetBool("idle", false);
            }
            else if (isWalk)
            {

                if (!_animator.GetBool("canSeeTarget"))
                    _animator.SetBool("canSeeTarget", true);
                if (_animator.GetBool("idle"))
                    _animator.SetBool("idle", false);
                if (_animator.GetBool("WalkAttack"))
                    _animator.SetBool("WalkAttack", false);
            }
            else if (isAttack)
            {
                if (_animator.GetBool("canSeeTarget"))
                    _animator.SetBool("canSeeTarget", false);

                if (UIGameResources.Instance.HumanFreandlyFire)
                {
                    if (UIGameResources.Instance.HumanFreandlyFire.CurrentHealth > 0)
                    {
                        if (!_animator.GetBool("WalkAttack"))
                            _animator.SetBool("WalkAttack", true);
                        if (!_animator.GetBool("idle"))
                            _animator.SetBool("idle", true);
                    }
                    else
                    {
                        _animator.SetBool("Sex", true);
                    }
                }
            }
            else
            {
                if (_animator.GetBool("canSeeTarget"))
                    _animator.SetBool("canSeeTarget", false);
                if (_animator.GetBool("idle"))
                    _animator.SetBool("idle", false);
                if (_animator.GetBool("WalkAttack"))
                    _animator.SetBool("WalkAttack", false);
            }
        }
        // Health stays at or below zero on later frames, so _once is what limits this block to a
        // single run.
        if (_damageToZ.CurrentHealth <= 0)
        {
            if (!_once)
            {
                PlayerDataManager.Instance.CommonKills++;
                // A Goat kill while the human is alive skips the fatality timer.
                if (UIStateManager.Instance.CurrentState == UIStateManager.UIState.Game && !KillToEvent())
                {
                    UIGameResources.Instance.FatalityTextPrefab.transform.GetComponent<FatalityTimer>().AddToTimer(Time.time);
                }
                _once = true;
                switch (Type)
                {
                    case ZombieType.EASY:
                        {
                            PlayerStatsBehaviour.Instance.cashReward = PlayerStatsBehaviour.Instance.cashReward + PlayerStatsBehaviour.Instance.reward.easyZombieReward;
                            PlayerStatsBehaviour.Instance.killsEasy++;
                            break;
                        }
                    case ZombieType.MEDIUM:
                        {
                            PlayerStatsBehaviour.Instance.cashReward = PlayerStatsBehaviour.Instance.cashReward + PlayerStatsBehaviour.Instance.reward.mediumZombieReward;
                            PlayerStatsBehaviour.Instance.killsMedium++;
                            break;
                        }
                    case ZombieType.HARD:
                        {
                            PlayerStatsBehaviour.Instance.cashReward = PlayerStatsBehaviour.Instance.cashReward + PlayerStatsBehaviour.Instance.reward.hardZombieReward;
                            PlayerStatsBehaviour.Instance.killsHard++;
                            break;
                        }
                }

                UIGameResources.Instance.ZombiesSpawns.GetComponent<WaveManager>().countAllZombie--;
                // deadAnim is 2 for a head shot and 1 otherwise, set just before the animator is
                // disabled.
                if (_damageToZ.HeadShot)
                {
                    _animator.SetInteger("deadAnim", 2);
                }
                else
                {
                    _animator.SetInteger("deadAnim", 1);
                }
                _animator.enabled = false;
               // Removes the root's agent, rigidbody and sphere collider; Destroy takes effect at
               // the end of the frame.
               Destroy(GetComponent<UnityEngine.NavMeshAgent>());
                Destroy(GetComponent<Rigidbody>());
                Destroy(GetComponent<SphereCollider>());

                // If the left leg is below -0.2, the whole zombie is lifted by 0.5 before the
                // ragdoll is released; for example, y 0 becomes 0.5.
                if (lLeg.transform.position.y < -0.2f)
                {
                    gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.5f, gameObject.transform.position.z);
                }
                rigidBodyTrue();
                // Starting the IEnumerator by name runs the clean-up now rather than waiting for
                // the invisibility callback.
                StartCoroutine("OnBecameInvisible");
                GameAudioManager.Instance.PlayRandomZombieDyingSound(_zombieAudoiS[0]);
                // The gap between PlayerDataManager.Kills and PlayerStatsBehaviour.kills is
                // compared with the tiers from highest to lowest, and each tier's text plays at
                // most once. Example with tiers 5, 10 and 15: a gap of 12 plays MONSTER_KILL if
                // not yet earned and otherwise nothing, without falling back to MEGA_KILL.
                int kill = PlayerDataManager.Instance.Kills - PlayerStatsBehaviour.Instance.kills;
                if (kill >= PlayerStatsBehaviour.Instance.parameters.numberOfKillsForMegakill)
                {
                    if (kill >= PlayerStatsBehaviour.Instance.parameters.numberOfKillsForMonsterkil)
                    {
                        if (kill >= PlayerStatsBehaviour.Instance.parameters.numberOfKillsForGodlike)
                        {
                            if (!PlayerStatsBehaviour.Instance.godlikeEarned)
                            {
                                UIGameResources.Instance.FatalityTextPrefab.AddAnimation(FatalityTextEvents.AnimState.GODLIKE);
                                PlayerStatsBehaviour.Instance.godlikeEarned = true;
                            }
                        }
                        else
                        {
                            if (!PlayerStatsBehaviour.Instance.monsterkillEarned)
                            {
                                UIGameResources.Instance.FatalityTextPrefab.AddAnimation(FatalityTextEvents.AnimState.MONSTER_KILL);
                                PlayerStatsBehaviour.Instance.monsterkillEarned = true;
                            }
                        }
                    }
                    else
                    {
                        if (!PlayerStatsBehaviour.Instance.megakillsEarned)
                        {
                            UIGameResources.Instance.FatalityTextPrefab.AddAnimation(FatalityTextEvents.AnimState.MEGA_KILL);
                            PlayerStatsBehaviour.Instance.megakillsEarned = true;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// True only when the human exists with health left and the recorded killer is named Goat; a
    /// missing human or killer gives false.
    /// </summary>
    bool KillToEvent()
    {
        if (UIGameResources.Instance.HumanFreandlyFire && UIGameResources.Instance.HumanFreandlyFire.CurrentHealth > 0 && Killer != null)
        {
            if (Killer.name != "Goat")
            {
                return false;
            }
            return true;
        }
        return false;
    }

    public void rigidBodyTrue()
    {
        // Makes every child rigidbody dynamic, skipping entries that no longer exist.
        for (int i = 0; i < _rigidBodies.Length; i++)
        {
            if (_rigidBodies[i])
            {
                _rigidBodies[i].isKinematic = false;
            }
        }
    }

    void AttackHuman(float speed, float damage)
    {
        // Example: with attackSpeed 1 at 60 frames per second, a hit lands about every 60
        // attacking frames.
        _timer += Time.deltaTime;
        if (_timer >= speed)
        {
            _timer = 0;
            if (!dead)
            {
                // A random attack clip is restarted on the shared human audio source before the
                // damage is applied.
                int clipIndex = Random.Range(0, GameAudioManager.Instance._zombieAttackClips.Length);
                _guyAudoiS.clip = GameAudioManager.Instance._zombieAttackClips[clipIndex];
                _guyAudoiS.Stop();
                _guyAudoiS.Play();
                UIGameResources.Instance.HumanFreandlyFire.ReceiveDamage(damage);
            }
        }
    }
    /// <summary>
    /// Runs both as a coroutine started at death and as Unity's invisibility callback, which
    /// leaves a living zombie alone. It removes the dead zombie from the radar and the manager, and
    /// after 5 seconds destroys it if it is still dead.
    /// </summary>
    IEnumerator OnBecameInvisible()
    {
        if (_damageToZ.CurrentHealth > 0)
            yield break;
        dead = true;
        ZombieMovementManager.Instance.ReamoveZombieFromList(this);
        _radar.radarObject.SetActive(false);
        if (_radar.borderObject)
        {
            _radar.borderObject.SetActive(false);
        }
        _radar.dead = true;
        // Shows the ground fire child under MeshFire, when one is assigned, during the five-second
        // wait.
        if (MeshFire != null)
            MeshFire.transform.Find("ZombieOnTheGroundFire (1)").gameObject.SetActive(true);
        yield return new WaitForSeconds(5.0f);
        // After the wait, MeshFire is detached so destroying the zombie leaves it in place, while
        // MeshExplosion is parented here and is destroyed with the zombie.
        if (MeshFire != null)
            MeshFire.transform.parent = null;
        MeshExplosion.transform.parent = this.gameObject.transform;
        if (_damageToZ.CurrentHealth <= 0)
        {
            Destroy(this.gameObject);
        }
    }

    void TimerToPlaySound()
    {
        Debug.Log("Another sound!");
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

    /// <summary>
    /// Runs once per zombie; on the same level as in Start, the level texture is set again on the
    /// new material.
    /// </summary>
    public void ChangeMaterialColor()
    {
        if (!isGreen)
        {
            AllMesh.GetComponent<SkinnedMeshRenderer>().material = _newMaterial;
            if (Application.loadedLevel == 4)
            {
                AllMesh.GetComponent<SkinnedMeshRenderer>().material.mainTexture = textureInLevel2;
            }
            StartCoroutine(ColorSmoothChange());
            isGreen = true;
        }
     }
    /// <summary>
    /// Every 0.1 seconds i drops by 0.05 from 1. Above 0.6 the colour is (i, i, 1), fading from
    /// white towards blue; from 0.6 down, green holds at 0.6 while red falls. About 20 steps,
    /// roughly two seconds, end at (0, 0.6, 1).
    /// </summary>
    IEnumerator ColorSmoothChange()
    {
        float i = 1.0f;
        while(i > 0)
        {
            yield return new WaitForSeconds(0.1f);
            if(i > 0.6f)
            {
                AllMesh.GetComponent<SkinnedMeshRenderer>().materials[0].color = new Color(i, i, 1f, 1.0f);
            }
            else
            {
                AllMesh.GetComponent<SkinnedMeshRenderer>().materials[0].color = new Color(i, 0.6f, 1f, 1.0f);
            }
            i -= 0.05f;
        }
        AllMesh.GetComponent<SkinnedMeshRenderer>().materials[0].color = new Color(0f, 0.6f, 1f, 1.0f);
    }
}
