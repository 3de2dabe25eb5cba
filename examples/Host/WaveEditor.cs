// The host's part: a level's wave editor, as the scene file lays it out. UIGameResources holds its four prefabs
// (a wave row, a zombie entry, the add-wave and add-zombie buttons) and its panel, where the first add-wave button waits.
using UnityEngine;
using UnityEngine.UI;

public static class WaveEditor
{
	/// Builds the prefabs on res and the editor's panel (ZombieWaveCreator/WavePanelUI with the button for wave 1) under parent.
	public static void Build(UIGameResources res, Transform parent)
	{
		res.NewZombieUI = Engine.BuildAsset(ZombieEntry);
		res.AddZombieUI = Engine.BuildAsset(() => AddZombie(null));
		res.NewWaveUI = Engine.BuildAsset(WaveRow);
		res.AddWaveUI = Engine.BuildAsset(() => AddWave(null).gameObject);
		res.ZombieWaveCreator = GameObject.CreateUI("ZombieWaveCreator", parent);
		res.WavePanelUI = GameObject.CreateUI("WavePanelUI", res.ZombieWaveCreator.transform);
		AddWave(res.WavePanelUI.transform).numWave = 1;
	}

	/// The add-wave button: it replaces itself by a wave row and the next button.
	static AddNewWave AddWave(Transform parent)
	{
		Button button = Builder.Widget<Button>("AddWaveUI", parent);
		return button.gameObject.AddComponent<AddNewWave>();
	}

	/// A wave row: its number, the zombie entries scrolling sideways with the add-zombie button last, the scrollbar.
	static GameObject WaveRow()
	{
		GameObject row = GameObject.CreateUI("NewWaveUI");
		var wave = row.AddComponent<WaveResources>();
		wave.numWave = Builder.Widget<Text>("NumberWave", row.transform);
		Builder.Wire(wave);
		GameObject content = Builder.Path(row.transform, "ScrollNewZombieUI/Content");
		var scroll = content.transform.parent.gameObject.AddComponent<ScrollRect>();
		scroll.content = (RectTransform)content.transform;
		scroll.horizontalScrollbar = Builder.Widget<Scrollbar>("ScrollbarNewZombieUI", row.transform);
		AddZombie(content.transform);
		return row;
	}

	/// The add-zombie button in its wrapper; the wrapper goes when the button has been used.
	static GameObject AddZombie(Transform parent)
	{
		GameObject wrapper = GameObject.CreateUI("AddZombieUI", parent);
		Builder.Widget<Button>("AddZombieButton", wrapper.transform).gameObject.AddComponent<AddNewZombie>();
		return wrapper;
	}

	/// A zombie entry: the zombie's name and its percentage in the wave, typed into two fields.
	static GameObject ZombieEntry()
	{
		GameObject entry = GameObject.CreateUI("NewZombieUI");
		foreach (string field in new[] { "NameZombieInputField", "PercentInputField" })
		{
			var input = Builder.Widget<InputField>(field, entry.transform);
			input.textComponent = Builder.Widget<Text>("Text", input.transform);
		}
		return entry;
	}
}
