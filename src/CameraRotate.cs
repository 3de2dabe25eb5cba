using UnityEngine;

public class CameraRotate : MonoBehaviour {

  public float speedx = 0;
  public float speedy = 0;
  public float speedz = 0;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update ()
	{
	    // Rotates by these degrees per frame, not per second, so the speed follows the frame rate.
	    transform.Rotate(speedx, speedy, speedz);
	}
}
