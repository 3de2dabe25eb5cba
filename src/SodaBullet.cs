/*
 * Handles what a projectile does when it enters a trigger collider. Colliders with some listed
 * names are ignored, the name "Stone6" spawns the explosion particle and destroys the projectile
 * at once, and any other collider goes to Attack. Attack has two modes selected by pool. Without
 * pool it deals 100 health damage to zombies and 20 to friendly-fire targets, then spawns the
 * particle and schedules destruction. With pool it deals small damage per hit: 1.5 to zombies, and
 * 10 to friendly-fire targets and power-up boxes. In that mode the projectile is not destroyed.
 */
using UnityEngine;

public class SodaBullet : MonoBehaviour 
{
    public bool pool;
    public vp_Explosion explousion;
    public GameObject expParticle;
    /// <summary>
    /// Set on both destroy paths, so the particle and the delayed Destroy happen once even if more
    /// triggers arrive during the one-second delay.
    /// </summary>
    bool _destroy;

    void OnTriggerEnter(Collider other)
    {
        
        // Matches the exact GameObject name, so an object with a different name or clone suffix
        // falls to default and is attacked.
        switch(other.name)
        {
            case "Stone5":
                break;
            case "Stone6":
				vp_Utility.Instantiate(expParticle, transform.position, transform.rotation);
                _destroy = true;
                Destroy(this.gameObject);
                break;
            case "Trigger":
                break;
            case "Player":
                break;
            case "Stone4(Clone)":
                break;
            case "Stone4_LOD1(Clone)":
                break;
            case "Pool (1)":
                break;
            case "Soda_geo(Clone)":
                break;
            default: Attack(other);
                break;

        }
    }

    void Attack(Collider other)
    {
		if (!pool) 
        {
			if (other.transform.GetComponentInParent<ZombieBehaviour>()) 
			{
				// The kill is counted only while health is still above zero before the 100 is
				// subtracted, so a zombie already at zero or below is not counted again.
				if (other.transform.GetComponentInParent<vp_DamageHandler> ().CurrentHealth > 0 && other.transform.GetComponentInParent<ZombieBehaviour>()) {
					other.transform.GetComponentInParent<ZombieBehaviour> ().ChangeMaterialColor ();
					PlayerDataManager.Instance.Kill ();
					PlayerStatsBehaviour.Instance.hitsCountsS += 1;
				}

				other.transform.GetComponentInParent<vp_DamageHandler> ().CurrentHealth -= 100;

			}
            // Looks on the hit collider's own object, not its parents, unlike the zombie lookups.
            if(other.transform.GetComponent<FreandlyFire>())
            {
                other.transform.GetComponent<FreandlyFire>().ReceiveDamage(20f);
            }
			if (!_destroy) {
				vp_Utility.Instantiate (expParticle, transform.position, transform.rotation);
				Destroy (this.gameObject, 1f);
				_destroy = true;
			}
		} 
        else 
        {
            // In pool mode every effect below needs a vp_DamageHandler somewhere in the parents,
            // including the friendly-fire and power-up box damage.
            if (other.transform.GetComponentInParent<vp_DamageHandler>())
            {
				// In pool mode the kill counts only when health is in (0, 1.5], the hit whose 1.5
				// damage takes it to zero or below, e.g. 1.5 becomes 0.
				if (other.transform.GetComponentInParent<vp_DamageHandler> ().CurrentHealth > 0 && other.transform.GetComponentInParent<vp_DamageHandler> ().CurrentHealth <= 1.5f) {
					if (other.transform.GetComponentInParent<ZombieBehaviour> ()) {
						other.transform.GetComponentInParent<ZombieBehaviour> ().ChangeMaterialColor ();
						PlayerDataManager.Instance.Kill ();
						PlayerStatsBehaviour.Instance.hitsCountsS += 1;
                    }

                }
                // Health is subtracted only for zombies, and the DamageToZombie health bar is
                // given the same 1.5 so the two stay in step.
                if (other.transform.GetComponentInParent<ZombieBehaviour>())
                {
                    other.transform.GetComponentInParent<vp_DamageHandler>().CurrentHealth -= 1.5f;
                    if (other.transform.GetComponentInParent<DamageToZombie>())
                    {
                        other.transform.GetComponentInParent<DamageToZombie>().ChangeHBProp(1.5f);
                    }
                }
                if (other.transform.GetComponent<FreandlyFire>())
                {
                    other.transform.GetComponent<FreandlyFire>().ReceiveDamage(10f);
                }
                if (other.transform.GetComponent<DestroyPowerUpBox>())
                {
                    other.transform.GetComponent<DestroyPowerUpBox>().Damage(new vp_DamageInfo(10f, null), null);
                }

            }
           
        }
    }
}
