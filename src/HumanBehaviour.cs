/*
 * Moves the human character between signal points and random map points with a NavMeshAgent, and
 * runs a stamina cycle. Running drains _runTimer and tired walking refills it, and the UI energy
 * bar tracks both. When the character reaches its chosen signal through the DetectTrigger, it
 * activates that signal until GameManager reports it done, then picks a new destination.
 * GameManager danger events send it to random points instead. DieGuy, StartSex and RecieveDan
 * handle being downed, the dead-mesh swap and revival.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class HumanBehaviour : MonoBehaviour
{
    public bool             die;

    /// <summary>
    /// Set by RecieveDan and cleared by DieGuy, and ChangeState skips game over while it is true.
    /// </summary>
    private bool _recieve;

    [SerializeField]
    private SpriteRenderer  _humanMinimapMark;
    
    [SerializeField]
    private NavMeshAgent    _navAgent;
    [SerializeField]
    private Animator        _animator;
    [SerializeField]
	private Animator _animatorDead;

	public AudioSource[] _guyAudioSrcs;

	private  bool _run;
	/// <summary>
	/// Stamina in seconds: running drains it, tired walking and signal work refill it, and the
	/// energy bar shows _runTimer/timeToRun.
	/// </summary>
	private float _runTimer;
	/// <summary>
	/// Counts down to the next random human sound, so the first one plays on the first live frame.
	/// </summary>
	private float soundTimer;
	public GameObject cenzureTrigger;

    private ActivateSignals _currentSignal;

    private Vector3 _destination;

    private bool _danger;
    private int _dangerLevel;

    private GameManager _gm;
    private DetectTrigger _detector;

	public GameObject[] DastPart;

	/// <summary>
	/// col1 is enabled while running at full speed and col2 while tired, and each switch sets both.
	/// </summary>
	public BoxCollider                        col1;
	public BoxCollider                        col2;
	public GameObject adrenaline;

	private float timeToRun = 5.0f;

	public GameObject Mesh;
	public GameObject MeshDead;

	private Image  _guiEnergyBar;
	float energyBarAlpha = 1;
	bool inc;
	Color energyBarColor = new Color(0.1f, 0.6f, 0.9f);
    
    void Start ()
	{
		UIGameResources.Instance.isDead = false;
        _navAgent.angularSpeed = 1080;

        _gm = GameManager.Instance;

		die = false;	

		_guiEnergyBar = UIGameResources.Instance.GameScreen.Energy.GetComponent<Image>();
		_guiEnergyBar.fillAmount = 1;
		_guiEnergyBar.color = new Color(0.1f, 0.6f, 0.9f);

		_guyAudioSrcs = GetComponents<AudioSource>();
		// Index 0 is the guy source and 3 the power-up source, and FreandlyFire uses 2 for hurt
		// sounds, so the object needs at least four AudioSources.
		GameAudioManager.Instance._guySource = _guyAudioSrcs[0];
		GameAudioManager.Instance._guySource.volume = MainAudioManager.Instance.volumeSound;
		GameAudioManager.Instance._guySource.Play(); 

		GameAudioManager.Instance.powerUpSource = _guyAudioSrcs[3];
		GameAudioManager.Instance.powerUpSource.volume = MainAudioManager.Instance.volumeSound;
		//энерджи гая таймер
		_runTimer = timeToRun;
        
        _detector = GetComponentInChildren<DetectTrigger>();
        _detector.TriggerStayAction += OnTriggerStay;
        
        // Only an instance named as a clone of guy_new listens for danger.
        if (gameObject.name == "guy_new(Clone)") 
            _gm.DangerAction += DangerHandler;
        
        _animator = GetComponent<Animator>();

        // After 10 seconds the character starts moving, unless something has already set _run.
        Invoke("StartRun", 10);
	}

    private void StartRun()
    {
        if (!_run)
            GetDestination();
    }

    void Update ()
	{
		// Reset every frame, even when downed; the branches below scale it to nav speed, so
		// running at 5 gives 1 and tired at 1.9 gives 0.95.
		_animator.speed = 1;

		if (die)
			return;

		if (_run)
		{
			// With no signal chosen, the character wanders: a new point is picked within 5 units
			// of _destination, and again below once the agent's own destination is within 2.
			if (_currentSignal == null && Vector3.Distance(transform.position, _destination) < 5f)
			{
				GetDestination();
			}

			if (_animator.GetBool("isRunning"))
			{
				energyBarAlpha = 1;
				_guiEnergyBar.color = energyBarColor;
				_runTimer -= Time.deltaTime;
				_guiEnergyBar.fillAmount = _runTimer/timeToRun;
				
				// Out of stamina, the character drops to tired walking at 1.9 and the colliders
				// swap; with timeToRun 5, this happens after 5 seconds of running from full.
				if(_runTimer <= 0)
				{
					_animator.SetBool("isRunning",false);
					
					_animator.SetBool("tired",true);
					if (_navAgent)
					{
						_navAgent.speed = 1.9f;
					}
					col1.enabled = false;
					col2.enabled = true;
				}
				_animator.speed = _navAgent.speed/5;
			}
			else if (_animator.GetBool("tired"))
			{
				_runTimer += Time.deltaTime;
				_guiEnergyBar.fillAmount = _runTimer/timeToRun;

				// energyBarAlpha pulses between about 0 and 1 in steps of 0.05 per frame, so its
				// speed depends on frame rate.
				if (!inc)
					energyBarAlpha -= 0.05f;
				else
				{
					energyBarAlpha += 0.05f;
				}
				if (energyBarAlpha < 0)
				{
					inc = true;
				}
				if (energyBarAlpha > 1)
				{
					inc = false;
				}
				_guiEnergyBar.color = new Color(1,0.7f,0,energyBarAlpha);

				// Once refilled, running resumes at speed 5, but only if a NavMeshAgent is
				// assigned.
				if(_runTimer >= timeToRun)
				{
					
					if (_navAgent)
					{
						_animator.SetBool("isRunning",true);

						_animator.SetBool("tired",false);
						_navAgent.speed = 5f;
						col1.enabled = true;
						col2.enabled = false;
					}
				}
				_animator.speed = _navAgent.speed/2;
			}

			
			if (_currentSignal == null && Vector3.Distance(_navAgent.destination, gameObject.transform.position) <= 2f)
				GetDestination();
		}

		// While a signal is being worked, the timer refills too, but running does not resume here;
		// SetDestinationPoint decides that when the next destination is set.
		if (_animator.GetBool("Signal"))
		{
			if (_runTimer < timeToRun)
			{
				_runTimer += Time.deltaTime;
				_guiEnergyBar.fillAmount = _runTimer/timeToRun;
				if (!inc)
					energyBarAlpha -= 0.05f;
				else 
				{
					energyBarAlpha += 0.05f;
				}
				if (energyBarAlpha < 0)
				{
					inc = true;
				}
				if (energyBarAlpha > 1)
				{
					inc = false;
				}

				_guiEnergyBar.color = new Color(1,0.7f,0,energyBarAlpha);
			}
			else
			{
				energyBarAlpha = 1;
				_guiEnergyBar.color = energyBarColor;
			}
			_animator.speed = 1f;
		}

		soundTimer -= Time.deltaTime;

		if(soundTimer < 0)
		{
			soundTimer = UnityEngine.Random.Range(15f,20f);
			GameAudioManager.Instance.PlayRandomHumanSound();
		}
	}

    public void DieGuy()
    {
        if (!die)
        {
            _recieve = false;

            UIGameResources.Instance.isDead = true;
            die = true;
            cenzureTrigger.SetActive(true);

            if ( _navAgent)
                _navAgent.enabled = false;

            if (_animator != null)
            {
                _animator.SetBool("die", true);
                _animator.SetBool("take", false);
                _animator.SetBool("tired", false);
            }
            // After 4.5 seconds ChangeState may end the game.
            StartCoroutine(ChangeState());

            GameAudioManager.Instance.PlayRandomDyingSound();
            
            _runTimer = 0;
            _guiEnergyBar.fillAmount = 0;
        }
    }

	/// <summary>
	/// A zombie reached the downed character: the dead mesh and its animator take over, lying in
	/// the death pose, and stay in use after a revival.
	/// </summary>
	public void StartSex()
	{
		Mesh.SetActive(false);
		MeshDead.SetActive(true);
		_animator = _animatorDead;
		if (_animator != null)
			_animator.SetBool("die", true);
	}

	public void RecieveDan()
	{
		UIGameResources.Instance.isDead = false;
		die = false;
		_run = true;
        _currentSignal = null;

		// Clears FreandlyFire's own die flag too, or ReceiveDamage would keep ignoring hits.
		GetComponent<FreandlyFire>().die = false;
		_recieve = true;

		Instantiate(adrenaline, transform.position, transform.rotation);

		// HealthGuy ignores this argument and heals a fifth of the raised maximum.
		GetComponent<FreandlyFire>().HealthGuy(gameObject.GetComponent<FreandlyFire>().MaxHealth * 0.2f);

        cenzureTrigger.SetActive(false);
        UIGameResources.Instance.Cenzure.SetActive(false);

		if (_navAgent)
			_navAgent.enabled = true;

        _guiEnergyBar.fillAmount = 0;

		if (MeshDead.activeSelf == true)
		{
			Mesh.SetActive(false);
			MeshDead.SetActive(true);
			_animator = _animatorDead;
		}

        // _runTimer is still 0 from DieGuy, so the running state set here turns tired on the first
        // Update, at speed 1.9.
        if (_animator != null)
        {
            _animator.SetBool("die", false);
            _animator.SetBool("isRunning", true);
            _animator.SetBool("tired", false);
        }
	}

    public IEnumerator ChangeState()
	{
			yield return new WaitForSeconds(4.5f);
		// Game over happens only if the Cenzure UI is inactive and RecieveDan has not run since
		// DieGuy.
		if(!UIGameResources.Instance.Cenzure.activeSelf && !_recieve)
			GameStateManager.Instance.ChangeState(GameStateManager.GameState.GameOver, false);
	}

	public void TakeDamage()
	{
		// There is no hit reaction while layer 1 is heading into the fall state; otherwise take is
		// held for about 0.4 seconds.
		if(!_animator.GetNextAnimatorStateInfo(1).IsName("anim_guy_fallBeforeRape"))
		{
            _animator.SetBool("take",true);
            Invoke("StopTake",0.4f);
		}
		else _animator.SetBool("take",false);
    }

    private void StopTake()
    {
        if (!_animator.GetNextAnimatorStateInfo(1).IsName("anim_guy_takeDamageA"))
        _animator.SetBool("take", false);
    }

    private void GetDestination()
    {
        // Without danger and with no signal held, a free signal point is requested from this
        // position. In danger, when none is free, or when a signal is already held, the
        // destination is a random map point.
        if (!_danger && (_currentSignal == null))
        {
            _currentSignal = _gm.signalsController.GetFreeSignalPoint(transform.position);

            if (_currentSignal != null)
            {
                _destination = _currentSignal.transform.position;
            }
            else
            {
                _destination = _gm.signalsController.GetRandomMapPoint();
            }
        }
        else
            _destination = _gm.signalsController.GetRandomMapPoint();

        SetDestinationPoint(_destination);
    }

    private void SetDestinationPoint(Vector3 point)
    {
        if (!die)
        {
            if (_animator)
                _animator.SetBool("Signal", false);

			// The run state is chosen only when movement starts from a stop: full stamina runs at
			// 5, and anything less walks tired at 1.9.
			if (!_run)
			{
				if( _runTimer >= timeToRun)
				{
					if (_navAgent)
					{
						_animator.SetBool("isRunning",true);
						_navAgent.speed = 5f;
						col1.enabled = true;
						col2.enabled = false;
					}
				}
				else
				{
					_animator.SetBool("tired",true);
					if (_navAgent)
					{
						_navAgent.speed = 1.9f;
					}
					col1.enabled = false;
					col2.enabled = true;
				}
				_run = true;
			}

            if (_navAgent)
                _navAgent.SetDestination(point);
        }
    }

	IEnumerator ReturnSpeed(float speed)
	{
		_navAgent.speed = 0.7f;
		float a_speed = _animator.speed;
		yield return new WaitForSeconds(0.4f);
		_navAgent.speed = speed;
	}

    private void DangerHandler(int danger)
    {
        if (!die)
        {
            // Danger levels add up, so +1, +1, -1 stays in danger; only reaching 0 or below ends
            // it and resumes signal seeking.
            _dangerLevel += danger;

            if (!_danger)
            {
                if (_dangerLevel > 0)
                {
                    _danger = true;
                    _currentSignal = null;
                    _destination = _gm.signalsController.GetRandomMapPoint();
                    SetDestinationPoint(_destination);
                }
            }
            else
            {
                if (_dangerLevel <= 0)
                {
                    _dangerLevel = 0;
                    _danger = false;
                    GetDestination();
                }
            }
        }
    }

    private void OnTriggerStay(Collider col)
    {
		// Activates only the signal this character chose, not any signal it passes, and only
		// within 0.5 units of it.
		if (!die && !_danger && col.CompareTag("Signal") && !_animator.GetBool("Signal") && _currentSignal == col.GetComponent<ActivateSignals>())
		{
            if (Vector3.Distance(transform.position, _currentSignal.transform.position) < 0.5f)
                ActivateSignal(_currentSignal);
        }
    }

    private void ActivateSignal(ActivateSignals signal)
    {
        // Subscribed per activation; SignalActivated clears the whole delegate, not only this
        // handler.
        _gm.SignalActivatedAction += SignalActivated;
        signal.StartActivate();

        _run = false;

        StartCoroutine(ActivateHumanMinimapMark());
        
        _animator.SetBool("tired", false);
        _animator.SetBool("isRunning", false);
        
        _animator.SetBool("Signal", true);
		_animator.speed = 0.76f;
    }

    private void SignalActivated()
    {
        _gm.SignalActivatedAction = null;

        _animator.SetBool("Signal", false);
        
        if (_currentSignal != null)
        {
            _currentSignal.EndActivate();
            _currentSignal = null;
        }

        GetDestination();
    }

    /// <summary>
    /// Flashes the minimap mark green for 0.3 seconds, then white.
    /// </summary>
    private IEnumerator ActivateHumanMinimapMark()
    {
        _humanMinimapMark.color = new Color(0.1f, 1f, 0.1f);
        yield return (new WaitForSeconds(0.3f));
        _humanMinimapMark.color = new Color(1f, 1f, 1f);
        yield return (new WaitForSeconds(0.3f));
    }
}
