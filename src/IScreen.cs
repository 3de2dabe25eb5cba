/// <summary>
/// A screen UIStateManager shows: it is told the state it was opened from and says whether the
/// player stats bar goes with it.
/// </summary>
public interface IScreen
{
    bool IsNeedToShowPlayerStats { get; set; }

    void SetPreviousUiState(UIStateManager.UIState prevState);
}
