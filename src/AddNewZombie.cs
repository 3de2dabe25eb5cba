/*
 * Handles the add-zombie button. A click creates a zombie entry next to this button's parent and
 * registers the entry's name and percent Text fields with the WaveResources three levels above it.
 * It then widens the row by 175 and spawns a fresh add button. After 0.1 s it scrolls to the end
 * and destroys the old button together with its parent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class AddNewZombie : MonoBehaviour {



    // Use this for initialization
    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(() => { OnButtonClick(); });
    }

    void OnButtonClick()
    {
        AddZombieAndChance();
        AddPrefs();
    }

    void AddZombieAndChance()
    {
        var newZombie = Instantiate(UIGameResources.Instance.NewZombieUI);
        newZombie.transform.parent = gameObject.transform.parent.gameObject.transform.parent;
        
        
        // The WaveResources is found three parents above the new entry, so the prefab nesting must
        // keep that depth. If it doesn't, GetComponent gives null here.
        newZombie.transform.parent.parent.parent.GetComponent<WaveResources>().NameZombies.Add(newZombie.transform.FindChild("NameZombieInputField").FindChild("Text").GetComponent<Text>());
        newZombie.transform.parent.parent.parent.GetComponent<WaveResources>().ChanceZombies.Add(newZombie.transform.FindChild("PercentInputField").FindChild("Text").GetComponent<Text>());
    }

    void AddPrefs()
    {
        gameObject.transform.parent.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta += new Vector2(175,0);
        var addZombieButton = Instantiate(UIGameResources.Instance.AddZombieUI);
        addZombieButton.transform.parent = gameObject.transform.parent.gameObject.transform.parent;
        // The coroutine runs on this object, and destroying its parent later also ends the
        // coroutine; nothing follows that Destroy.
        StartCoroutine(wait());
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(0.1f);
        // Scrollbar value 1 moves the view to the far end, where the new entry and button were
        // appended.
        gameObject.transform.parent.parent.parent.parent.FindChild("ScrollbarNewZombieUI").GetComponent<Scrollbar>().value = 1;
        Destroy(gameObject.transform.parent.gameObject);
    }
}
