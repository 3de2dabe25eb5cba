using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Sits beside DaylyOffer on the player stats object. Once the saved data is loaded it asks the
/// statistics server for its clock and hands the answer to the daily bonus, which checks the
/// device clock against it. The server call blocks the frame it runs in.
/// </summary>
public class GetRealDateTime : MonoBehaviour
{
    /// <summary>
    /// Set once the server has answered with its time; the energy timer waits for it, so it does
    /// not run offline.
    /// </summary>
    public static bool isGetTime;

    /// <summary>
    /// The server's time. Left as it was when the server could not be reached.
    /// </summary>
    public DateTime dateReal;

    void OnEnable()
    {
        StartCoroutine(GetTime());
    }

    IEnumerator GetTime()
    {
        // The daily bonus reads the saved bonus time, so it waits for the loader.
        while (GameManager.Instance == null || !GameManager.Instance.getData)
        {
            yield return null;
        }

        bool online = false;
        try
        {
            DateTime serverTime;
            online = DateTime.TryParse(ActivityBridge.GetServerTime(), CultureInfo.InvariantCulture, DateTimeStyles.None, out serverTime);
            if (online)
            {
                dateReal = serverTime;
                isGetTime = true;
            }
        }
        catch (Exception e)
        {
            Debug.Log("GetServerTime: " + e.Message);
        }

        // The first commit has no rule for the end of the trial, so it is never reported as ended.
        GetComponent<DaylyOffer>().StartTimeBonus(online, false);
    }
}
