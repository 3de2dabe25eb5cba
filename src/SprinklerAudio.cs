/*
 * Plays a start sound on mouse press and queues the loop at full volume to follow when that clip
 * ends. On release, it stops the start sound and fades the loop at fadeSpeed volume per second.
 */
using System.Collections;
using UnityEngine;

public class SprinklerAudio : MonoBehaviour
{
	public float fadeSpeed;
	public AudioSource audioStart;
	public AudioSource audioLoop;

    void Update ()
	{
		if (Input.GetMouseButtonDown (0)) {
			audioStart.Play ();
			// Stopping any running fade keeps it from lowering the volume that was just reset.
			StopCoroutine ("FadeOut");
			audioLoop.volume = 1;
			audioLoop.PlayDelayed (audioStart.clip.length);
		}
		if (Input.GetMouseButtonUp (0)) {
			audioStart.Stop ();
			StartCoroutine ("FadeOut");
		}
    }

	IEnumerator FadeOut()
	{
		while (audioLoop.volume > 0)
		{
			audioLoop.volume -= fadeSpeed * Time.deltaTime;
			yield return null;
		}
	}
}
