using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutorialStates : MonoBehaviour {

	/// <summary>
	/// Identifier of tutorial step that is currently going on.
	/// </summary>
	private int _stateID = -1;

	/// <summary>
	/// List of Arrow and Finger pair of which one is enabled at every step. 
	/// </summary>
	public List<GameObject> ArrowAndFinger = new List<GameObject>();
	/// <summary>
	/// Array of beacons, that meant to be collected.
	/// </summary>
	private GameObject[] _signalBeacons;
	/// <summary>
	/// Bonus box.
	/// </summary>
	private GameObject _powerUpBox;
	/// <summary>
	/// List of Materials, that beacon mesh is using.
	/// </summary>
	public List<Material> signalBeacon = new List<Material>();
	/// <summary>
	/// Color of beacons which are not current signal beacons.
	/// </summary>
	public Color beaconColor = new Color ();
	/// <summary>
	/// Color of beacons which are not current signal beacons.
	/// </summary>
	public Color beaconColor1 = new Color ();
	/// <summary>
	/// Current signal beacons are blinking if sets to true. UI, Box and Beacons blinks.
	/// </summary>
	private bool blinkBeacons = false;
	/// <summary>
	/// Bonus box is blinking if sets to true. UI, and Box blinks.
	/// </summary>
	private bool blinkBox = false;
	/// <summary>
	/// When activated finishes blinking signal beacons, bonus box.
	/// </summary>
	private bool _finishblinkBeacons;
	/// <summary>
	/// When activated finishes blinking UI element.
	/// </summary>
	private bool _finishblinkUI;


	/// <summary>
	/// Blinking timer.
	/// </summary>
	private float _start;
	/// <summary>
	/// Bool for "Blink in/Blink out". When true - "Blink in", false - "Blink out". 
	/// </summary>
	private bool _inc;
	/// <summary>
	/// UI element position while creation.
	/// </summary>
	private Vector3 UIacnhoredPos;
	/// <summary>
	/// UI element localScale while creation.
	/// </summary>
	private Vector2 UIlocalScale;
	/// <summary>
	/// Fire button position while creation.
	/// </summary>
	private Vector3 UIacnhoredPosZoom;
	/// <summary>
	/// Fire button localScale while creation.
	/// </summary>
	private Vector2 UIlocalScaleZoom;
	/// <summary>
	/// If set to true, current UI element is blinking.
	/// </summary>
	private bool _blinkUIElement;
	/// <summary>
	/// UI element that is currently blinking.
	/// </summary>
	private GameObject _blinkedElement;
	/// <summary>
	/// If set to true, the hand over the weapon icon is animated.
	/// </summary>
	private bool _animateHand;
	/// <summary>
	/// If set to true, the hand over the screen is animated.
	/// </summary>
	private bool _animateScreenHand;
	/// <summary>
	/// Hand animation step counter.
	/// </summary>
	private int _animatedTime;
	/// <summary>
	/// Hand position while creation.
	/// </summary>
	private Vector3 handPos;
	/// <summary>
	/// Screen hand position while creation.
	/// </summary>
	private Vector3 handScreenPos;




	[Space(5f)][Header("UI Elements")]
	/// <summary>
	/// Go button.
	/// </summary>
	public GameObject goatBTN;
	/// <summary>
	/// Smushball
	/// </summary>
	public GameObject smushBTN;
	/// <summary>
	/// SlowTime
	/// </summary>
	public GameObject slowBTN;
	/// <summary>
	/// Radar.
	/// </summary>
	public GameObject radar;
	/// <summary>
	/// Energy icon.
	/// </summary>
	public GameObject energy;
	/// <summary>
	/// Color while creation.
	/// </summary>
	private Color energyColor;
	/// <summary>
	/// Weapon.
	/// </summary>
	public GameObject weapon;
	/// <summary>
	/// hand UI
	/// </summary>
	public GameObject hand;
	/// <summary>
	/// Health icon.
	/// </summary>
	public GameObject health;
	/// <summary>
	/// Color while creation.
	/// </summary>
	private Color healthColor;
	/// <summary>
	/// Fire button.
	/// </summary>
	public GameObject fireBTN;
	/// <summary>
	/// Zoom button.
	/// </summary>
	public GameObject zoomBTN;
	/// <summary>
	/// hand Screen UI
	/// </summary>
	public GameObject handScreen;

	/// <summary>
	/// Tutorial windows, text panel and "Prev"/"Next" buttons.
	/// </summary>
	public List<GameObject> buttons;

	/// <summary>
	/// Texts for tutorial description.
	/// </summary>
	private string[] _texts = {
		"THIS IS DAN. KEEP HIM AWAY FROM \nZOMBIES AS LONG AS YOU CAN.",			//0
		"HE MUST ACTIVATE ALL 3 BEACONS\nTO GET ONE OF 3 BONUS CRATES", 		//1
		"DESTROY BONUS CRATES\nTO RECEIVE BONUS",								//2
		"ZEUS\nWILL IMPALE ZOMBIES",											//3     
		"SMUSHBALL\nWILL HEAL HIS WOUNDS",										//4
		"WITH SLOWTIME\nYOU WILL SHOOT MORE PRECISELY",							//5	  
		"USE RADAR\nTO NAVIGATE",												//6
		"RUNNING MAKES DAN TIRED. HE WILL\nWALK THEN. WATCH HIS STAMINA.",	    //7	  
		"YOU AND ZOMBIES CAN HARM HIM.\nWATCH HIS HEALTH BAR.",					//8	
		"YOU CAN RELOAD YOUR WEAPON\nBY TAPPING HERE",							//9		
		"YOU CAN CHANGE YOUR WEAPON\nBY SWIPING OVER WEAPON ICON",				//10
		"SLIDE LEFT TO RIGHT OVER SCREEN\n TO TURN YOURSELF AROUND",			//11
		"AND FIRE AND AIM \nDOWN SIGHT HERE",									//12					
		"PLEASE WAIT\nWHILE ZOMBIES ARE SPAWNING..."							//13
		};

	void Start () {
		// InitDelay waits 0.01 s before it looks up the scene objects, but NexState runs at once.
		// Step 0 therefore only swaps panels and must not touch _CF, _crosses or _blinkers.
		StartCoroutine(InitDelay());
		NexState ();
	}

	public void StartTutor(){
		StartCoroutine(StartTutorial());
	}

	/// <summary>
	/// Takes components and sets timeScale to zero.
	/// Stores initial positions of the UI elements and hides the game controls.
	/// </summary>
	IEnumerator InitDelay(){
		// This wait runs on scaled time, so it must finish before timeScale is set to 0 at the end
		// of this coroutine.
		yield return new WaitForSeconds (0.01f);

		_CF = GameObject.Find ("CONTROL-FREAK");
        _CF.SetActive (false);
		_player = GameObject.FindGameObjectWithTag ("Player");
		_crosses = _player.GetComponent<vp_SimpleCrosshair> ();
		_crosses.enabled = false;

		UIGameResources.Instance.GameScreen.gameObject.SetActive (false);
		_signalBeacons = GameObject.FindGameObjectsWithTag ("BeaconMesh");
		_powerUpBox = GameObject.FindGameObjectWithTag ("PowerUpMesh");

		handPos = hand.GetComponent<RectTransform>().anchoredPosition;
		handScreenPos = handScreen.GetComponent<RectTransform>().anchoredPosition;
		UIacnhoredPosZoom = zoomBTN.GetComponent<RectTransform>().anchoredPosition;
		UIlocalScaleZoom = zoomBTN.GetComponent<RectTransform> ().localScale;

		fireBTN.SetActive (false);
		zoomBTN.SetActive (false);

		// Game time is frozen while the intro panels are shown. StartTutorial resumes it so
		// zombies can spawn.
		Time.timeScale = 0;
	}
		
	IEnumerator StartTutorial(){
		buttons [0].SetActive (false);

		Time.timeScale = 1;
		buttons[2].SetActive(true);
		// The last text is the "please wait" message shown while zombies spawn.
		buttons[2].transform.GetChild(0).gameObject.GetComponent<Text>().text = _texts[_texts.Length-1];
		// These waits use scaled time and rely on timeScale being 1 here. lookAtPlayer objects are
		// searched only after the first wait, so spawned beacons are included.
		yield return new WaitForSeconds (4);

		_blinkers = FindObjectsOfType<lookAtPlayer>();
		yield return new WaitForSeconds (3.3f);

		fireBTN.SetActive (true);
		zoomBTN.SetActive (true);
		// Time is frozen again for the guided steps. All blinking below uses unscaled time for
		// this reason.
		Time.timeScale = 0;

		energyColor = energy.GetComponent<Image> ().color;
		healthColor = health.GetComponent<Image> ().color;

		NexState ();

	}

	/// <summary>
	/// Out-of-range ids fall to the default case and change nothing, so _stateID stays at the last
	/// valid step.
	/// </summary>
	public void NexState(){
		SetState(_stateID + 1);
	}

	public void PrevState(){
		SetState(_stateID - 1);
	}

	/// <summary>
	/// Sets all the parameters according to the needs of every tutorial step.
	/// </summary>
	private void SetState(int state){
		switch (state) {
		case 0:
			ChangeUI (buttons [0],false,0);
			_stateID = state;
			break;

		case 1:
			ChangeUI (buttons [1],true,0);
			_stateID = state;

			// _CF, _crosses and _blinkers must already be set by InitDelay and StartTutorial
			// before step 1 is reached.
			_CF.SetActive (true);
			_crosses.enabled = true;
			UIGameResources.Instance.GameScreen.gameObject.SetActive (true);
			foreach (var blinker in _blinkers){
				blinker.blinking = true;
			}

			ResetSignalsColor ();

			// Setting this true stops any beacon or box blink left running when the user steps
			// back from step 2 or 3.
			_finishblinkBeacons = true;

			break;

		case 2:
			UIActivator (state-1, false);

			foreach (var blinker in _blinkers){
				blinker.blinking = false;
			}

			_powerUpBox.GetComponent<MeshRenderer> ().material.color = new Color (1f, 1f, 1f);

			blinkBeacons = true;

			_finishblinkBeacons = false;


			foreach(var go in ArrowAndFinger){go.SetActive(false);}
			ArrowAndFinger[0].SetActive(true);


			break;

		case 3:
			UIActivator (state-1, false);



			// This is set true and then false in the same call, so Update never sees true. It is
			// ResetSignalsColor and blinkBeacons = false that actually end the beacon blink.
			_finishblinkBeacons = true;

			ResetSignalsColor ();

			blinkBeacons = false;
			blinkBox = true;

			_finishblinkBeacons = false;

			foreach(var go in ArrowAndFinger){go.SetActive(false);}
			ArrowAndFinger[1].SetActive(true);

			break;



		case 4:

			UIActivator (state-1, true,goatBTN);

			_finishblinkBeacons = true;

			foreach(var go in ArrowAndFinger){go.SetActive(false);}
			// ArrowAndFinger indices do not follow the step order. The list must hold at least 11
			// entries, or the later steps will throw.
			ArrowAndFinger[5].SetActive(true);

			break;

		case 5:

			UIActivator (state-1, true,smushBTN);

			foreach(var go in ArrowAndFinger){go.SetActive(false);}
			ArrowAndFinger[6].SetActive(true);

			break;

		case 6:

			UIActivator (state-1, true,slowBTN);

			foreach(var go in ArrowAndFinger){go.SetActive(false);}
			ArrowAndFinger[7].SetActive(true);

			break;

		case 7:

			UIActivator (state-1, true,radar);

			foreach(var go in ArrowAndFinger){go.SetActive(false);}
			ArrowAndFinger[4].SetActive(true);

			break;




		// blink for energy and health icons
		case 8:

			UIActivator (state-1, true);
			_blinkedElement = energy;
			foreach(var go in ArrowAndFinger){go.SetActive(false);}
			ArrowAndFinger[2].SetActive(true);

			break;


		case 9:
			
			UIActivator (state-1, true);
			_blinkedElement = health;
			foreach(var go in ArrowAndFinger){go.SetActive(false);}
			ArrowAndFinger[3].SetActive(true);

			break;

		case 10:

			UIActivator (state-1, true,weapon);

			_animateHand = false;
			hand.SetActive (false);
			foreach(var go in ArrowAndFinger){go.SetActive(false);}
			ArrowAndFinger[10].SetActive(true);

			break;

		case 11:

			UIActivator (state-1, false);
			_animatedTime = 0;
			hand.GetComponent<RectTransform>().anchoredPosition =  handPos;
			hand.SetActive (true);
			handScreen.SetActive (false);
			_animateHand = true;
			_animateScreenHand = false;
			foreach(var go in ArrowAndFinger){go.SetActive(false);}

			break;

		case 12:

			UIActivator (state-1, false);
			_animatedTime = 0;
			hand.SetActive (false);
			handScreen.GetComponent<RectTransform>().anchoredPosition =  handScreenPos;
			handScreen.SetActive (true);
			_animateScreenHand = true;
			_animateHand = false;
			foreach(var go in ArrowAndFinger){go.SetActive(false);}
			break;

		case 13:

			UIActivator (state-1, true,fireBTN);
			_blinkedElement = fireBTN;
			_animateScreenHand = false;
			handScreen.SetActive (false);
			foreach(var go in ArrowAndFinger){go.SetActive(false);}
			ArrowAndFinger[8].SetActive(true);
			ArrowAndFinger[9].SetActive(true);

			break;



		case 14:

			hand.SetActive (false);
			ResetUIRect ();
			_animateHand = false;
			_blinkUIElement = false;
			hand.GetComponent<RectTransform>().anchoredPosition =  handPos;
			ChangeUI (buttons [5],false, state-1);
			// The tutorial ends paused. ContinueBTN sets timeScale back to 1 before it hands over.
			Time.timeScale = 0;
			_crosses.enabled = false;
			foreach(var go in ArrowAndFinger){go.SetActive(false);}

			break;

		default:
			break;
		}
	}

	/// <summary>
	/// Shows the text, "next" and "previous" buttons and enables blinking of the UI element.
	/// note: Blinking is meant for UI elements only but not to the beacons and box.
	/// param: state - identifier of tutorial step
	///        isBlinkUI - determines if blinking is working for current UI element or not
	///        UIelement - the UI element of which parameters are meant to be stored and which becomes the blinking one. By default it's null, then the blinking element is not changed.
	/// </summary>
	public void UIActivator(int state, bool isBlinkUI, GameObject UIelement = null){

		ChangeUI (buttons [3],true, state);
		buttons [4].SetActive (true);
		// The previous blinked element is restored before the stored rect is overwritten below.
		// Reversing these two steps would leave that element permanently scaled or offset.
		ResetUIRect ();
		// This sets _stateID to the step that called it, because callers pass state-1. That index
		// is also used to pick the hint text.
		_stateID = state + 1;
		_blinkUIElement = isBlinkUI;
		// Every new step starts its blink or hand animation in the "in" phase. _inc and _start are
		// shared by all the blink and hand animations.
		_inc = true;

		// When no element is passed, _blinkedElement keeps the previous value. Steps 8 and 9
		// therefore assign energy or health directly after this call.
		if (UIelement) {
			UIacnhoredPos = UIelement.GetComponent<RectTransform> ().anchoredPosition;
			UIlocalScale = UIelement.GetComponent<RectTransform> ().localScale;
			_blinkedElement = UIelement;
		}
	}


	/// <summary>
	/// Resets the signal beacons color.
	/// </summary>
	public void ResetSignalsColor(){
		foreach (var beacon in _signalBeacons) {
			// Child meshes named "Mesh" get a material swap. All other beacon meshes only get a
			// tint.
			if (beacon.name == "Mesh") {
				beacon.GetComponent<MeshRenderer> ().material = signalBeacon [0];
				beacon.GetComponent<MeshRenderer> ().material.color = new Color (1f, 1f, 1f);
			} else {
				beacon.GetComponent<MeshRenderer> ().material.color = beaconColor;
			}
				
		}
	}

	/// <summary>
	/// Changes the window with a text description. If bool "withText" is true, the text activates.
	/// </summary>
	private void ChangeUI(GameObject onGO, bool withText, int textID){
		foreach (var go in buttons) {go.SetActive (false);}
		onGO.SetActive (true);

		if (withText) {
			buttons[2].SetActive(true);
			buttons[2].transform.GetChild(0).gameObject.GetComponent<Text>().text = _texts[textID];
		}
	}


	public void ContinueBTN(){
		Time.timeScale = 1;

		// Add throws if the key already exists, for example when the tutorial is replayed. The
		// empty catch ignores that, but it also skips adding key 1 whenever adding key 0 fails.
		try {
			PlayerDataManager.Instance.LevelsTime.Add (0, 0);
			PlayerDataManager.Instance.LevelsTime.Add (1, 0);
		} catch {
			
		}

		GameStateManager stateManager = GameStateManager.Instance;

		// The ChangeLevel request takes priority over the Options request. Each flag is cleared
		// once it has been handled.
		if (stateManager.CangeLevel) {
			stateManager.ChangeState (GameStateManager.GameState.ChangeLevel);
			stateManager.CangeLevel = false;
		} else if (stateManager.Options) {
			stateManager.ChangeState (GameStateManager.GameState.Options);
			stateManager.Options = false;
		} else {
			stateManager.ChangeState (GameStateManager.GameState.Game, "Level" + PlayerDataManager.Instance.MenuNum);
		}

	}
	/// <summary>
	/// Touch controls root object.
	/// </summary>
	private GameObject _CF;

	/// <summary>
	/// The crosshairs.
	/// </summary>
	vp_SimpleCrosshair _crosses;

	/// <summary>
	/// Current signal beacon scripts components
	/// </summary>
	lookAtPlayer [] _blinkers;

	/// <summary>
	/// Player game object.
	/// </summary>
	GameObject _player;


	/// <summary>
	/// Runs the blinking of beacons, box and UI elements and the hand animations.
	/// </summary>
	private void Update(){

		if (blinkBeacons) {
			if (!_finishblinkBeacons) { 
				Blinking (true);
			} else {
				blinkBeacons = false;
				_inc = true;
			}	
		}

		if (blinkBox) {
			if (!_finishblinkBeacons) { 
				Blinking (false);
			} else {
				_powerUpBox.GetComponent<MeshRenderer> ().material.color = new Color (1f, 1f, 1f);
				blinkBox = false;
				_inc = true;
			}	
		}

		// UI elements blinking. blinkedElement assigns
		if (_blinkUIElement) {
			if (!_finishblinkUI) { 
				ChangeUISize(_blinkedElement);
			} else {
				_blinkUIElement = false;
				_inc = true;
			}	
		}

		if (_animateHand) {
			AnimateHand (false);
		}

		if (_animateScreenHand) {
			AnimateHand (true);
		}
	}

	/// <summary>
	/// Resets the UI rect without re-creationg them. Potentially would use while tutorial run a few times.
	/// By default, "scale" and "position" of elements is choosing. For specific reason elements are set "Color". 
	/// </summary>
	public void ResetUIRect(){
		// Scaled elements get their stored position and scale back. Energy and health only changed
		// colour, so only their colour is restored. The zoom button is reset together with the
		// fire button because blinking the fire button also moves the zoom button.
		if (_blinkedElement && _blinkedElement != energy && _blinkedElement != health) {
			_blinkedElement.GetComponent<RectTransform> ().anchoredPosition = UIacnhoredPos;
			_blinkedElement.GetComponent<RectTransform> ().localScale = UIlocalScale;
			if (_blinkedElement == fireBTN) {
				zoomBTN.GetComponent<RectTransform> ().anchoredPosition = UIacnhoredPosZoom;
				zoomBTN.GetComponent<RectTransform> ().localScale = UIlocalScaleZoom;
			}
		} else if (_blinkedElement == energy) {
			energy.GetComponent<Image>().color = energyColor;
		} else if (_blinkedElement == health) {
			health.GetComponent<Image>().color = healthColor;
		}
	}


	/// <summary>
	/// Blinking for Beacons or Box. 
	/// param: isBeacons - determine what must blink (true-Beacons, false-Box)
	/// </summary>
	public void Blinking(bool isBeacons){
		// Toggles at most once every 0.25 s of unscaled time, so beacons and the box keep blinking
		// while Time.timeScale is 0 during the paused tutorial steps.
		if (Time.unscaledTime > _start+0.25f) {
			if (_inc) {
				if (isBeacons) {
					foreach (var beacon in _signalBeacons) {
						if (beacon.name == "Mesh") {
							beacon.GetComponent<MeshRenderer> ().material = signalBeacon [0];
							beacon.GetComponent<MeshRenderer> ().material.color = new Color (1f, 1f, 1f);
						} else {
							beacon.GetComponent<MeshRenderer> ().material.color = beaconColor;
						}
					}
				} else { _powerUpBox.GetComponent<MeshRenderer> ().material.color = new Color (1f, 1f, 1f);}
				_inc = false;
				_start = Time.unscaledTime;
			} else {
				if (isBeacons) {
					foreach (var beacon in _signalBeacons) {
						if (beacon.name == "Mesh") {
							beacon.GetComponent<MeshRenderer> ().material = signalBeacon [1];
							beacon.GetComponent<MeshRenderer> ().material.color = new Color (1f, 1f, 1f);
						} else {
							beacon.GetComponent<MeshRenderer> ().material.color = beaconColor1;
						}
					}
				} else { _powerUpBox.GetComponent<MeshRenderer> ().material.color = new Color (0.5f, 0.5f, 0.5f);}			
				_inc = true;
				_start = Time.unscaledTime;
			}	
		}
	}

	/// <summary>
	/// Change UI elements size. 
	/// param: go - the current UI element
	/// </summary>
	public void ChangeUISize(GameObject go){
		// Each "in" phase grows or shifts the element and the next "out" phase undoes the same
		// amount, so after an even number of toggles the rect is back where it started.
		// ResetUIRect restores the stored values for the case where a step is left mid-blink.
		if (Time.unscaledTime > _start+0.25f) {
			if (_inc) {
				if (_blinkedElement == weapon) {
					go.GetComponent<RectTransform> ().localScale = go.GetComponent<RectTransform> ().localScale + new Vector3 (0.1f, 0.1f);
					go.GetComponent<RectTransform>().anchoredPosition = go.GetComponent<RectTransform>().anchoredPosition + new Vector2 (20, 0);

				} else if (_blinkedElement == energy || _blinkedElement == health){
					// Energy and health blink by colour (half-transparent white) rather than by
					// scale. Their original colours are stored in StartTutorial and put back in
					// the "out" phase.
					go.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
				} else if (_blinkedElement == fireBTN){
					go.GetComponent<RectTransform> ().localScale = go.GetComponent<RectTransform> ().localScale + new Vector3 (0.07f, 0.07f);
					go.GetComponent<RectTransform>().anchoredPosition = go.GetComponent<RectTransform>().anchoredPosition + new Vector2 (12, -12);

					// While the fire button grows, the zoom button shrinks by 0.1 and moves by
					// (-10, 10), which keeps the two neighbouring buttons from overlapping. The
					// "out" branch reverses both.
					zoomBTN.GetComponent<RectTransform> ().localScale = zoomBTN.GetComponent<RectTransform> ().localScale - new Vector3 (0.1f, 0.1f);
					zoomBTN.GetComponent<RectTransform>().anchoredPosition = zoomBTN.GetComponent<RectTransform>().anchoredPosition - new Vector2 (10, -10);
				}
				else if (_blinkedElement != radar) {
					go.GetComponent<RectTransform> ().localScale = go.GetComponent<RectTransform> ().localScale + new Vector3 (0.15f, 0.15f);
					go.GetComponent<RectTransform>().anchoredPosition = go.GetComponent<RectTransform>().anchoredPosition + new Vector2 (-10, 10);

				} else {
					go.GetComponent<RectTransform> ().localScale = go.GetComponent<RectTransform> ().localScale + new Vector3 (0.05f, 0.05f);
					go.GetComponent<RectTransform>().anchoredPosition = go.GetComponent<RectTransform>().anchoredPosition + new Vector2 (10, 20);
				}
				_inc = false;
				_start = Time.unscaledTime;
			} else {
				if (_blinkedElement == weapon) {
					go.GetComponent<RectTransform> ().localScale = go.GetComponent<RectTransform> ().localScale - new Vector3 (0.1f, 0.1f);
					go.GetComponent<RectTransform>().anchoredPosition = go.GetComponent<RectTransform>().anchoredPosition - new Vector2 (20, 0);

				}  else if (_blinkedElement == energy){
					go.GetComponent<Image>().color = energyColor;
				} else if (_blinkedElement == health){
					go.GetComponent<Image>().color = healthColor;
				} else if (_blinkedElement == fireBTN){
					go.GetComponent<RectTransform> ().localScale = go.GetComponent<RectTransform> ().localScale - new Vector3 (0.07f, 0.07f);
					go.GetComponent<RectTransform>().anchoredPosition = go.GetComponent<RectTransform>().anchoredPosition - new Vector2 (12, -12);
					zoomBTN.GetComponent<RectTransform> ().localScale = zoomBTN.GetComponent<RectTransform> ().localScale + new Vector3 (0.1f, 0.1f);
					zoomBTN.GetComponent<RectTransform>().anchoredPosition = zoomBTN.GetComponent<RectTransform>().anchoredPosition + new Vector2 (10, -10);
				} else if (_blinkedElement != radar) {
					go.GetComponent<RectTransform> ().localScale = go.GetComponent<RectTransform> ().localScale - new Vector3 (0.15f, 0.15f);
					go.GetComponent<RectTransform>().anchoredPosition = go.GetComponent<RectTransform>().anchoredPosition - new Vector2 (-10, 10);

				} else {
					go.GetComponent<RectTransform> ().localScale = go.GetComponent<RectTransform> ().localScale - new Vector3 (0.05f, 0.05f);
					go.GetComponent<RectTransform>().anchoredPosition = go.GetComponent<RectTransform>().anchoredPosition - new Vector2 (10, 20);
				}
				_inc = true;
				_start = Time.unscaledTime;
			}	
		}
	}
	public void AnimateHand(bool isScreenHand){

		// yStep is 0 for the weapon hand, so only the screen hand drifts vertically.
		float animationTime = 40, imageSpeed = 5, yStep= 0;
		GameObject handGO = hand;
		if (isScreenHand) {
			animationTime = 75;
			imageSpeed = 10;
			handGO = handScreen;
			yStep = 1;
		}
		// The hand moves one step per tick, at most every 0.01 s. For example, the weapon hand
		// moves right 5 units per tick for 41 ticks (about 205 units), then returns the same way.
		// The screen hand moves (10, 1) per tick for 76 ticks.
		if (Time.unscaledTime > _start+0.01f) {
			if (_inc) {
				handGO.GetComponent<RectTransform> ().anchoredPosition += new Vector2 (imageSpeed, yStep);
				_animatedTime++;
				if (_animatedTime > animationTime) {
					_inc = false;
				}
				_start = Time.unscaledTime;
			} else {
				handGO.GetComponent<RectTransform> ().anchoredPosition -= new Vector2 (imageSpeed, yStep);
				_animatedTime--;
				if (_animatedTime < 1) {
					_inc = true;
				}

				_start = Time.unscaledTime;
			}	
		}

	}

}
