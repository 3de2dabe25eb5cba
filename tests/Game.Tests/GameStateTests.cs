using UnityEngine;
using Xunit;
using GameState = GameStateManager.GameState;
using State = UIStateManager.UIState;

public class GameStateTests : World
{
	[Theory]
	[InlineData(GameState.ChangeLevel, State.ChangeLevel, "SelectLevel")]
	[InlineData(GameState.Options, State.Options, "Options")]
	[InlineData(GameState.Achievments, State.Achievements, "Achievements")]
	[InlineData(GameState.MainMenu, State.MainMenu, "MainMenu")]
	public void EachMenuStateOpensItsScreen(GameState state, State uiState, string screen)
	{
		StartToMenu();
		UIStateManager.Instance.ChangeState(State.Profile);
		GameStateManager.Instance.ChangeState(state);
		Engine.RunFrame(0.05f);
		Assert.Equal(state, GameStateManager.Instance.CurrentState);
		Assert.Equal(uiState, UIStateManager.Instance.CurrentState);
		Assert.True(GameObject.FindGameObjectWithTag("UIScreens").transform.Find(screen).gameObject.activeSelf);
		Assert.False(UIResources.Instance.ProfileScreenPrefab.activeSelf);
	}
}
