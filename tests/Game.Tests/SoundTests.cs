/*
 * Checks the options screen through its step buttons and the click sound through simulated
 * touches. Step presses the button for one step of a setting's slider (Step0 to Step3 here). The
 * first test reads the values back after a quit and restart, to show that they were stored.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class SoundTests : World
{
	static void Step(string setting, int quarter)
	{
		Transform slider = UIResources.Instance.Options.transform.Find(setting + "/Slider");
		slider.Find("Back/Step" + quarter).GetComponent<Button>().onClick.Invoke();
	}

	[Fact]
	public void SlidersSetTheVolumesAndSensitivityAndTheyOutliveARestart()
	{
		StartToMenu();
		ShopUi.Menu("Options_Btn");
		// Music Step1 stores 0.25, while the playing source gets 0.25 × 0.8 = 0.2. Sound Step2
		// gives 0.5, SFX Step0 mutes, and sensitivity Step3 gives 0.75.
		Step("Music", 1);
		Step("Sound", 2);
		Step("SFX", 0);
		Step("SENSITIVITY", 3);
		MainAudioManager audio = MainAudioManager.Instance;
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("volumeMusic"));
		Assert.Equal(0.2f, audio.backSource.volume, 3);
		Assert.Equal(0.5f, audio.volumeSound);
		Assert.Equal(0f, audio.volumeSFX);
		Assert.Equal(0.75f, PlayerDataManager.Instance.Sencitivity);
		Transform sfx = UIResources.Instance.Options.transform.Find("SFX/Slider");
		// At zero, the SFX slider hides its first part and turns its dynamic image red.
		Assert.False(sfx.Find("Part1").gameObject.activeSelf);
		Assert.Equal(Color.red, sfx.GetComponent<SoundSliders>().dynamic.color);
		Quit();

		StartToMenu();
		// After the restart, music comes back as the stored 0.25 scaled by 0.8, and the background
		// source is playing _backClip.
		Assert.Equal(0.25f * 0.8f, MainAudioManager.Instance.volumeMusic, 3);
		Assert.Equal(0.5f, MainAudioManager.Instance.volumeSound);
		Assert.Equal(0.75f, PlayerDataManager.Instance.Sencitivity);
		Assert.True(MainAudioManager.Instance.backSource.isPlaying);
		Assert.Equal(MainAudioManager.Instance._backClip, MainAudioManager.Instance.backSource.clip);
		ShopUi.Menu("Options_Btn");
		// With music at 0.25, the slider shows its first part but not its second.
		Assert.True(UIResources.Instance.Options.transform.Find("Music/Slider/Part1").gameObject.activeSelf);
		Assert.False(UIResources.Instance.Options.transform.Find("Music/Slider/Part2").gameObject.activeSelf);
	}

	[Fact]
	public void ATapOnAButtonPlaysTheClickSoundOutsideTheGame()
	{
		StartToMenu();
		EventSystem.current.SetSelectedGameObject(UIResources.Instance.MainMenuScreenPrefab.transform.Find("Play_Btn").gameObject);
		// The test selects Play, then touches down and up 10 px apart over two frames and clears
		// the touches. The click source must then hold the Click clip at the sound volume.
		Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(100, 100) } };
		Engine.RunFrame(0.05f);
		Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(110, 100) } };
		Engine.RunFrame(0.05f);
		Input.touches = new Touch[0];
		AudioSource click = MainAudioManager.Instance.clickSource;
		Assert.Equal("Click", click.clip.name);
		Assert.Equal(MainAudioManager.Instance.volumeSound, click.volume);
		Assert.Empty(Engine.Exceptions);
	}
}
