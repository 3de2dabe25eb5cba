/*
 * Turns a single touch swipe into first-person camera rotation. A touch that begins over the mask
 * layer, as seen from the UI camera, claims aiming. While that touch moves, its per-frame motion
 * is scaled by sensitivity and zoom state and added to the pitch and yaw captured when the swipe
 * started. Lifting the finger releases aiming.
 */
using UnityEngine;
using UnityEngine.UI;

public class MobileController : MonoBehaviour {
    [SerializeField]
    private vp_FPPlayerEventHandler FPPlayer;
    [SerializeField]
    private vp_FPCamera FPCamera;
	public vp_FPInput _input;
	private bool _zoomActive = false;
	private bool _isAiming = false;
	private float _aimHor;
	private float _aimVert;
	private WeaponController weaponController;
	public bool isFire;

	private int fingerId = -1;
	private bool _isStartedSwipe = false;
	private bool _isInited = false;
	private Vector2 _startPos;
	private Vector2 _endPos;
	private Vector2 aimDelta = Vector2.zero;
	private Vector2 oldDelta = Vector2.zero;
	float _sencitivity = 0.5f;
	public LayerMask mask;
	private Camera _UICam;

    void Start()
	{
		Cursor.visible = false;
		weaponController = UIGameResources.Instance.Player.GetComponent<WeaponController>();
		_UICam = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();
	}

    void Update()
	{
		if (GameStateManager.Instance.CurrentState != GameStateManager.GameState.Game)
			return;
		// A sensitivity of zero is replaced with 0.05, so swipes still turn the camera.
		if (PlayerDataManager.Instance.Sencitivity == 0)
		{
			_sencitivity = 0.05f;
		}
		else
		{
			_sencitivity = PlayerDataManager.Instance.Sencitivity;
		}
			
		// With no touches at all, aiming ownership is released, even if an Ended phase was missed,
		// so the next swipe captures the camera's angles afresh.
		if (Input.touchCount == 0)
		{
			_isInited = false;
			_isAiming = false;
			fingerId = -1;
		}
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began) {
				if (!_isInited && fingerId == -1) {
					Ray _ray = _UICam.ScreenPointToRay(touch.position);
					RaycastHit hit;
					if (Physics.Raycast(_ray, out hit, Mathf.Infinity, mask))
					{
						fingerId = touch.fingerId;
						_isInited = true;
					}
				}
			}
			
			if (touch.phase == TouchPhase.Moved)
			{
				if (_isInited && fingerId == touch.fingerId)
				{
					_endPos = touch.position;
					// _startPos holds this finger's position from the previous frame (set at the
					// end of the loop), so diff is the motion in this frame only.
					var diff = _endPos - _startPos;
					if (!_isAiming)
					{
						_isAiming = true;
						_aimHor = FPCamera.Pitch;
						_aimVert = FPCamera.Angle.y;
					}

					aimDelta = new Vector2(diff.x, -diff.y);
					aimDelta/=2.7f;
					aimDelta *= Mathf.Lerp(0.1f, 1f, 1f);
					if (!TouchControll._zoomActive)
					{
						aimDelta.x *= _sencitivity;
						aimDelta.y *= _sencitivity;
					}
					else if (weaponController.weaponState.name == "Rail_Gun_Rifle" || weaponController.weaponState.name == "Dragunov-SVU")
					{
						aimDelta.x /= 7+_sencitivity;
						aimDelta.y /= 4+_sencitivity;
					}
					else
					{
						aimDelta.x *= _sencitivity*0.7f;
						aimDelta.y *= _sencitivity*0.4f;
					}

					// The vertical swipe drives pitch and the horizontal swipe drives yaw, each at
					// half strength.
					_aimHor += aimDelta.y / 2;
					_aimVert += aimDelta.x / 2;
					FPCamera.Angle = new Vector2(0, _aimVert);
					FPCamera.Pitch = _aimHor;
				}
			}

			if (touch.phase == TouchPhase.Ended)
			{
				if (_isInited && fingerId == touch.fingerId)
				{
					_isInited = false;
					_isAiming = false;
					fingerId = -1;
				}
			}
			if (fingerId == touch.fingerId)
				_startPos = touch.position;
		}
    }
}
