/*
 * Handles the add-wave button. Each click makes the wave panel 85 units taller and spawns a new
 * wave entry plus a new add-wave button under this button's parent. It labels the entry with this
 * button's number, gives the new button the next number, then destroys this one.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddNewWave : MonoBehaviour
{
    public int numWave;

    // Use this for initialization
    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(() => { OnButtonClick(); });
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnButtonClick()
    {

        UIGameResources.Instance.WavePanelUI.GetComponent<RectTransform>().sizeDelta += new Vector2(0, 85);

        var newWave = Instantiate(UIGameResources.Instance.NewWaveUI);
        newWave.transform.parent = gameObject.transform.transform.parent;

        // Created after the wave entry, so it becomes the last sibling and sits below that entry.
        var addWaveButton = Instantiate(UIGameResources.Instance.AddWaveUI);
        addWaveButton.transform.parent = gameObject.transform.transform.parent;
        addWaveButton.GetComponent<AddNewWave>().numWave = numWave + 1;


        newWave.transform.FindChild("NumberWave").GetComponent<Text>().text = numWave.ToString();
        Destroy(gameObject);
    }
}
