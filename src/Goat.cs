/*
 * A goat power-up that runs to the nearest live zombie and explodes on it, built on the
 * vp_Explosion damage code. On enable it appears ahead of the player's weapon with a trigger
 * collider; after 1.3 seconds it drops to the ground, turns solid and starts its NavMeshAgent, and
 * after 15 seconds it heads for the Point object and disables itself on reaching it. Until then
 * Update retargets every half second. OnSpawn has to run before the 15 second timer ends, since
 * DespawnGoat uses the Point object that OnSpawn finds.
 */
using System;
using UnityEngine;
using System.Collections;

public class Goat : vp_Explosion
{
    public GameObject ExploadSpawnPrefs;
    private GameObject _goatPref;
    private Animator _anim;
    private bool attack;
    private bool isNeedToPlay;
    private GameObject Points;
    private Transform _zombies;
    private Transform _Point;
    private NavMeshAgent _agent;
    public Transform _target;
    private bool _goingAway;
    private float _periodicTimer;
    /// <summary>
    /// Cleared for 2 to 4 seconds at a time by NeedToBlee.
    /// </summary>
    private bool _needToBlee = true;
    public float distance = 3f;
    private bool isFirstAttack;
	public GameObject[] particles;

    void OnEnable()
    {
        GetComponent<BoxCollider>().isTrigger = true;
        Transform weaponModel = UIGameResources.Instance.Player.GetComponent<WeaponController>().weaponState.WeaponModel.transform;
        // Example: a weapon at (0, 1, 0) facing +z puts the goat at (0, 8.7, 20); the 10 added to
        // y is replaced by 8.7 on the next line.
        transform.position = new Vector3(0, 10, 0) + weaponModel.transform.position + weaponModel.forward*20;
        transform.position = new Vector3(transform.position.x, 8.7f, transform.position.z);
        fatalityTexts = UIGameResources.Instance.FatalityTextPrefab;
        _goatPref = gameObject.transform.GetChild(0).gameObject;
        _anim = _goatPref.GetComponent<Animator>();
        _zombies = UIGameResources.Instance.Zombies.transform;
       
        // Both timers start on each enable; Update does nothing until WaitToSpawn turns the agent
        // on.
        StartCoroutine(WaitToDespawn(15));
        StartCoroutine(WaitToSpawn(1.3f));
        _goingAway = false;
    }

    public void DespawnGoat()
    {
        // The Point object hidden by OnSpawn is shown again; the agent only gets a destination if
        // it is already enabled.
        Points.SetActive(true);
        this._Point = Points.transform;
       
        if (this._agent.enabled)
        {
            this._agent.SetDestination(this._Point.position);
        }
    }

    public void OnSpawn()
    {
        // FindGameObjectWithTag only returns active objects, so the Point object must be active
        // here; DespawnGoat reactivates it for the next spawn.
        Points = GameObject.FindGameObjectWithTag("Point");
        Points.SetActive(false);
        isFirstAttack = false;
        if (this._Point)
        {
            this._Point = null;
        }
    }

    IEnumerator WaitToSpawn(float time)
    {
        yield return new WaitForSeconds(time);
        GetComponent<BoxCollider>().isTrigger = false;
        gameObject.transform.position = new Vector3(gameObject.transform.position.x, -0.8f, gameObject.transform.position.z);
        _agent = gameObject.GetComponent<NavMeshAgent>();
        _agent.enabled = true;
        // Level 1 uses the first landing effect, any other level the second.
        if (UIStateManager.Instance.loadedLevel == 1)
            Instantiate(particles[0], gameObject.transform.position, gameObject.transform.rotation);
        else
			Instantiate(particles[1], gameObject.transform.position, gameObject.transform.rotation);
        _agent.speed = 8f;
        _agent.angularSpeed = 450f;
    }

    IEnumerator WaitToDespawn(float time)
    {
        yield return new WaitForSeconds(time);
        // From here Update skips the hunting branch and only checks the distance to the Point.
        this._goingAway = true;
        DespawnGoat();
    }

