/*
 * Drives a menu character's idle show: a cycle of randomly chosen animations, each with a prop
 * (Poker or Gun) shown or hidden to match, and a walk along Points while the NavMeshAgent is
 * enabled. Update counts _timer up to timer, and when it gets there nextAnim plays the pending
 * animState and RandAnim picks the following one. One second after each switch, ActiveAnim's
 * coroutine replaces timer with the length of the clip. The walk goes to Points[1], then back to
 * Points[0], where the resting position is saved and the next switch is forced. Clicks and
 * re-enables restart the cycle through EnableAnim.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuyMainMenu : MonoBehaviour {

    [SerializeField]
    private Animator anim;

	public GameObject Poker;
	public GameObject Gun;

    private enum enumAnim {
        tired,
        isRunning,
        idle,
        Pushups,
		WhithGun,
		IdleA,
		IdleB
    }

	private enumAnim animState =  enumAnim.idle;

    /// <summary>
    /// RandAnim draws from this pool, which leaves out tired, idle and isRunning, so after the
    /// first switch animState only holds these four.
    /// </summary>
    private List<enumAnim> listEnumAnim = new List<enumAnim> { enumAnim.Pushups, enumAnim.IdleA , enumAnim.IdleB ,enumAnim.WhithGun};

    Vector3 guyTransform;

    public List<Transform> Points = new List<Transform>();

    private float _timer;

    /// <summary>
    /// Seconds between switches; the idle case resets it to 6, and waitGetLengthAnim replaces it
    /// with the clip length.
    /// </summary>
    public float timer = 6f;
    private bool startAnim;

	void Start () {
        animState = enumAnim.idle;
        startAnim = true;
    }

    void OnEnable()
    {
        if (_ai.enabled)
        {
            anim.SetBool("isRunning", true);
            anim.SetBool("tired", false);
            anim.SetBool("idle", false);
            animState = enumAnim.isRunning;
        }
        // Unity calls OnEnable before Start on the first activation, so startAnim is still false
        // then and is only set; later re-enables stop the agent and replay the pending animation
        // at the saved spot.
        if (startAnim)
        {
            _ai.enabled = false;
            animState = enumAnim.idle;
            EnableAnim();
        }
        else
        {
            startAnim = true;
        }
    }

    void OnDisable()
    {
        if (Poker)
            Poker.SetActive(false);
        if(Gun)
            Gun.SetActive(false);
    }
	// Update is called once per frame
	void Update () {
        _timer += Time.deltaTime;
        // When the pending time has run out, the walk stops and the next animation starts. Setting
        // _timer above timer at the end of the walk makes this fire on the following frame.
        if (_timer >= timer)
        {
			_ai.enabled = false;
            nextAnim(animState);
            _timer = 0;
        }
        if (_ai.enabled)
        {
            if (!next)
            {
                // A Lerp by deltaTime*2 eases in: at 60 fps each frame covers about 3.3% of the
                // remaining gap, so the guy slows as it nears the point.
                this.gameObject.transform.localPosition = Vector3.Lerp(this.gameObject.transform.localPosition, Points[1].localPosition, Time.deltaTime * 2f);
                
                this.gameObject.transform.localRotation = Quaternion.Slerp(this.gameObject.transform.localRotation, Points[1].localRotation, Time.deltaTime * 2f);
            }
            // Points needs at least two entries; once the guy is within 1 unit of Points[1], next
            // stays true and the leg back to Points[0] begins.
            if (Vector3.Distance(Points[1].localPosition, this.gameObject.transform.localPosition) < 1)
            {
                next = true;
            }
            if (next)
            {
				this.gameObject.transform.localPosition = Vector3.Lerp(this.gameObject.transform.localPosition, Points[0].localPosition, Time.deltaTime * 2f);
                    this.gameObject.transform.localRotation = Quaternion.Slerp(this.gameObject.transform.localRotation, Points[0].localRotation, Time.deltaTime * 2f);
				// Inside 1 unit a second, faster step is applied in the same frame, so the last
				// stretch closes sooner.
				if (Vector3.Distance(Points[0].localPosition,this.gameObject.transform.localPosition) < 1) {
					
						this.gameObject.transform.localPosition = Vector3.Lerp (this.gameObject.transform.localPosition, Points [0].localPosition, Time.deltaTime * 3f);
						this.gameObject.transform.localRotation = Quaternion.Slerp (this.gameObject.transform.localRotation, Points [0].localRotation, Time.deltaTime * 3f);
				}
				
				// The stored position marks the walk as done; OnMouseDown and EnableAnim both
				// check for it.
				if (Vector3.Distance (Points [0].localPosition, this.gameObject.transform.localPosition) < 0.2f) {
					_postition = this.transform.localPosition;
					transform.localRotation = Quaternion.Euler (0,146,0);
					_timer = timer + 1f;
				}
            }
        }
    }

    Vector3 _postition;

    bool next;

	void OnMouseDown(){
        // Clicks are ignored during push-ups and until a resting position has been stored.
        if (!anim.GetBool("Pushups") && _postition != new Vector3(0f,0f, 0f))
        {
            EnableAnim();
        }

	}

    [SerializeField]
    NavMeshAgent _ai;

    void EnableAnim()
    {
        if (_postition != new Vector3(0f, 0f, 0f))
        {
            transform.localPosition = _postition;
        }
        transform.localRotation = Quaternion.Euler(0, 146, 0);
        nextAnim(animState);
        _timer = 0;
    }

	void nextAnim(enumAnim state){
        UIResources.Instance.ColliderBlock.SetActive(false);

        // Each case plays the state, sets the props and queues the next state; for the four pool
        // states the current one is excluded, so no animation repeats twice in a row.
        switch (state)
        {
            case enumAnim.tired:
                ActiveAnim(state);
                Gun.SetActive(false);
                Poker.SetActive(false);
                anim.SetBool("isRunning", false);
                anim.SetBool("tired", false);
                anim.SetBool("idle", true);
                animState = RandAnim(enumAnim.Pushups);
                break;
            case enumAnim.idle:
                ActiveAnim(state);
                Poker.SetActive(true);
                Gun.SetActive(false);
                animState = RandAnim(enumAnim.Pushups);
                timer = 6f;
                break;
            case enumAnim.Pushups:
                ActiveAnim(state);
                Poker.SetActive(false);
                Gun.SetActive(false);
                animState = RandAnim(enumAnim.Pushups);
                break;
            case enumAnim.IdleA:
                ActiveAnim(state);
                Poker.SetActive(true);
                Gun.SetActive(false);
                animState = RandAnim(enumAnim.IdleA);
                break;
            case enumAnim.IdleB:
                ActiveAnim(state);
                Poker.SetActive(false);
                Gun.SetActive(false);
                animState = RandAnim(enumAnim.IdleB);
                break;
            case enumAnim.WhithGun:
                ActiveAnim(state);
                Poker.SetActive(false);
                // The gun appears after 0.3 s, and only if WhithGun is still set at that moment.
                StartCoroutine(waitSetTrue());
                animState = RandAnim(enumAnim.WhithGun);
                break;
            default:
                break;
        }
    }

    IEnumerator waitSetTrue()
    {
        yield return new WaitForSeconds(0.3f);
        if (anim.GetBool("WhithGun"))
        {
            Gun.SetActive(true);
        }
        else
        {
            Gun.SetActive(false);
        }
    }
    void ActiveAnim(enumAnim nameAnim)
    {
        // Prop renderers are hidden first and shown again after a delay by TrueGameObject: 0.5 s
        // for Poker with IdleA or idle, 1 s for Gun with WhithGun.
        if (Poker.GetComponentInChildren<MeshRenderer>())
        {
            Poker.GetComponentInChildren<MeshRenderer>().enabled = false;
        }
        if (Gun.transform.GetChild(0).GetComponentInChildren<MeshRenderer>())
        {
            Gun.GetComponentInChildren<MeshRenderer>().enabled = false;
        }

        if (nameAnim == enumAnim.IdleA)
        {
            StartCoroutine(TrueGameObject(0.5f, Poker));

        }
        else if (nameAnim == enumAnim.idle)
        {
            StartCoroutine(TrueGameObject(0.5f, Poker));
        }
        else if (nameAnim == enumAnim.WhithGun)
        {
            StartCoroutine(TrueGameObject(1, Gun));
        }
        // All animator bools are cleared before the one named like the enum value is set, so the
        // enum names must match the Animator parameters.
        anim.SetBool("Pushups", false);
        anim.SetBool("isRunning", false);
        anim.SetBool("idle", false);
        anim.SetBool("tired", false);
        anim.SetBool("IdleA", false);
        anim.SetBool("IdleB", false);
        anim.SetBool("WhithGun", false);
        anim.SetBool(nameAnim.ToString(), true);
        StartCoroutine(waitGetLengthAnim());
    }

    IEnumerator TrueGameObject(float time, GameObject go)
    {
        yield return new WaitForSeconds(time);
        // This uses the first MeshRenderer found on the object or its children; if there is none,
        // it uses the first child's.
        if (go.GetComponentInChildren<MeshRenderer>())
        {
            go.GetComponentInChildren<MeshRenderer>().enabled = true;
        }
        else
        {
            go.transform.GetChild(0).GetComponentInChildren<MeshRenderer>().enabled = true;
        }
    }

    IEnumerator waitGetLengthAnim()
    {
        yield return new WaitForSeconds(1f);
        // The length of the state playing on layer 0 one second after the switch becomes the time
        // until the next switch; _timer was reset at the switch, so that time counts from then.
        timer = anim.GetCurrentAnimatorStateInfo(0).length;
    }

    enumAnim RandAnim(enumAnim excluded)
    {
        List<enumAnim> candidates = new List<enumAnim>();
        foreach (var item in listEnumAnim)
        {
            candidates.Add(item);
        }
        candidates.Remove(excluded);
        // Example: excluding IdleA leaves Pushups, IdleB and WhithGun, and Random.Range with ints
        // excludes the upper bound, giving an index from 0 to 2; excluding tired leaves all four.
        var rand = Random.Range(0, candidates.Count);
        return candidates[rand];
    }
}
