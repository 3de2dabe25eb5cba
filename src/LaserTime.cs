/*
 * Turns this object into a timed damage volume with two modes chosen by flame. In laser mode, a
 * trigger entry on a tagged zombie part strips 1000 health, counts a kill if the zombie was alive,
 * and drops the part out of the ragdoll; a body hit swaps in the explosion mesh instead. In flame
 * mode, each entry burns 0.5 and lights the zombie's fire mesh. Both modes report a friendly-fire
 * fail and damage handlers and power-up boxes. Update counts timeLaser down, drives the looping
 * sound, and deactivates the object when it runs out.
 */
using System;
using UnityEngine;
using System.Collections;

public class LaserTime : MonoBehaviour
{
	public GameObject Plasma;
	/// <summary>
	/// Seconds of life left, counted down in Update. In flame mode its value also sets the phases:
	/// collider on while at least 0.7, particles and sound on above 0.5, fading at 0.5 or below.
	/// </summary>
	public float timeLaser;
	/// <summary>
	/// Set after the first friendly-fire hit is reported, so each instance shows the fail text at
	/// most once.
	/// </summary>
	private bool faill;
	private GameObject _flame2;
	public bool flame;
	private GameObject _particle;
	private AudioSource audoiS;
	public AudioClip flameclip;
	private ZombieBehaviour _zombieBehaviour;
	public BoxCollider collider;
	/// <summary>
	/// Shared by every collider staying in the trigger, not kept per target.
	/// </summary>
	private float _timer = 0f;
	/// <summary>
	/// True while a WaitForSoundVolume step is pending.
	/// </summary>
	private bool _fading;


	/// <summary>
	/// Every stay callback, from any collider, adds to the one timer. With several overlapping
	/// colliders the 0.7 threshold is reached sooner. The timer resets only when a damage handler
	/// is hit, so non-damageable overlaps keep it above 0.7.
	/// </summary>
	private void OnTriggerStay(Collider collision) {

		_timer += Time.deltaTime;
		if (_timer > 0.7f)
		{
			if (collision.transform.GetComponent<vp_DamageHandler>())
			{
				collision.transform.GetComponent<vp_DamageHandler>().Damage(new vp_DamageInfo(10f, null), null);
				_timer = 0f;
			}
		}

	}

