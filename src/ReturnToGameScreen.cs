/*
 * A screen that attaches two button click handlers when enabled and removes them when disabled, so
 * enabling it again never stacks listeners. It reports that player stats should be hidden and
 * stores the previous UI state handed to it.
 */
using UnityEngine;

public class ReturnToGameScreen : MonoBehaviour, IScreen
{
    public GameObject PayAmountText;
    public GameObject TimeToReturnText;
    public GameObject NoChanceButton;
    public GameObject SacrificeButton;
    [HideInInspector]
    public UIStateManager.UIState PreviousState;

    /// <summary>
    /// Always false, and the setter discards any assignment.
    /// </summary>
    public bool IsNeedToShowPlayerStats { get { return false; } set { } }

    void OnEnable()
    {
        NoChanceButton.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(NoChanceButtonClicked);

        SacrificeButton.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(SacrificeButtonClicked);
    }

    void OnDisable()
    {
        NoChanceButton.GetComponent<UnityEngine.UI.Button>().onClick.RemoveListener(NoChanceButtonClicked);

        SacrificeButton.GetComponent<UnityEngine.UI.Button>().onClick.RemoveListener(SacrificeButtonClicked);
    }

    private void NoChanceButtonClicked()
    {

    }

    private void SacrificeButtonClicked()
    {

    }

    public void SetPreviousUiState(UIStateManager.UIState prevState)
    {
        this.PreviousState = prevState;
    }
}
