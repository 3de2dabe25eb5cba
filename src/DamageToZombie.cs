using UnityEngine;

/// <summary>
/// A zombie's health. Shots from the player's weapons lower it through the kit's Damage, lower
/// the health bar by the same amount and count as hits and kills for the weapon held; fire, the
/// laser and thrown cans lower CurrentHealth directly. ZombieBehaviour watches CurrentHealth for
/// the death.
/// </summary>
public class DamageToZombie : vp_DamageHandler
{
    /// <summary>
    /// Set when the last shot hit the head, so the death plays the headshot animation.
    /// </summary>
    [HideInInspector]
    public bool HeadShot;

    /// <summary>
    /// The zombie's own sources; index 1 plays its spawn voice.
    /// </summary>
    [HideInInspector]
    public AudioSource[] _zombieAudoiS;

    /// <summary>
    /// The bar's transform, scaled along x from full to empty.
    /// </summary>
    public Transform healthBar;

    private float _barHealth;
    private float _barWidth;

    protected override void Awake()
    {
        base.Awake();
        _zombieAudoiS = GetComponents<AudioSource>();
        _barHealth = MaxHealth;
        if (healthBar != null)
        {
            _barWidth = healthBar.localScale.x;
        }
    }

    /// <summary>
    /// Only hits that came from a weapon (not an explosion or a direct call) count for the
    /// statistics.
    /// </summary>
    public override void Damage(vp_DamageInfo damageInfo, GameObject go)
    {
        if (damageInfo == null || CurrentHealth <= 0 || !enabled || !vp_Utility.IsActive(gameObject))
        {
            return;
        }
        bool isShot = go != null && go.GetComponent<vp_Explosion>() == null;
        if (isShot)
        {
            HeadShot = IsHeadInSight();
        }

        base.Damage(damageInfo, go);
        ChangeHBProp(damageInfo.Damage);

        if (isShot)
        {
            CountHit();
        }
    }

    /// <summary>
    /// Lowers the bar by damage out of MaxHealth; the bar never grows back.
    /// </summary>
    public void ChangeHBProp(float damage)
    {
        _barHealth = Mathf.Max(_barHealth - damage, 0);
        if (healthBar != null && MaxHealth > 0)
        {
            Vector3 scale = healthBar.localScale;
            scale.x = _barWidth * _barHealth / MaxHealth;
            healthBar.localScale = scale;
        }
    }

    /// <summary>
    /// The kit fires along the camera's view, so the first collider on that ray is the one hit.
    /// </summary>
    private bool IsHeadInSight()
    {
        Camera cam = Camera.main;
        RaycastHit hit;
        if (cam == null || !Physics.Raycast(new Ray(cam.transform.position, cam.transform.forward), out hit))
        {
            return false;
        }
        return hit.collider.name == "head" && hit.collider.GetComponentInParent<DamageToZombie>() == this;
    }

    private void CountHit()
    {
        WeaponController weapons = UIGameResources.Instance.Player.GetComponent<WeaponController>();
        if (weapons.isPrimary)
        {
            PlayerStatsBehaviour.Instance.hitsCountsP++;
        }
        else
        {
            PlayerStatsBehaviour.Instance.hitsCountsS++;
        }
        PlayerDataManager.Instance.HitEnemy();

        if (CurrentHealth <= 0)
        {
            PlayerDataManager.Instance.Kill();
            PlayerDataManager.Instance.Kill(WeaponConfig.Instance._Weapons[weapons.weaponId].name);
            if (HeadShot)
            {
                UIGameResources.Instance.FatalityTextPrefab.HeadShot();
            }
        }
    }
}
