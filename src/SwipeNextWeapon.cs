/*
 * Tracks one finger that begins on a collider in mask, raycast through the UI camera. Once that
 * finger moves more than ten pixels from its start it counts as a swipe, and releasing it asks the
 * player's WeaponController to swipe.
 */
using UnityEngine;

public class SwipeNextWeapon : MonoBehaviour {
    
    private float minSwipeDistY = 10f;
    private Vector2 startPos;
    public bool isInited;
    public bool enabledSwipe;
    public static SwipeNextWeapon Instance;
    public LayerMask mask;
    public Camera UICam;
    /// <summary>
    /// A value of -1 means no finger is tracked; other fingers are ignored until this resets.
    /// </summary>
    private int _fingerId = -1;

    void Awake () {
        Instance = this;
    }

    void OnEnable () {
        UICam = GameObject.FindGameObjectWithTag("UICamera").GetComponent <Camera>();
    }

	void Update ()
    {
		foreach (Touch touch in Input.touches) {
            // A new touch is ignored while a finger is tracked or a swipe is pending.
            if (touch.phase == TouchPhase.Began && !isInited && !enabledSwipe && _fingerId == -1) {
                Ray ray = UICam.ScreenPointToRay(touch.position);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, Mathf.Infinity, mask))
                {
                    _fingerId = touch.fingerId;
                    startPos = touch.position;
                    isInited = true; 
                }
            }

            if (touch.phase == TouchPhase.Moved && isInited && !enabledSwipe && _fingerId == touch.fingerId) {
                // This is straight-line distance, so movement in any direction counts.
                float swipeValue = Vector3.Distance(startPos, touch.position);
                if(swipeValue > minSwipeDistY){
                    enabledSwipe = true;
                }
            }

            // State resets on release of the tracked finger, or when the system cancels its touch;
            // only a release switches the weapon.
            if ((touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)  && isInited && _fingerId == touch.fingerId)  {
                if(enabledSwipe && touch.phase == TouchPhase.Ended) {
                    Tap();
                }
				isInited = false;
				enabledSwipe = false;
				_fingerId = -1;
            }
        }
    }

    public void Tap () {
		UIGameResources.Instance.Player.GetComponent <WeaponController> ().Swipe();
    }
}
