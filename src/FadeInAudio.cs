using UnityEngine;

public class FadeInAudio : MonoBehaviour {

	public float fade;

	// Use this for initialization
	void Awake () 
	{
		// Mutes all audio at load. Update then holds the global volume at fade every frame.
		AudioListener.volume = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
		AudioListener.volume = fade;
	}
}
