/*
 * During Awake, picks a random child of this object as the spawn point and instantiates the Guy
 * prefab there. It stores the new object and its FreandlyFire in UIGameResources. It then turns
 * Player toward that point, activates it, and enables its FPSCamera and controller components.
 * With no children it only logs a message.
 */
using UnityEngine;

public class GaySpowner: MonoBehaviour
{
    public GameObject Player;
    int _randChild;

    private void Awake()
    {
        SpownGay();
    }

    void Start ()
	{
    }

    void SpownGay()
    {
        if (gameObject.transform.childCount > 0)
        {
            // Integer Random.Range excludes its maximum, so the index is always a valid child.
            _randChild = Random.Range(0, gameObject.transform.childCount);
            var guy = Instantiate(UIGameResources.Instance.Guy, gameObject.transform.GetChild(_randChild).position, gameObject.transform.GetChild(_randChild).rotation);
            var playerTransform = Player.transform;
            UIGameResources.Instance.Human = guy;
            UIGameResources.Instance.HumanFreandlyFire = guy.GetComponent<FreandlyFire>();
            playerTransform.LookAt(gameObject.transform.GetChild(_randChild).position);
            playerTransform.gameObject.SetActive(true);
            playerTransform.FindChild("FPSCamera").GetComponent<vp_FPCamera>().enabled = true;
            playerTransform.GetComponent<vp_FPController>().enabled = true;
        }
        else { Debug.Log("Point Spawn Null"); }
    }

    void Update()
    {
    }
}
