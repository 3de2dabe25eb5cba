using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The first CountSpecialBonuses children keep their state and the rest are hidden. BonusesInReserv
/// ends up holding only the children that are inactive.
/// </summary>
public class SpecialBonusesManager : MonoBehaviour
{
    public int CountSpecialBonuses = 3;
    public List<GameObject> BonusesInReserv=new List<GameObject>();
    
    void Start()
    {
        for (int i = 0; i < gameObject.transform.childCount;i++)
        {
            BonusesInReserv.Add(gameObject.transform.GetChild(i).gameObject);
        }
        StartCoroutine(waitToTimeSpan());
    }

    IEnumerator waitToTimeSpan()
    {
        // Runs at once in Start, so the reserve is settled before an expired offer draws from it.
        var childNumber = 0;
		for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            childNumber++;
            // With CountSpecialBonuses 3, the children at index 3 and above are deactivated.
            if (childNumber >= CountSpecialBonuses+1)
            {
                gameObject.transform.GetChild(i).gameObject.SetActive(false);
            }

            // The check runs after the hiding, so just-hidden children stay in the list.
            if (gameObject.transform.GetChild(i).gameObject.activeSelf)
            {
                BonusesInReserv.Remove(gameObject.transform.GetChild(i).gameObject);
            }
        }
        yield break;
    }

    // Update is called once per frame
    void Update()
    {

    }


}
