/*
 * Persistent singleton that picks a quality level once, from the GPU. Devices whose name contains
 * one of three listed Mali models, or with 256 MB of graphics memory or less, get level 1 and
 * IsMaliGPU true. All others get level 0. A duplicate instance destroys itself before this check
 * runs.
 */
using System;
using UnityEngine;

public class ShadowsController : MonoBehaviour
{
	public static ShadowsController Instance { get; set; }
    public static bool IsMaliGPU { get; private set; }

	private void Awake ()
	{
		if(Instance != null) { Destroy(gameObject); return; }
		else { Instance = this; DontDestroyOnLoad(gameObject); }

        if (SystemInfo.graphicsDeviceName.ToLower().Contains("mali-t760")
            || SystemInfo.graphicsDeviceName.ToLower().Contains("mali-400")
            || SystemInfo.graphicsDeviceName.ToLower().Contains("mali-t880")
            || SystemInfo.graphicsMemorySize <= 256) 
    {
        if (QualitySettings.GetQualityLevel() != 1) QualitySettings.SetQualityLevel(1);
        IsMaliGPU = true;
    }
    else {

        if (QualitySettings.GetQualityLevel() != 0) QualitySettings.SetQualityLevel(0);
        IsMaliGPU = false;
    }
}
}