	private void OnTriggerEnter(Collider collision)
	{
		if (!flame)
		{
			switch (collision.tag)
			{

			case "ZombieLegR":
				SmokeFormZombie("ZombieLegR", collision.gameObject);
				// A kill is counted only if health was above zero before the 1000 is taken.
				// Touching a dead zombie's loose limb adds no second kill, but hitsCountsS still
				// grows.
				if (collision.transform.GetComponentInParent<vp_DamageHandler>().CurrentHealth > 0)
				{
					PlayerDataManager.Instance.Kill();
				}
				collision.transform.GetComponentInParent<vp_DamageHandler>().CurrentHealth -= 1000f;
				PlayerStatsBehaviour.Instance.hitsCountsS += 1;
				_zombieBehaviour = collision.GetComponentInParent<ZombieBehaviour>();
				// The animator is switched off before the joint is removed and the limb is
				// detached, so the animation no longer drives the separated part.
				_zombieBehaviour._animator.enabled = false;
				if (_zombieBehaviour.rLeg.GetComponent<CharacterJoint>())
				{
					Destroy(_zombieBehaviour.rLeg.GetComponentInChildren<CharacterJoint>());
				}
				if (_zombieBehaviour.rLeg.GetComponentInChildren<CharacterJoint>())
				{
					Destroy(_zombieBehaviour.rLeg.GetComponentInChildren<CharacterJoint>());
				}
				_zombieBehaviour.rLeg.transform.parent = null;
				// After parent is set to null, position and localPosition are the same thing. This
				// case and the others all move the part to world (0, -8, 0).
				_zombieBehaviour.rLeg.transform.position = new Vector3(0, -8, 0);
				break;

			case "ZombieLegL":
				SmokeFormZombie("ZombieLegL", collision.gameObject);
				if (collision.transform.GetComponentInParent<vp_DamageHandler>().CurrentHealth > 0)
				{
					PlayerDataManager.Instance.Kill();
				}
				collision.transform.GetComponentInParent<vp_DamageHandler>().CurrentHealth -= 1000f;
				PlayerStatsBehaviour.Instance.hitsCountsS += 1;
				_zombieBehaviour = collision.GetComponentInParent<ZombieBehaviour>();
				_zombieBehaviour._animator.enabled = false;
				if (_zombieBehaviour.lLeg.GetComponent<CharacterJoint>())
				{
					Destroy(_zombieBehaviour.lLeg.GetComponentInChildren<CharacterJoint>());
				}
				if (_zombieBehaviour.lLeg.GetComponentInChildren<CharacterJoint>())
				{
					Destroy(_zombieBehaviour.lLeg.GetComponentInChildren<CharacterJoint>());
				}
				_zombieBehaviour.lLeg.transform.parent = null;
				_zombieBehaviour.lLeg.transform.localPosition = new Vector3(0, -8, 0);
				break;

			case "ZombieHandR":
				SmokeFormZombie("ZombieHandR", collision.gameObject);
				if (collision.transform.GetComponentInParent<vp_DamageHandler>().CurrentHealth > 0)
				{
					PlayerDataManager.Instance.Kill();
				}
				collision.transform.GetComponentInParent<vp_DamageHandler>().CurrentHealth -= 1000f;
				PlayerStatsBehaviour.Instance.hitsCountsS += 1;
				_zombieBehaviour = collision.GetComponentInParent<ZombieBehaviour>();
				_zombieBehaviour._animator.enabled = false;
				if (_zombieBehaviour.rHand.GetComponent<CharacterJoint>())
				{
					Destroy(_zombieBehaviour.rHand.GetComponentInChildren<CharacterJoint>());
				}
				if (_zombieBehaviour.rHand.GetComponentInChildren<CharacterJoint>())
				{
					Destroy(_zombieBehaviour.rHand.GetComponentInChildren<CharacterJoint>());
				}
				_zombieBehaviour.rHand.transform.parent = null;
				_zombieBehaviour.rHand.transform.localPosition = new Vector3(0, -8, 0);
				break;

			case "ZombieHandL":
				SmokeFormZombie("ZombieHandL", collision.gameObject);
				if (collision.transform.GetComponentInParent<vp_DamageHandler>().CurrentHealth > 0)
				{
					PlayerDataManager.Instance.Kill();
				}
				collision.transform.GetComponentInParent<vp_DamageHandler>().CurrentHealth -= 1000f;
				PlayerStatsBehaviour.Instance.hitsCountsS += 1;
				_zombieBehaviour = collision.GetComponentInParent<ZombieBehaviour>();
				_zombieBehaviour._animator.enabled = false;
				if (_zombieBehaviour.lHand.GetComponent<CharacterJoint>())
				{
					Destroy(_zombieBehaviour.lHand.GetComponentInChildren<CharacterJoint>());
				}
				if (_zombieBehaviour.lHand.GetComponentInChildren<CharacterJoint>())
				{
					Destroy(_zombieBehaviour.lHand.GetComponentInChildren<CharacterJoint>());
				}
				_zombieBehaviour.lHand.transform.parent = null;
				_zombieBehaviour.lHand.transform.localPosition = new Vector3(0, -8, 0);
				break;

			case "ZombieBody":
				SmokeFormZombie("ZombieBody", collision.gameObject);
				// Everything here, including the hit count and the mesh swap, runs only while the
				// zombie is alive. A second body hit does nothing except spawn smoke.
				if (collision.transform.GetComponentInParent<vp_DamageHandler>().CurrentHealth > 0)
				{
					_zombieBehaviour = collision.GetComponentInParent<ZombieBehaviour>();
					PlayerDataManager.Instance.Kill();
					PlayerStatsBehaviour.Instance.hitsCountsS += 1;
					_zombieBehaviour.AllMesh.SetActive(false);
					_zombieBehaviour.MeshExplosion.SetActive(true);
					_zombieBehaviour._Body.SetActive(false);
					collision.transform.GetComponentInParent<vp_DamageHandler>().CurrentHealth -= 1000f;
				}
				break;

			case "Zombie":
				// For this tag, only the collider whose object is named exactly "head" is handled.
				// Other colliders with the tag fall through with no effect.
				if (collision.gameObject.name.Equals("head"))
				{
					SmokeFormZombie("Zombie", collision.gameObject);
					if (collision.transform.GetComponentInParent<vp_DamageHandler>().CurrentHealth > 0)
					{
						UIGameResources.Instance.FatalityTextPrefab.HeadShot();
						PlayerDataManager.Instance.Kill();
						PlayerStatsBehaviour.Instance.hitsCountsS += 1;
						collision.transform.GetComponentInParent<vp_DamageHandler>().CurrentHealth -= 1000f;
					}
					_zombieBehaviour = collision.GetComponentInParent<ZombieBehaviour>();
					_zombieBehaviour._animator.enabled = false;
					if (_zombieBehaviour.head.GetComponent<CharacterJoint>())
					{
						Destroy(_zombieBehaviour.head.GetComponentInChildren<CharacterJoint>());
					}
					if (_zombieBehaviour.head.GetComponentInChildren<CharacterJoint>())
					{
						Destroy(_zombieBehaviour.head.GetComponentInChildren<CharacterJoint>());
					}
					_zombieBehaviour.head.transform.parent = null;
					_zombieBehaviour.head.transform.localPosition = new Vector3(0, -8, 0);
				}
				break;
			default:
				break;

			}
			if (collision.transform.GetComponent<FreandlyFire>())
			{
				collision.transform.GetComponent<FreandlyFire>().ReceiveDamage(100f);
				// The fail text is chosen by the time value. It shows FAIL if the time is above
				// timeForEpicFail, otherwise EPIC_FAIL.
				if ((collision.transform.GetComponent<FreandlyFire>().CurrentHealth < 100f) && (!faill))
				{
					if (PlayerDataManager.Instance.TimeNumberValue > PlayerStatsBehaviour.Instance.parameters.timeForEpicFail)
					{
						UIGameResources.Instance.FatalityTextPrefab.AddAnimation(FatalityTextEvents.AnimState.FAIL);
					}
					else
					{
						UIGameResources.Instance.FatalityTextPrefab.AddAnimation(FatalityTextEvents.AnimState.EPIC_FAIL);
					}
					faill = true;
				}
			}

			// This plain 10-point hit runs on entry in addition to the tag cases above.
			// OnTriggerStay repeats it on a 0.7 s rhythm.
			if (collision.transform.GetComponent<vp_DamageHandler>())
			{
				collision.transform.GetComponent<vp_DamageHandler>().Damage(new vp_DamageInfo(10, null), null);
			}
			if (collision.transform.GetComponent<DestroyPowerUpBox>())
			{
				collision.transform.GetComponent<DestroyPowerUpBox>().Damage(new vp_DamageInfo(10, null), null);
			}
		}
		else
		{
			if (collision.transform.GetComponent<DestroyPowerUpBox>())
			{
				collision.transform.GetComponent<DestroyPowerUpBox>().Damage(new vp_DamageInfo(10, null), null);
			}
			// This assumes DamageToZombie sits on the same hierarchy as ZombieBehaviour. Each
			// flame entry burns 0.5, and a kill is counted when the burn leaves 0 or less.
			if (collision.transform.GetComponentInParent<ZombieBehaviour>() && collision.transform.GetComponentInParent<DamageToZombie>().CurrentHealth > 0)
			{
				collision.transform.GetComponentInParent<DamageToZombie>().CurrentHealth -= 0.5f;
				if (collision.transform.GetComponentInParent<DamageToZombie>().CurrentHealth <= 0)
				{
					PlayerDataManager.Instance.Kill();
				}
				// Each flame entry on a live zombie counts as a hit, even when it does not kill.
				PlayerStatsBehaviour.Instance.hitsCountsS += 1;
				if (collision.transform.GetComponentInParent<ZombieBehaviour>().MeshFire)
				{
					collision.transform.GetComponentInParent<ZombieBehaviour>().MeshFire.SetActive(true);
				}
			}

			if (collision.transform.GetComponent<FreandlyFire>())
			{
				collision.transform.GetComponent<FreandlyFire>().ReceiveDamage(100f);
				if ((collision.transform.GetComponent<FreandlyFire>().CurrentHealth < 100f) && (!faill))
				{
					if (PlayerDataManager.Instance.TimeNumberValue > PlayerStatsBehaviour.Instance.parameters.timeForEpicFail)
					{
						UIGameResources.Instance.FatalityTextPrefab.AddAnimation(FatalityTextEvents.AnimState.FAIL);
					}
					else
					{
						UIGameResources.Instance.FatalityTextPrefab.AddAnimation(FatalityTextEvents.AnimState.EPIC_FAIL);
					}
					faill = true;
				}
			}

			if (collision.transform.GetComponent<vp_DamageHandler>())
			{
				collision.transform.GetComponent<vp_DamageHandler>().Damage(new vp_DamageInfo(10, null), null);
			}
		}

	}

