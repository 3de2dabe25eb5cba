using UnityEngine;

/// <summary>
/// Keeps a marker turned to the player. While blinking is set its renderer is switched on and off
/// every blinkTime seconds of unscaled time, so it blinks while the tutorial holds timeScale at 0.
/// </summary>
public class lookAtPlayer : MonoBehaviour
{
    public bool blinking;
    public float blinkTime = 0.25f;

    private Transform _player;
    private Renderer _renderer;
    private float _start;

    void Start()
    {
        _renderer = GetComponent<Renderer>();
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            _player = player.transform;
        }
    }

    void Update()
    {
        if (_player != null)
        {
            transform.LookAt(_player);
        }

        if (_renderer == null)
        {
            return;
        }

        if (blinking)
        {
            if (Time.unscaledTime > _start + blinkTime)
            {
                _renderer.enabled = !_renderer.enabled;
                _start = Time.unscaledTime;
            }
        }
        else if (!_renderer.enabled)
        {
            // Blinking ends with the marker shown.
            _renderer.enabled = true;
        }
    }
}
