/*
 * Blinks the Image on this object and the first child Text, switching both between full and zero
 * alpha every blinkTime seconds. It counts unscaled time, so the blinking continues while
 * Time.timeScale is zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Blinker_TimescaleIndep : MonoBehaviour {
  private float _start;
  private bool _inc;
  private bool _started;
  private Image mesh;
  private Text meshText;
  public float blinkTime;

  public Blinker_TimescaleIndep()
  {
    
  }

  // Use this for initialization
  void Start () {
    mesh = gameObject.GetComponent<Image>();
    meshText = gameObject.transform.GetComponentInChildren<Text>();
    _started = true;
  }

  // Update is called once per frame
  void Update () {
    if (_started) 
    {
      Blinking();      
    }
  }

  public void Blinking()
  {
    // _start begins at 0, so the first switch comes once unscaled time passes blinkTime.
    if(Time.unscaledTime > _start + blinkTime)
    {
      if(_inc)
      {
        mesh.color = new Color(0.95f, 0.1f, 0.1f, 1);
        meshText.color = new Color(0.95f, 1f,  1f, 1);
        _inc = false;
        _start = Time.unscaledTime;
      }
      else
      {
        mesh.color = new Color(0.95f, 0.1f, 0.1f, 0);
        meshText.color = new Color(1, 1,  1, 0);
        _inc = true;
        _start = Time.unscaledTime;
      }
    }
  }
}
