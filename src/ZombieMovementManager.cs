/*
 * Keeps the shared list of zombies, reached through the static Instance set in Awake, and updates
 * each living one every 0.2 s. A zombie farther than its agent's stopping distance is sent toward
 * its _guy and marked walking. Within one unit past that distance it is marked attacking, or it is
 * switched to isSex once HumanFreandlyFire's health is at 0.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// управляет всеми зомбиками(временный менеджер)!
/// </summary>
public class ZombieMovementManager : MonoBehaviour {

    public static ZombieMovementManager Instance;

    public List<ZombieBehaviour> Zombies { get; private set; }

    public void AddZombieToList(ZombieBehaviour zBehaviour)
    {
        if(!Zombies.Contains(zBehaviour))
            Zombies.Add(zBehaviour);
    }

    public void ReamoveZombieFromList(ZombieBehaviour zBehaviour)
    {
        if (Zombies.Contains(zBehaviour))
            Zombies.Remove(zBehaviour);
    }

    void Awake()
    {
        Zombies = new List<ZombieBehaviour>();
        Instance = this;
    }


    float t;
    void Update()
    {
        t += Time.deltaTime;
        if (t > 0.2f)
        {
            // Zombies must not be added or removed during this loop, because List<T> enumeration
            // throws InvalidOperationException when the list changes.
            foreach (ZombieBehaviour z in Zombies)
            {
                if (!z.dead)
                {
                    if (Vector3.Distance(z.transform.position, z._guy.transform.position) > z._agent.stoppingDistance)
                    {
                        if (!z.isSex)
                            z._agent.SetDestination(z._guy.transform.position);
                        z.isWalk = true;
                    }
                    else
                        z.isWalk = false;
                    // The attack range reaches one unit beyond the stop range. With
                    // stoppingDistance 2 and a distance of 2.5, the zombie walks and is also
                    // marked attacking.
                    if (Vector3.Distance(z.transform.position, z._guy.transform.position) <= z._agent.stoppingDistance + 1.0f)
                    {
                        if (UIGameResources.Instance.HumanFreandlyFire)
                        {
                            if (UIGameResources.Instance.HumanFreandlyFire.CurrentHealth > 0)
                                z.isAttack = true;
                            else z.isSex = true;
                        }
                    }
                    else
                        z.isAttack = false;
                }
            }

            t = 0;
        }

    }

}
