using UnityEngine;

/// <summary>
/// Spawns the companion at a random child point and turns the player to face it.
/// </summary>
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
            // The same index is used for the position, the rotation and the player's LookAt.
            _randChild = Random.Range(0, gameObject.transform.childCount);
            var inst = Instantiate(UIGameResources.Instance.Guy, gameObject.transform.GetChild(_randChild).position, gameObject.transform.GetChild(_randChild).rotation) as GameObject;
            var trInst = Player.transform;
            UIGameResources.Instance.Human = inst;
            UIGameResources.Instance.HumanFreandlyFire = inst.GetComponent<FreandlyFire>();
            trInst.LookAt(gameObject.transform.GetChild(_randChild).position);
            // The player and its camera and controller are enabled only here; with no spawn points
            // they stay as they were.
            trInst.gameObject.SetActive(true);
            trInst.FindChild("FPSCamera").GetComponent<vp_FPCamera>().enabled = true;
            trInst.GetComponent<vp_FPController>().enabled = true;
        }
        else { Debug.Log("Point Spawn Null"); }
    }

    void Update()
    {
    }
}
