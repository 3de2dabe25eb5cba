using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// A fresh world for each test: an empty scene, a new persistentDataPath, time and input at zero,
/// and the statistics server stand-in on 127.0.0.1 with the game's settings pointing at it.
public abstract class World : IDisposable
{
	protected readonly string DataPath;
	protected readonly string ServerLog;
	static HttpListener server;
	static int port;

	protected World()
	{
		DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(DataPath);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
		ServerLog = Path.Combine(DataPath, "server.log");
		if (server == null)
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			server = ActivityServer.Start(port, ServerLog);
		}
		else ActivityServer.LogTo(ServerLog);
		ActivityServer.ClockOffset = TimeSpan.Zero;
		Online(true);
		Engine.Reset();
		Engine.SceneBuilder = null;
		ResetStatics();
	}

	/// A new process in Unity: the static fields of the game's classes and the kits' stand-ins as their initializers leave them.
	static void ResetStatics()
	{
		var types = typeof(PlayerDataManager).Assembly.GetTypes().Concat(typeof(vp_Weapon).Assembly.GetTypes()
			.Where(t => t.Namespace == null || t.Namespace == "GameSDK" || t.Namespace == "UnityEngine.Advertisements"));
		foreach (Type t in types.Where(t => !t.IsGenericTypeDefinition && !t.IsEnum && !t.IsInterface))
		{
			if (t.Name.Contains("<")) continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (t.TypeInitializer != null) t.TypeInitializer.Invoke(null, null);
		}
	}

	/// Points the connectivity probe and the SOAP proxy at the server stand-in, or at a closed port (offline).
	protected static void Online(bool online)
	{
		string root = "http://127.0.0.1:" + (online ? port : 1) + "/";
		Environment.SetEnvironmentVariable("CONNECTIVITY_PROBE_URL", root);
		Environment.SetEnvironmentVariable("ACTIVITY_SERVICE_URL", root + "ActivityWebService.asmx");
	}

	public virtual void Dispose()
	{
		Engine.Reset();
		try { Directory.Delete(DataPath, true); } catch (IOException) { }
	}

	/// Starts the game the way the host does and runs frames until the main menu shows.
	protected static void StartToMenu()
	{
		Scenes.Start();
		Assert.True(Engine.RunUntil(Program.MenuShown, 3000), "the main menu did not show");
	}

	/// Quits the way a player quits, then ends the process's state (the saved files stay).
	protected static void Quit()
	{
		Application.Quit();
		Engine.Reset();
		ResetStatics();
	}

	/// What the statistics server recorded, one line each.
	protected string[] Recorded()
	{
		return File.Exists(ServerLog) ? File.ReadAllLines(ServerLog) : new string[0];
	}

	protected string Saved(string file) { return File.ReadAllText(Path.Combine(DataPath, file)); }

	protected static Text NewText(string name, Transform parent = null)
	{
		return GameObject.CreateUI(name, parent).AddComponent<Text>();
	}
}