	private void Start()
	{
		// The AudioSource is created at runtime and loops flameclip in both modes.
		audoiS = gameObject.AddComponent<AudioSource>();
		audoiS.loop = true;
		audoiS.clip = flameclip;
		if (flame)
		{
			// Flame mode needs a particle object as the second child. Update toggles it every
			// frame, and nothing else sets it.
			_particle = gameObject.transform.GetChild(1).gameObject;
		}
	}

	private void Update()
	{
		if (!flame)
		{
			// The plasma and the looping sound stay on, and the volume follows the global sound
			// setting, until timeLaser goes below zero.
			if (timeLaser >= 0f)
			{
				audoiS.volume = audoiS.volume = MainAudioManager.Instance.volumeSound;
				Plasma.SetActive(true);
				timeLaser -= Time.deltaTime;
				if (!audoiS.isPlaying)
				{
					audoiS.Play();
				}
			}
			else
			{
				audoiS.volume = MainAudioManager.Instance.volumeSound;
				audoiS.Stop();
				Plasma.SetActive(false);
				// Deactivating the object ends its Update calls, so the countdown stops here.
				gameObject.SetActive(false);
			}
		}
		else
		{
			// This is true only while timeLaser is exactly 0.8, as when it was set to that value
			// and no frame has yet reduced it.
			if (timeLaser == 0.8f)
			{
				audoiS.volume = 1;
				if (!audoiS.isPlaying)
				{
					audoiS.volume = MainAudioManager.Instance.volumeSound;
					audoiS.Play();
				}
			}
			// Example with timeLaser starting at 1.0: the collider is on for about the first 0.3
			// s, the particles until 0.5 s remain, and then the sound fades until the object
			// disables itself.
			if (timeLaser >= 0.7f)
			{
				collider.enabled = true;
			}
			else
			{
				collider.enabled = false;
			}
			if (timeLaser >= 0f)
			{				
				timeLaser -= Time.deltaTime;
				if (timeLaser <= 0.5f)
				{
					if (audoiS.volume > 0f && !_fading)
					{
						// One 0.1 s fade step runs at a time while volume is above zero.
						_fading = true;
						StartCoroutine(WaitForSoundVolume());
					}
					// Once at most 0.5 s remains, the sound drops by 0.1 per 0.1 s, so at most
					// about five steps occur. A volume of 1 ends near 0.5.
					_particle.gameObject.SetActive(false);
				}
				else
				{
					// Above 0.5, the volume is pinned to the global setting every frame, which
					// undoes any fade.
					audoiS.volume = MainAudioManager.Instance.volumeSound;
					_fading = false;
					_particle.gameObject.SetActive(true);
				}
			}
			else
			{
				audoiS.Stop();
				gameObject.SetActive(false);
			}
		}

	}

