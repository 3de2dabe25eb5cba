// The host's part: the game's scenes in build order, and how each one's objects are built when the code loads it.
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Engine.SceneNames.Clear();
		// Scene 3 is the tutorial (Clicker loads it by index); the code names it "Level3" (GameScreen, "Level" + menu number).
		Engine.SceneNames.AddRange(new[] { "Menu", "Level1", "Level2", "Level3", "Level4" });
		Engine.SceneBuilder = (index, name) =>
		{
			if (index == 0) MenuScene.Build();
			else if (index <= 4) LevelScene.Build(index, name);
			if (index == 3) TutorialScene.Build();
		};
	}

	/// Starts the game: loads the first scene, as the player does by opening the app.
	public static void Start()
	{
		Register();
		Engine.LoadFirstScene();
	}
}
