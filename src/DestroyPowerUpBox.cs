/*
 * A pooled power-up box that takes the power-up type current in PowerUpsManager when enabled,
 * picks its material from that type and starts 7 units higher. Update waits until the box has
 * fallen below y 0 with health at or below zero. It then spawns the death effect, grants one of
 * that power-up to the game screen and, after 0.1 seconds, adds itself back to the UIGameResources
 * PowerUpBox list and deactivates. GetPoverUP keeps this from running more than once per enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DestroyPowerUpBox : vp_DamageHandler
{
    private bool cat;
    private bool goat;
    private bool bullet;
    /// <summary>
    /// Indexed by power-up type: 0 for GuysKitten, 1 for GuysGoat, 2 for BulletTime.
    /// </summary>
    public List<Material> Materials = new List<Material>();
    private PowerUpsManager.PowerUps _ups;
    private bool GetPoverUP;

    protected override void OnEnable()
    {
        _ups = PowerUpsManager.Instance.CurrentUps;

        AddMaterialToPowerUpBox();
        GetPoverUP = false;
        // The offset is added to the current position, so each enable raises the box 7 units from
        // wherever it was.
        gameObject.transform.position += new Vector3(0f, 7f, 0f);
        cat = false;
        goat = false;
        bullet = false;
    }

    void AddMaterialToPowerUpBox()
    {
        switch (_ups)
        {
            case PowerUpsManager.PowerUps.GuysKitten:
                gameObject.GetComponent<MeshRenderer>().material = Materials[0];
                break;

            case PowerUpsManager.PowerUps.GuysGoat:
                gameObject.GetComponent<MeshRenderer>().material = Materials[1];
                break;

            case PowerUpsManager.PowerUps.BulletTime:
                gameObject.GetComponent<MeshRenderer>().material = Materials[2];
                break;
            default:
                break;
        }
    }

    void Update()
    {
        if (gameObject.transform.position.y < 0f && CurrentHealth <= 0 && !GetPoverUP)
        {
            Instantiate(PowerUpsManager.Instance.CreatureDeath,gameObject.transform.position,gameObject.transform.rotation);
            ActivatePowerUp();
            GetPoverUP = true;
        }
    }

    void ActivatePowerUp()
    {
        switch (_ups)
        {
            case PowerUpsManager.PowerUps.GuysKitten:
                UIGameResources.Instance.GameScreen.AddPowerUp(PowerUpsManager.PowerUps.GuysKitten, 1);
                break;

            case PowerUpsManager.PowerUps.GuysGoat:
                UIGameResources.Instance.GameScreen.AddPowerUp(PowerUpsManager.PowerUps.GuysGoat, 1);
                break;

            case PowerUpsManager.PowerUps.BulletTime:
                UIGameResources.Instance.GameScreen.AddPowerUp(PowerUpsManager.PowerUps.BulletTime, 1);
                break;
            default:
                break;
        }
        // Health goes back to 1, so the Update check no longer holds while the box waits out its
        // 0.1 second delay.
        CurrentHealth = 1;
        StartCoroutine(wait());
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(0.1f);
        UIGameResources.Instance.PowerUpBox.Add(gameObject);
        cat = false;
        goat = false;
        bullet = false;
        gameObject.SetActive(false);
    }
}
