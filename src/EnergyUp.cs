/*
 * Small panel with two buttons wired in Start. Buying sets the text of EnergyBar's "Score" child
 * to "100%" and changes nothing else shown here, and the back button deactivates this panel's
 * GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyUp : MonoBehaviour
{
    public GameObject BuyEnergyButton;

    public GameObject BackToMenuButton;

    public GameObject EnergyBar;

    private void Start()
    {
        BuyEnergyButton.GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(BuyEnergyButtonClicked));
        BackToMenuButton.GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(BackToMenuButtonClicked));
    }

    private void BuyEnergyButtonClicked()
    {
        EnergyBar.transform.FindChild("Score").GetComponent<Text>().text = "100%";
    }

    private void BackToMenuButtonClicked()
    {
        base.gameObject.SetActive(false);
    }

    private void Update()
    {
    }
}
