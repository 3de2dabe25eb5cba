/*
 * Each time this object is enabled, sets the Canvas's world camera to the camera on the object
 * tagged UICamera.
 */
using UnityEngine;

public class CanvasAddCam : MonoBehaviour
{
    void OnEnable()
    {
        GetComponent<Canvas>().worldCamera = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();
    }
}
