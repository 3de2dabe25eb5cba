/*
 * Plays the startup splash: it fades in an image, then waits for ProfileController login and
 * PlayerDataManager loading before probing the network. While the probe returns an error, it shows
 * an offline panel and retries until a probe succeeds or Resume is pressed. It then hides the
 * splash and turns on the main canvas and camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class VideoManager : MonoBehaviour {

	public Color color;
	public GameObject splashScreen;

	public GameObject profile;
	string path = "NOVANANOVO.mp4";
	WWW httpRequest;
	public Button ResumeToOffline;

	bool _isResume;


	void Start(){
		if(splashScreen){
			ResumeToOffline = splashScreen.transform.Find("INTERNET/Back/Resume_Btn").GetComponent<Button>();

			ResumeToOffline.onClick.AddListener(()=>{
				OnClickResume(); });

			StartCoroutine(StartSplash());
		}
	}

	void OnClickResume(){
		_isResume = true;
	}

	void OnLevelWasLoaded(int level){
		// When splashScreen is already cleared, reloading scene 0 goes straight to the main UI.
		if(level == 0 && !splashScreen){
			UIResources.Instance.SplashScreen.SetActive(false);
			UIResources.Instance.canvas.gameObject.SetActive(true);
			UIResources.Instance.Camera.GetComponent<Camera>().enabled = true;
		}
	}

	IEnumerator StartSplash () {
		Image _zalmeto = splashScreen.transform.Find("Video/Image(2)").GetComponent<Image>();
		
		splashScreen.SetActive (true);
		float alpha = 0f;
		for (int i = 0; i < 100; i++) {
			yield return new WaitForSeconds (0.0024390244f);
			// Alpha climbs from 0 to 0.99 over 100 steps, with step 1 held at 0.
			alpha = i / 100f;
			if (i != 1) {
				_zalmeto.color = new Color (1f, 1f, 1f, alpha);
			} else {
				_zalmeto.color = new Color (1f, 1f, 1f, 0f);
			}
		}

		splashScreen.transform.GetChild(2).gameObject.SetActive(false);

		yield return new WaitForSeconds(3f);

		profile.GetComponent<ProfileController> ().enabled = true;
		while (!ProfileController.IsEndOfLogin) {
			yield return null;
		}

		while (!PlayerDataManager._dataIsLoaded) {

			yield return new WaitForSeconds(0.5f);
		}

		// The probe address comes from CONNECTIVITY_PROBE_URL when it is set, with a built-in
		// fallback otherwise.
		httpRequest = new WWW (System.Environment.GetEnvironmentVariable("CONNECTIVITY_PROBE_URL") ?? "http://www.google.com/");

		yield return httpRequest;

		splashScreen.transform.GetChild(1).gameObject.SetActive(false);
		splashScreen.transform.GetChild(0).gameObject.SetActive(true);

		while (!String.IsNullOrEmpty(httpRequest.error)) { 

			// Pressing Resume leaves the loop and carries on without a connection.
			if (_isResume) {
				break;			
			}

			yield return new WaitForSeconds(0.1f);
			httpRequest.Dispose();
			httpRequest = new WWW (System.Environment.GetEnvironmentVariable("CONNECTIVITY_PROBE_URL") ?? "http://www.google.com/"); 

			yield return httpRequest;

			while (!httpRequest.isDone) {
			}
		}

		splashScreen.SetActive(false);
		// Cleared so that OnLevelWasLoaded treats the splash as finished.
		splashScreen = null;

		UIResources.Instance.canvas.gameObject.SetActive(true);
		UIResources.Instance.Camera.GetComponent<Camera>().enabled = true;

		profile = null;

	}
	
}
