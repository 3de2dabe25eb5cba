/*
 * Covers the helper tools. These are the wave editor built in a bare scene, DiskTools writing and
 * reading JSON under the DATA_PATH folder and text from its Resources/XML folder, and the
 * expansion file loader. Tests set DATA_PATH, and Dispose clears it before the base cleanup so it
 * does not reach later tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ToolsTests : World
{
	public override void Dispose()
	{
		Environment.SetEnvironmentVariable("DATA_PATH", null);
		base.Dispose();
	}

	static void Click(Transform button)
	{
		// Invokes the button and then runs one 0.05 s frame, so the click's results can be
		// asserted at once.
		button.GetComponent<Button>().onClick.Invoke();
		Engine.RunFrame(0.05f);
	}

	[Fact]
	public void WaveEditorAddsNumberedWavesAndZombieEntriesScrolledToTheEnd()
	{
		UIGameResources res = null;
		Engine.BuildScene(() =>
		{
			res = new GameObject("UIGameResources").AddComponent<UIGameResources>();
			res.Player = new GameObject("Player").transform;
			new GameObject("Signals");
			WaveEditor.Build(res, GameObject.CreateUI("Canvas").transform);
		});
		Transform panel = res.WavePanelUI.transform;
		Engine.RunFrame(0.05f);
		// The first click targets child 0 and the second targets child 1, because the add button
		// moves to the end each time. This leaves two waves numbered 1 and 2, then the add button
		// holding 3 as the next number. The panel grows by 85 per wave, so its height is 100 + 2 ×
		// 85 = 270.
		Click(panel.GetChild(0));
		Engine.RunFrame(0.05f);
		Click(panel.GetChild(1));
		Assert.Equal(new[] { "NewWaveUI(Clone)", "NewWaveUI(Clone)", "AddWaveUI(Clone)" }, panel.Cast<Transform>().Select(t => t.name).ToArray());
		Assert.Equal(new[] { "1", "2" }, panel.Cast<Transform>().Take(2).Select(t => t.Find("NumberWave").GetComponent<Text>().text).ToArray());
		Assert.Equal(3, panel.GetChild(2).GetComponent<AddNewWave>().numWave);
		Assert.Equal(100 + 2 * 85, ((RectTransform)panel).sizeDelta.y);

		Transform row = panel.GetChild(0), content = row.Find("ScrollNewZombieUI/Content");
		var wave = row.GetComponent<WaveResources>();
		// Right after a zombie is added, the original add entry is still there and the scrollbar
		// is at 0. After three frames the old entry is gone, leaving the new zombie and the cloned
		// add entry, and the scrollbar is at 1, the end.
		Click(content.Find("AddZombieUI/AddZombieButton"));
		Assert.Equal(new[] { "AddZombieUI", "NewZombieUI(Clone)", "AddZombieUI(Clone)" }, content.Cast<Transform>().Select(t => t.name).ToArray());
		Assert.Equal(0, row.Find("ScrollbarNewZombieUI").GetComponent<Scrollbar>().value);
		Engine.RunFrames(3, 0.05f);
		Assert.Equal(1, row.Find("ScrollbarNewZombieUI").GetComponent<Scrollbar>().value);
		Assert.Equal(new[] { "NewZombieUI(Clone)", "AddZombieUI(Clone)" }, content.Cast<Transform>().Select(t => t.name).ToArray());
		Click(content.Find("AddZombieUI(Clone)/AddZombieButton"));
		Engine.RunFrames(3, 0.05f);
		Assert.Equal(3, content.childCount);
		// With two zombies the content widens by 175 each, to 100 + 2 × 175 = 450. The wave's
		// NameZombies and ChanceZombies must hold the same Text objects as the rows, in order,
		// while the second wave stays empty.
		Assert.Equal(100 + 2 * 175, ((RectTransform)content).sizeDelta.x);
		for (int i = 0; i < 2; i++)
		{
			Assert.Same(content.GetChild(i).Find("NameZombieInputField/Text").GetComponent<Text>(), wave.NameZombies[i]);
			Assert.Same(content.GetChild(i).Find("PercentInputField/Text").GetComponent<Text>(), wave.ChanceZombies[i]);
		}
		Assert.Equal(2, wave.NameZombies.Count);
		Assert.Empty(panel.GetChild(1).GetComponent<WaveResources>().NameZombies);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void DiskToolsKeepAnObjectUnderThePersistentFolderAndReadResourceTexts()
	{
		Environment.SetEnvironmentVariable("DATA_PATH", DataPath);
		Directory.CreateDirectory(Path.Combine(DataPath, "Resources", "XML"));
		File.WriteAllText(Path.Combine(DataPath, "Resources", "XML", "intro.json"), "{\"line\":\"RUN DAN\"}");
		StartToMenu();
		DiskTools.Init();
		// A list is saved as JSON under DATA_PATH and loaded back with the same price.
		DiskTools.SaveFile(new List<PurchaseData> { new PurchaseData { itemName = "GOLD 100", price = 0.99f } }, "purchases.json");
		Assert.Contains("\"itemName\":\"GOLD 100\"", Saved("purchases.json"));
		Assert.Equal(0.99f, DiskTools.LoadFile<List<PurchaseData>>("purchases.json").Single().price);
		Assert.Equal("{\"line\":\"RUN DAN\"}", DiskTools.LoadTextFileFromResources("intro"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void MissingFilesLoadAsNothingAndAMissingTextIsLogged()
	{
		Environment.SetEnvironmentVariable("DATA_PATH", DataPath);
		// A missing save file loads as null. A missing resource text returns an empty string and
		// writes its error to standard error, which is captured here and then restored.
		Assert.Null(DiskTools.LoadFile<List<PurchaseData>>("none.json"));
		TextWriter err = Console.Error;
		var log = new StringWriter();
		Console.SetError(log);
		try { Assert.Equal("", DiskTools.LoadTextFileFromResources("outro")); }
		finally { Console.SetError(err); }
		Assert.Contains("Error: Dialogue not found: outro", log.ToString());
	}

	[Fact]
	public void ExpansionFileCountsAsLoadedWithoutAnObb()
	{
		StartToMenu();
		// With no OBB, isLoaded stays false until StartDownloadObb is called, and that call sets
		// it at once.
		Assert.False(ObbFileLoaderSystem.isLoaded);
		ObbFileLoaderSystem.Instance.StartDownloadObb();
		Assert.True(ObbFileLoaderSystem.isLoaded);
	}
}
