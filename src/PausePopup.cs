/*
 * Handles the pause menu buttons. Resume and main-menu listeners are added on enable and removed
 * on disable, so they don't pile up across openings. Resume toggles the game pause and records the
 * pause popup as hidden in the UI history. The three public handlers each record one popup, with
 * the given active state, under the current UI state.
 */
using UnityEngine;
using UnityEngine.UI;


public class PausePopup : MonoBehaviour
{


    public Button ResumeButton;


    public Button MainMenuButton;


    public GameObject OptionsPopUp;
    public GameObject PausePopUp;

    void OnEnable()
    {
        ResumeButton.onClick.AddListener(ResumeButtonHandler);
        MainMenuButton.onClick.AddListener(MainMenuHandler);
    }

    void OnDisable()
    {
        ResumeButton.onClick.RemoveListener(ResumeButtonHandler);
        MainMenuButton.onClick.RemoveListener(MainMenuHandler);
    }

    void ResumeButtonHandler()
    {
        GameManager.Instance.Pause();
        PauseBtnClick(false);
    }
    public void OptionsBtnClick(bool state)
    {
            UIStateManager.Instance.AddToHistory(new GameObject[] { OptionsPopUp }, new bool[] { state }, UIStateManager.Instance.CurrentState);
    }
    public void PauseBtnClick(bool state)
    {
            UIStateManager.Instance.AddToHistory(new GameObject[] { PausePopUp }, new bool[] { state }, UIStateManager.Instance.CurrentState);
    }
    public void RateUsBtnClick(bool state)
    {
            UIStateManager.Instance.AddToHistory(new GameObject[] { UIGameResources.Instance.RateUs }, new bool[] { state }, UIStateManager.Instance.CurrentState);
    }

    void MainMenuHandler()
    {
        // Listeners are dropped before the state switch, so they are gone even if this popup stays
        // enabled.
        ResumeButton.onClick.RemoveListener(ResumeButtonHandler);
        MainMenuButton.onClick.RemoveListener(MainMenuHandler);
        GameStateManager.Instance.StateMainMenu();
    }
}
