using System;
using UnityEngine;

/// <summary>
/// Hands every collider staying in this trigger to whoever listens on TriggerStayAction, so a
/// parent can react to a child's trigger.
/// </summary>
public class DetectTrigger : MonoBehaviour
{
    public Action<Collider> TriggerStayAction;

    void OnTriggerStay(Collider other)
    {
        if (TriggerStayAction != null)
        {
            TriggerStayAction(other);
        }
    }
}
