using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// A fresh world for each test: an empty scene, a new persistentDataPath, time and input at zero.
public abstract class World : IDisposable
{
	protected readonly string DataPath;

	protected World()
	{
		DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(DataPath);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
		Engine.Reset();
	}

	public virtual void Dispose()
	{
		Engine.Reset();
		try { Directory.Delete(DataPath, true); } catch (IOException) { }
	}

	protected static Text NewText(string name, Transform parent = null)
	{
		return GameObject.CreateUI(name, parent).AddComponent<Text>();
	}
}
