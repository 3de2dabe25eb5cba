using System;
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

	[Fact]
	public void PauseThenPauseResumes()
	{
		StartToMenu();
		GameManager.Instance.Pause();
		Assert.Equal(0, Time.timeScale);
		Assert.True(UIStateManager.Instance.paused);
		GameManager.Instance.Pause();
		Assert.Equal(1, Time.timeScale);
		Assert.False(UIStateManager.Instance.paused);
	}

	[Fact]
	public void ABeaconRaisesTheActionOnceItsActivationTimeHasPassed()
	{
		StartToMenu();
		int raised = 0;
		GameManager.Instance.SignalActivatedAction = () => raised++;
		var beacon = new GameObject("Beacon").AddComponent<ActivateSignals>();
		beacon.StartActivate();
		beacon.StartActivate();
		Engine.RunFrames(50, 0.05f);
		Assert.Equal(0, raised);
		Engine.RunFrames(20, 0.05f);
		Assert.Equal(1, raised);
		Assert.False(beacon.isActive);
	}

	[Fact]
	public void TheServersTimeReachesTheDailyBonus()
	{
		ActivityServer.ClockOffset = TimeSpan.FromHours(-3);
		StartToMenu();
		var clock = PlayerStatsBehaviour.Instance.GetComponent<GetRealDateTime>();
		Assert.True(GetRealDateTime.isGetTime);
		Assert.InRange((DateTime.Now.AddHours(-3) - clock.dateReal).TotalMinutes, -1, 1);
		Assert.True(PlayerDataManager.Instance.isDailyBonusReceived);
	}
}