	/// <summary>
	/// Lowers the volume by one 0.1 step after 0.1 s, then lets Update schedule the next step.
	/// </summary>
	IEnumerator WaitForSoundVolume()
	{
		yield return new WaitForSeconds(0.1f);
		audoiS.volume -= 0.1f;
		_fading = false;
	}

	private void SmokeFormZombie(string partTag, GameObject zombiesPart)
	{
		ZombieBehaviour zombie = zombiesPart.GetComponentInParent<ZombieBehaviour>();
		// The body particle is the fallback. An unknown tag starts the fade on it without
		// activating it.
		ParticleSystem smokeParticles = zombie.BodyParticle;
		switch (partTag)
		{
		case "ZombieLegR":
			zombie.rightLegParticle.gameObject.SetActive(true);
			smokeParticles = zombie.rightLegParticle;
			break;
		case "ZombieLegL":
			zombie.leftLegParticle.gameObject.SetActive(true);
			smokeParticles = zombie.leftLegParticle;
			break;
		case "ZombieHandR":
			zombie.rightHandParticle.gameObject.SetActive(true);
			smokeParticles = zombie.rightHandParticle;
			break;
		case "ZombieHandL":
			zombie.leftHandParticle.gameObject.SetActive(true);
			smokeParticles = zombie.leftHandParticle;
			break;
		case "ZombieBody":
			zombie.BodyParticle.gameObject.SetActive(true);
			smokeParticles = zombie.BodyParticle;
			break;
		case "Zombie":
			zombie.HeadParticle.gameObject.SetActive(true);
			smokeParticles = zombie.HeadParticle;
			break;
		default:
			break;
		}
		StartCoroutine(SmokeDisapear(smokeParticles));
	}

	private IEnumerator SmokeDisapear(ParticleSystem part)
	{
		var curPrt = part.emissionRate;
		if (curPrt <= 0)
		{
			yield break;
		}
		// The emission steps down by a twentieth of its starting rate every 0.1 s. For example, 40
		// goes 40, 38, …, 0 over about 2 s. If the system is destroyed or its emission already
		// reads 0, the remaining iterations do not wait, so the loop ends in the same frame.
		for (var i = curPrt; i >= 0; i -= curPrt / 20)
		{
			if (part && part.emissionRate > 0 )
			{
				part.emissionRate = i;
				yield return new WaitForSeconds(0.1f);
			}
		}
	}
}
