/*
 * Builds small scenes by hand with Engine.BuildScene and checks single components in isolation.
 * These are the sharing popup's text, linked object, two-second auto hide and Escape; the loading
 * screen's progress text and target level; the special offers manager's split into shown and
 * reserve offers; and the quality level chosen from the graphics chip. The assembly attribute
 * turns off xUnit's parallel runs, so tests sharing static state such as Engine, SystemInfo and
 * singleton instances run one at a time.
 */
using GameSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SmokeTests : World
{
	[Fact]
	public void SharingPopupShowsTheNetworkAndHidesAfterTwoSeconds()
	{
		SharingInfoPanelPopup popup = null;
		GameObject coin = null;
		Engine.BuildScene(() =>
		{
			var go = GameObject.CreateUI("SharePopup");
			popup = go.AddComponent<SharingInfoPanelPopup>();
			popup.shareTextInfo = NewText("Info", go.transform);
			coin = new GameObject("Coin");
			coin.SetActive(false);
			// The coin starts inactive; a successful share must switch it on and a failed one must
			// switch it off.
			popup.objectsToDisable = new[] { coin };
			go.SetActive(false);
		});

		popup.Show(SharingInfoPanelPopup.SharingInfoType.SUCCESSFULL, SocialType.TWITTER);
		Assert.Equal("SHARE TO TWITTER SUCCESSFULL", popup.shareTextInfo.text);
		Assert.True(coin.activeSelf);
		// 30 frames of 0.05 s make 1.5 s, so the popup is still up; 15 more frames reach 2.25 s,
		// past two seconds, and by then it must have hidden itself.
		Engine.RunFrames(30, 0.05f);
		Assert.True(popup.gameObject.activeSelf);
		Engine.RunFrames(15, 0.05f);
		Assert.False(popup.gameObject.activeSelf);

		popup.Show(SharingInfoPanelPopup.SharingInfoType.FAILED, SocialType.FB);
		Assert.Equal("SHARE TO FACEBOOK FAILED", popup.shareTextInfo.text);
		Assert.False(coin.activeSelf);
		// Escape must close the popup within one frame, without waiting for the timer.
		Input.PressKey(KeyCode.Escape);
		Engine.RunFrame(0.05f);
		Assert.False(popup.gameObject.activeSelf);
	}

	[Fact]
	public void LoadingTextFollowsTheAsyncLoad()
	{
		LoadingScenes loading = null;
		string builtLevel = null;
		// The hook captures the level name the loader asks for, and it is cleared at the end so it
		// does not carry over into later tests.
		Engine.SceneBuilder = (index, name) => builtLevel = name;
		Engine.BuildScene(() =>
		{
			loading = new GameObject("Loading").AddComponent<LoadingScenes>();
			loading.procText = NewText("Proc");
		});
		Engine.RunFrame(0.05f);
		// The first frame shows 0% and the next shows 30%. RunUntil then allows up to 20 frames
		// for the load to ask for "DESERT DAN 30".
		Assert.Equal("Loading 0%", loading.procText.text);
		Engine.RunFrame(0.05f);
		Assert.Equal("Loading 30%", loading.procText.text);
		Engine.RunUntil(() => builtLevel != null, 20);
		Assert.Equal("DESERT DAN 30", builtLevel);
		Engine.SceneBuilder = null;
	}

	[Fact]
	public void SpecialPageKeepsTheFirstOffersAndHoldsTheRestInReserve()
	{
		SpecialBonusesManager manager = null;
		Engine.BuildScene(() =>
		{
			var page = new GameObject("Special");
			manager = page.AddComponent<SpecialBonusesManager>();
			// There are five children: the first three must stay active, and the last two, Offer3
			// and Offer4, must go to BonusesInReserv.
			for (int i = 0; i < 5; i++) new GameObject("Offer" + i).transform.SetParent(page.transform);
		});
		Engine.RunFrames(5, 0.05f);
		Assert.True(manager.transform.GetChild(2).gameObject.activeSelf);
		Assert.False(manager.transform.GetChild(3).gameObject.activeSelf);
		Assert.Equal(new[] { "Offer3", "Offer4" }, manager.BonusesInReserv.ConvertAll(g => g.name).ToArray());
	}

	[Theory]
	[InlineData("Mali-T760 MP8", 2048, 1)]
	[InlineData("Adreno 530", 2048, 0)]
	[InlineData("Adreno 305", 256, 1)]
	public void QualityLevelFollowsTheGraphicsChip(string chip, int memory, int level)
	{
		SystemInfo.graphicsDeviceName = chip;
		SystemInfo.graphicsMemorySize = memory;
		// The singleton is cleared and the level set to 3, so each row has a new controller choose
		// the level from scratch. A Mali chip gives level 1 and sets IsMaliGPU, an Adreno 530 with
		// 2048 MB gives 0, and an Adreno 305 with 256 MB also gives 1.
		ShadowsController.Instance = null;
		QualitySettings.SetQualityLevel(3);
		Engine.BuildScene(() => new GameObject("Shadows").AddComponent<ShadowsController>());
		Assert.Equal(level, QualitySettings.GetQualityLevel());
		Assert.Equal(level == 1, ShadowsController.IsMaliGPU);
	}
}
