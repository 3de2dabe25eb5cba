/*
 * Tests the pause popup that the HUD opens in a level: the pause button, Escape, the options popup
 * and the return to the main menu. Each test starts level 1, pauses, and checks the time scale,
 * whether the popup is active and, where relevant, the saved data or the clock. The popup is
 * reached through the HUD's pause popup object.
 */
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PauseTests : LevelWorld
{
	static PausePopup Popup { get { return Hud.pausePopUp.GetComponent<PausePopup>(); } }

	[Fact]
	public void ThePauseButtonSavesAndPausesAndResumeGoesOnWithAClockThatLeftThePauseOut()
	{
		// With 60 energy the first shot takes 10, so the save made at pause must show 50.
		SavePlayer("\"Energy\":60");
		StartLevel();
		Fire(true);
		Engine.RunFrame(0.05f);
		Fire(false);
		Hud.pauseButton.onClick.Invoke();
		Assert.Contains("\"Energy\":50,", Saved("playerGameData.txt"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(Popup.gameObject.activeInHierarchy);
		Assert.True(UIStateManager.Instance.paused);

		// A real 1.2 s sleep plus frames while paused; a clock that still reads 00:00 after resume
		// shows that this time was not counted.
		Thread.Sleep(1200);
		Engine.RunFrames(5, 0.05f);
		Popup.ResumeButton.onClick.Invoke();
		Engine.RunFrames(2, 0.05f);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Popup.gameObject.activeInHierarchy);
		Assert.Equal("00:00", HudText("TimeAmountText"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void EscapeInAGamePausesAndResumes()
	{
		StartLevel();
		// PAUSE and RESUME leave no entries behind that the Escapes would undo instead.
		for (int i = 0; i < 2; i++)
		{
			Hud.pauseButton.onClick.Invoke();
			Popup.ResumeButton.onClick.Invoke();
			Engine.RunFrames(2, 0.05f);
		}
		// The first Escape pauses and the second resumes.
		Input.PressKey(KeyCode.Escape);
		Engine.RunFrame(0.05f);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Popup.gameObject.activeInHierarchy);
		Input.PressKey(KeyCode.Escape);
		Engine.RunFrame(0.05f);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Popup.gameObject.activeInHierarchy);
	}

	[Fact]
	public void OptionsFromThePauseSetTheSlidersAndEscapeOrBackReturnsToThePause()
	{
		StartLevel();
		Hud.pauseButton.onClick.Invoke();
		GameObject options = Popup.OptionsPopUp;
		Popup.transform.Find("Options_Btn").GetComponent<Button>().onClick.Invoke();
		Assert.True(options.activeInHierarchy);
		options.transform.Find("SENSITIVITY/Slider/Back/Step1").GetComponent<Button>().onClick.Invoke();
		options.transform.Find("Sound/Slider/Back/Step2").GetComponent<Button>().onClick.Invoke();
		Assert.Equal(0.25f, PlayerDataManager.Instance.Sencitivity);
		Assert.Equal(0.5f, MainAudioManager.Instance.volumeSound);
		// Escape closes only the options popup; the game stays paused until the later Escape at
		// the end of the test.
		Input.PressKey(KeyCode.Escape);
		Engine.RunFrame(0.05f);
		Assert.False(options.activeSelf);
		Popup.transform.Find("Options_Btn").GetComponent<Button>().onClick.Invoke();
		options.transform.Find("Back_Btn").GetComponent<Button>().onClick.Invoke();
		Engine.RunFrame(0.05f);
		Assert.False(options.activeSelf);
		Assert.True(Popup.gameObject.activeInHierarchy);
		Assert.Equal(0, Time.timeScale);
		Input.PressKey(KeyCode.Escape);
		Engine.RunFrame(0.05f);
		Assert.False(options.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void MainMenuFromThePauseGoesBackToTheMenuSceneFromWhereALevelStartsAgain()
	{
		StartLevel();
		Hud.pauseButton.onClick.Invoke();
		Popup.MainMenuButton.onClick.Invoke();
		// The menu scene may take up to 3000 frames to show.
		Assert.True(Engine.RunUntil(Program.MenuShown, 3000));
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		Assert.False(PlayerDataManager.Instance.isGameStarted);

		OpenLevel(4);
		Assert.Equal("Level4", Application.loadedLevelName);
		// The count is 2 because this is the second level started in this test.
		Assert.Equal(2, PlayerDataManager.Instance.CounterOfPlayedGame);
		// A hundred frames in level 4 give its scripts time to throw if they are going to.
		Engine.RunFrames(100, 0.05f);
		Assert.Empty(Engine.Exceptions);
	}
}
