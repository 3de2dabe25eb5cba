/*
 * Replaces the base damage handler's health logic for the human character. Damage scales each hit
 * by 30 and passes it to ReceiveDamage. ReceiveDamage keeps Health and the inherited CurrentHealth
 * in step, updates the on-screen health bar, plays hurt and warning sounds, and asks
 * HumanBehaviour for the hit or death reaction. Start sets the maximum from MaxHealth raised by
 * the player's Luck percentage, and HealthGuy restores a fixed share of that maximum.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
/// <summary>
/// instead of hit damage vp_DamageHandler.Damage() implement ReceiveDamage(float damage)
/// vp_DamageHandler has it's own health variable so coding health is hard
/// </summary>
public class FreandlyFire : vp_DamageHandler {

	[HideInInspector]
	public int NumOfAnim;
	[HideInInspector]
	public bool HeadShot;
	private bool _isDie;
	private GameObject HealthBar;
	public float Health = 1f;
	public AudioClip   Censore;
	private Image                             _guiHealthBar;
	private AudioSource _guyHurtAudioS;
	public bool die;
	private HumanBehaviour _humanBehaviour;

	private float _playerMaxHealth;

	// Use this for initialization
	void Start () {
		_humanBehaviour = gameObject.GetComponent<HumanBehaviour>();

		// Luck counts as a percentage bonus: MaxHealth 100 with Luck 20 gives 100 + 100*20*0.01 =
		// 120.
		_playerMaxHealth  = MaxHealth + MaxHealth * PlayerDataManager.Instance.Luck * 0.01f;
		// Relies on _guyAudioSrcs already holding at least three entries when this runs.
		_guyHurtAudioS     = _humanBehaviour._guyAudioSrcs[2];

		Health = _playerMaxHealth;

		_guiHealthBar = UIGameResources.Instance.GameScreen.Health.GetComponent<Image>();
		_guiHealthBar.fillAmount = Health/_playerMaxHealth;
		_guiHealthBar.color = new Color(0,0.65f,0);
	}

	public override void Damage(vp_DamageInfo damageInfo, GameObject go)
	{
		damageInfo.Damage = damageInfo.Damage * 30;

		if (!enabled)
			return;

		if (!vp_Utility.IsActive(gameObject))
			return;

		if (damageInfo != null)
		{
			if (damageInfo.Source != null)
				Source = damageInfo.Source;

			if (damageInfo.OriginalSource != null)
				OriginalSource = damageInfo.OriginalSource;
		}

		ReceiveDamage(damageInfo.Damage);

		// Only the master reports damage over the network and checks CurrentHealth for death here.
		if (vp_Gameplay.isMaster)
		{
			if (vp_Gameplay.isMultiplayer && (damageInfo.Source != null))
				vp_GlobalEvent<Transform, Transform, float>.Send("Damage", Transform.root, damageInfo.OriginalSource, damageInfo.Damage, vp_GlobalEventMode.REQUIRE_LISTENER);

			if (CurrentHealth <= 0)
			{
				_humanBehaviour.DieGuy();
			}
		}
	}
	public void ReceiveDamage(float damage)
	{
		if (die)
		{
			return;
		}
		if (!_humanBehaviour.die) 
			_humanBehaviour.TakeDamage ();

		CurrentHealth = Mathf.Min(CurrentHealth - damage, _playerMaxHealth);
		Health -= damage;
		// Health drives the bar and the death check, and CurrentHealth is copied from it so the
		// base handler sees the same number.
		CurrentHealth = Health;
		_guiHealthBar.fillAmount = Health/_playerMaxHealth;
		// Below 36.5% of the maximum the bar turns red, and it is set back to green only in Start.
		if (_guiHealthBar.fillAmount < 0.365)
		{
			_guiHealthBar.color = new Color(1,0,0);
		}
		// The warning compares against MaxHealth, not the Luck-raised maximum, so MaxHealth 150
		// warns at 10 or less.
		if(Health <= (MaxHealth/15) && Health > 0)
		{
			GameAudioManager.Instance._audioSources[4].clip = Censore;//index 4 it is cench guy sound
			GameAudioManager.Instance._audioSources[4].volume = MainAudioManager.Instance.volumeSound;
			GameAudioManager.Instance._audioSources[4].Play();
		}
		// The die flag makes death fire once, and later calls return at the top until RecieveDan
		// clears it.
		if (Health <= 0 && !die)
		{
			_humanBehaviour.DieGuy();
			die = true;
		}

		//sound
		var clipIndex = UnityEngine.Random.Range(0, GameAudioManager.Instance._maleGruntHurt.Length);
		_guyHurtAudioS.clip = GameAudioManager.Instance._maleGruntHurt[clipIndex];
		_guyHurtAudioS.volume = MainAudioManager.Instance.volumeSound;
		_guyHurtAudioS.Play();
	}
	public void HealthGuy(float damage)
	{
		if (!gameObject.GetComponent<HumanBehaviour>().die)
		{
			if(CurrentHealth < 0)
			{
				CurrentHealth = 0;
				Health = 0;
			}

			// The damage argument is replaced, so each heal adds a fifth of the maximum (80% / 4).
			// A maximum of 120 heals 24, capped at full.
			damage = ((_playerMaxHealth*80)/100)/4;
			if(_playerMaxHealth - Health > damage)
			{
				Health += damage;
				CurrentHealth = Health;
				_guiHealthBar.fillAmount = Health/_playerMaxHealth;
			}
			else
			{
				Health = _playerMaxHealth;
				CurrentHealth = Health;
				_guiHealthBar.fillAmount = Health/_playerMaxHealth;
			}
		}
	}
	private void dieAnim()
	{
		Dictionary<int,string> m_deadAnim = new Dictionary<int, string>
		{
			{1,"ZombieDeath_1"},
			{2,"ZombieDeath_2"}
		};
		Animation anim = gameObject.GetComponent<Animation>();
		NumOfAnim = UnityEngine.Random.Range(1,m_deadAnim.Count+1);
		_isDie = true;
	}

}
