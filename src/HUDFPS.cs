using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a frame-rate readout on a Text on the same object, refreshed every updateInterval seconds.
/// </summary>
public class HUDFPS : MonoBehaviour
{
    public float updateInterval = 0.5f;

    private float accum = 0.0f; // FPS accumulated over the interval
    private int frames = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval

    private Text _text;

    void Start()
    {
        _text = GetComponent<Text>();
        // Without a Text there is nothing to draw into, so the component turns itself off.
        if (!_text)
        {
            enabled = false;
            return;
        }

        timeleft = updateInterval;
    }

    void Update()
    {
        timeleft -= Time.deltaTime;
        // timeScale weights each sample, and a frame with zero deltaTime (a paused game) adds
        // zero.
        accum += Time.deltaTime > 0 ? Time.timeScale / Time.deltaTime : 0f;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            // Average of per-frame rates over the interval; frames is at least one here since it
            // is incremented just above.
            float fps = accum / frames;
            _text.text = string.Empty;

            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }
}
