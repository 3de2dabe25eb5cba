using System.Collections;
using UnityEngine;

/// <summary>
/// A signal beacon. The human starts the activation by standing at it; after activateTime seconds
/// GameManager.SignalActivatedAction is raised, and the human's handler ends the activation, which
/// marks the beacon active and counts it. RefreshSignal makes it free again.
/// </summary>
public class ActivateSignals : MonoBehaviour
{
    public bool isActive;
    public float activateTime = 3f;

    private bool _activating;

    public void StartActivate()
    {
        if (isActive || _activating)
        {
            return;
        }
        _activating = true;
        StartCoroutine(Activate());
    }

    IEnumerator Activate()
    {
        yield return new WaitForSeconds(activateTime);
        _activating = false;
        // Only the listener is told; the beacon counts as active once it calls EndActivate.
        if (GameManager.Instance.SignalActivatedAction != null)
        {
            GameManager.Instance.SignalActivatedAction();
        }
    }

    public void EndActivate()
    {
        if (isActive)
        {
            return;
        }
        isActive = true;

        PlayerStatsBehaviour.Instance.beacons++;
        PlayerDataManager.Instance.ActivateBeaconsCommon++;
        PowerUpsManager.Instance.DestroySignal(gameObject, UIGameResources.Instance.Human);
    }

    public void RefreshSignal()
    {
        StopAllCoroutines();
        _activating = false;
        isActive = false;
    }
}
