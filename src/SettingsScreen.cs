/*
 * A settings screen whose Back button returns to whichever UI state was last passed to
 * SetPreviousUiState, passing true to ChangeState.
 */
using UnityEngine;

public class SettingsScreen : MonoBehaviour, IScreen
{
    public GameObject BackButton;
  
    [HideInInspector]
    public UIStateManager.UIState PreviousState;

    public bool IsNeedToShowPlayerStats { get { return true; } set { } }

    void OnEnable()
    {
        BackButton.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(BackButtonClicked);
    }

    void OnDisable()
    {
        BackButton.GetComponent<UnityEngine.UI.Button>().onClick.RemoveListener(BackButtonClicked);      
    }

    private void BackButtonClicked()
    {
        // If SetPreviousUiState was never called, PreviousState still holds the enum's default
        // value.
        UIStateManager.Instance.ChangeState(this.PreviousState, true);      
    }

    public void SetPreviousUiState(UIStateManager.UIState prevState)
    {
        this.PreviousState = prevState;
    }
}