    void Update()
    {
        if (this._agent && this._agent.enabled)
        {
            // Only one NeedToBlee runs at a time, since it clears the flag at once.
            if (_needToBlee)
            {
                StartCoroutine(NeedToBlee());
            }
            this._periodicTimer += Time.deltaTime;
            // The hunt runs on one frame per half second and never once _goingAway is set; all
            // other frames fall to the else branch.
            if (this._periodicTimer > 0.5f && !_goingAway)
            {
                // Animator flags are set each tick: ready when the zombie parent has no children,
                // otherwise run; an explosion in the same tick switches them to attack.
                if (_zombies.childCount == 0)
                {
                    _anim.SetBool("ready", true);
                    _anim.SetBool("run", false);
                    _anim.SetBool("attack", false);
                }
                else
                {
                    _anim.SetBool("ready", false);
                    _anim.SetBool("run", true);
                    _anim.SetBool("attack", false);
                }
                // nearestDistance of 0 means no live zombie has been found yet. Dead zombies and
                // children without ZombieBehaviour are skipped.
                float nearestDistance = 0f;
                for (int i = 0; i < _zombies.childCount; i++)
                {

                    float zombieDistance = Vector3.Distance(gameObject.transform.position, _zombies.GetChild(i).position);
                    if (nearestDistance != 0)
                    {
                        if (zombieDistance < nearestDistance)
                        {
                            if (_zombies.GetChild(i).GetComponent<ZombieBehaviour>() && !_zombies.GetChild(i).GetComponent<ZombieBehaviour>().dead)
                            {
                                _target = _zombies.GetChild(i);
                                nearestDistance = zombieDistance;
                            }
                        }
                    }
                    else
                    {
                        if (_zombies.GetChild(i).GetComponent<ZombieBehaviour>() && !_zombies.GetChild(i).GetComponent<ZombieBehaviour>().dead)
                        {
                            nearestDistance = zombieDistance;
                            _target = _zombies.GetChild(i);
                        }
                    }
                }
                // Within distance, which defaults to 3, the goat explodes and resets the fatality
                // kill counter. With no live zombie found (nearestDistance still 0) it neither
                // explodes nor retargets.
                if (nearestDistance != 0 && nearestDistance < distance)
                {
                    DoExplode();
                    fatalityTexts.zombieKillingCounter = 0;
                }
                if (nearestDistance != 0)
                    this._agent.SetDestination(this._target.position);
                if (attack)
                {
                    attack = false;
                }
                this._periodicTimer = 0f;
            } 
            else
            {
                // With _Point set, the goat is disabled within 5 units of it and otherwise kept in
                // the run animation; with no _Point these frames do nothing.
                if (this._Point != null)
                {
                    if (Vector3.Distance(gameObject.transform.position, _Point.transform.position) <= 5f)
                    {
                        // Clears the manager's ActiveGoat reference before the goat is
                        // deactivated.
                        PowerUpsManager.Instance.ActiveGoat = null;
                        _agent.enabled = false;
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        _anim.SetBool("attack", false);
                        _anim.SetBool("run", true);
                        _anim.SetBool("ready", false);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Update can call this on every half-second tick while a live zombie is within distance, so
    /// the goat can attack repeatedly; isFirstAttack limits the PowerUpsManager call to the first
    /// attack after OnSpawn.
    /// </summary>
    public override void DoExplode()
    {
        if (!isFirstAttack)
        {
            PowerUpsManager.Instance.DespawnGoat();
            isFirstAttack = true;
        }
        
        m_HaveExploded = true;
        GameAudioManager.Instance.PlayRandomGoatHItSound();
        foreach (GameObject go in FXPrefabs)
        {
            if (go != null)
                vp_Utility.Instantiate(go, Transform.position, Transform.rotation);
        }
        m_DHandlersHitByThisExplosion.Clear();
        // Collects colliders within the base class Radius around this transform, filtered by a
        // fixed layer mask.
        Collider[] colliders = Physics.OverlapSphere(Transform.position, Radius, -738230549);

        foreach (var col in colliders)
        {
            // The player, Triggerer objects, colliders named Trigger, Laser or Flame, and static
            // objects are never pushed or damaged.
            if (col.gameObject.CompareTag("Triggerer"))
                continue;

            if (col.gameObject.CompareTag("Player"))
                continue;

            if (col.gameObject.name == "Trigger")
                continue;

            if (col.gameObject.name == "Laser")
                continue;

            if (col.gameObject.name == "Flame")
                continue;

            if (col.gameObject.isStatic)
            {
                continue;
            }

            m_DistanceModifier = 0;

            if (col != null)
            {
                if (col != GetComponent<Collider>())
                {
                    m_TargetCollider = col;
                    m_TargetTransform = col.transform;
                    // Human-tagged colliders and targets the base class finds in cover are skipped
                    // before any force is applied.
                    if (col.gameObject.CompareTag("Human"))
                        continue;

                    if (TargetInCover())
                        continue;

                    if (col.tag != "Player")
                    {
                        m_TargetRigidbody = col.GetComponent<Rigidbody>();

                        // Objects with a Rigidbody get a physics push; others go through the UFPS
                        // force path.
                        if (m_TargetRigidbody != null)
                        {
                            AddRigidbodyForce();
                        }
                        else
                        {
                            AddUFPSForce();
                        }
                    }

                    m_TargetDHandler = vp_DamageHandler.GetDamageHandlerOfCollider(m_TargetCollider);
                    // Only colliders with a damage handler switch the goat to its attack animation
                    // and take damage scaled by 100.
                    if (m_TargetDHandler != null)
                    {
                        _anim.SetBool("ready", false);
                        _anim.SetBool("run", false);
                        _anim.SetBool("attack", true);
                        attack = true;
                        DoUFPSDamage(DistanceModifier * Damage * 100);
                    }
                }
            }
        }
    }

    IEnumerator Example()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(2, 5));
        isNeedToPlay = true;
    }

    IEnumerator NeedToBlee()
    {
        // Random.Range with int arguments excludes the upper bound, so the wait is a whole 2, 3 or
        // 4 seconds.
        _needToBlee = false;
        yield return new WaitForSeconds(UnityEngine.Random.Range(2, 5));
        _needToBlee = true;
    }
}
