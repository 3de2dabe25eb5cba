using UnityEngine;

/// <summary>
/// The level choice. Each level button (TimerForButton) starts its level the way the game over
/// screen's restart does: with at least 10 energy the level is loaded, otherwise the main menu is
/// shown.
/// </summary>
public class LevelSelectScreen : MonoBehaviour, IScreen
{
    [HideInInspector]
    public UIStateManager.UIState PreviousState;

    public bool IsNeedToShowPlayerStats { get { return true; } set { } }

    public void SetPreviousUiState(UIStateManager.UIState prevState)
    {
        PreviousState = prevState;
    }

    /// <summary>
    /// level is the menu number of the level; it names the scene, so 1 loads "Level1".
    /// </summary>
    public void Level1ButtonClicked(int level)
    {
        PlayerStatsBehaviour.Instance.GetCurrParam();
        if (PlayerDataManager.Instance.Energy >= 10)
        {
            // The adrenaline cycle is counted as in GameOverScreen's restart.
            if (PlayerDataManager.Instance.CounterOfPlayedGameToAdrenaline > 5)
            {
                PlayerDataManager.Instance.CounterOfPlayedGameToAdrenaline = 0;
                PlayerDataManager.Instance.AdrenalineShot = false;
            }
            PlayerDataManager.Instance.CounterOfPlayedGameToAdrenaline++;
            PlayerDataManager.Instance.CounterOfPlayedGame++;
            PlayerDataManager.Instance.MenuNum = level;
            GameStateManager.Instance.ChangeState(GameStateManager.GameState.Game, "Level" + level);
        }
        else
        {
            GameStateManager.Instance.StateMainMenu();
        }
    }
}
