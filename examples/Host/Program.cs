// The host's part: starts the game as Unity would (the first scene's objects, then frames), runs the frame loop
// until the main menu shows, prints what the active screen's texts say, and quits the way a player quits.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static int Main(string[] args)
	{
		Scenes.Start();
		bool shown = Engine.RunUntil(MenuShown, 3000, 1f / 30f);
		if (!shown)
		{
			Console.Error.WriteLine("The main menu did not show.");
			return 1;
		}
		Console.WriteLine("Screen: " + UIStateManager.Instance.CurrentState);
		foreach (string line in ScreenTexts()) Console.WriteLine(line);
		// "play N [seconds] [idle]": starts level N from the level choice and plays it with the fire button held, or never
		// pressed with "idle" (the zombies reach the human and his death ends the game) (LevelScene.Play).
		if (args.Length > 1 && args[0] == "play") LevelScene.Play(int.Parse(args[1]), args.Length > 2 ? float.Parse(args[2]) : 60, args.Contains("idle"));
		// "tutorial": the level choice's Tutorial button, every step with Next, then Continue (TutorialScene.Play).
		if (args.Length > 0 && args[0] == "tutorial") TutorialScene.Play();
		Application.Quit();
		return Engine.Exceptions.Count == 0 ? 0 : 2;
	}

	/// Whether the splash is gone and the main menu shows.
	public static bool MenuShown()
	{
		return Application.loadedLevel == 0 && UIResources.Instance != null && UIResources.Instance.canvas.gameObject.activeSelf && !UIResources.Instance.SplashScreen.activeSelf
			&& UIStateManager.Instance != null && UIStateManager.Instance.CurrentState == UIStateManager.UIState.MainMenu;
	}

	/// The texts of the active screens: "Screen/Object: text".
	public static string[] ScreenTexts()
	{
		GameObject screens = GameObject.FindGameObjectWithTag("UIScreens");
		return screens.GetComponentsInChildren<Text>().Where(t => t.enabled && !string.IsNullOrEmpty(t.text))
			.Select(t => Path(t.transform, screens.transform) + ": " + t.text).ToArray();
	}

	static string Path(Transform t, Transform root)
	{
		string path = t.name;
		for (Transform p = t.parent; p != null && p != root; p = p.parent) path = p.name + "/" + path;
		return path;
	}
}
