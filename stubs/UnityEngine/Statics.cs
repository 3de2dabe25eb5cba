// Stand-in for the Unity engine's static services (UnityEngine): Time, Input, PlayerPrefs (kept in a file), Application,
// Screen, SystemInfo, QualitySettings, Cursor, Debug, Resources, scene loading, AsyncOperation, WWW, attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime, unscaledDeltaTime, time, unscaledTime, timeSinceLevelLoad;
		public static float timeScale = 1f;
		public static int frameCount;
		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			unscaledTime += dt;
			timeSinceLevelLoad += deltaTime;
		}
		internal static void Reset()
		{
			deltaTime = unscaledDeltaTime = time = unscaledTime = timeSinceLevelLoad = 0;
			timeScale = 1f;
			frameCount = 0;
		}
	}

	public enum KeyCode
	{
		Escape = 27, E = 101, K = 107, M = 109, N = 110, Q = 113,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public enum TouchPhase { Began, Moved, Ended = 3, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	/// Input as the host or a test sets it: keys and buttons are pressed for one frame or held, touches are listed.
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly HashSet<string> buttonsDown = new HashSet<string>();
		static int pressFrame;
		public static Vector3 mousePosition;
		public static bool multiTouchEnabled = true;
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }

		/// Not in Unity: presses a key (or mouse button as KeyCode.Mouse0..2) down for the next frame.
		public static void PressKey(KeyCode key) { Sync(); down.Add(key); held.Add(key); }
		/// Not in Unity: releases a held key; GetKeyUp answers true in the next frame.
		public static void ReleaseKey(KeyCode key) { Sync(); held.Remove(key); up.Add(key); }

		// Presses last for the frame that follows the press.
		static void Sync()
		{
			if (pressFrame == Time.frameCount) return;
			pressFrame = Time.frameCount;
			down.Clear(); up.Clear(); buttonsDown.Clear();
		}
		static bool Fresh() { return Time.frameCount <= pressFrame + 1; }

		public static bool GetKeyDown(KeyCode key) { return Fresh() && down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return Fresh() && up.Contains(key); }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetButtonDown(string name) { return Fresh() && buttonsDown.Contains(name); }
		internal static void Reset()
		{
			held.Clear(); down.Clear(); up.Clear(); buttonsDown.Clear();
			touches = new Touch[0];
			mousePosition = Vector3.zero;
		}
	}

	/// Kept in a file, PlayerPrefs.txt under persistentDataPath, one "type key=value" line each.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
		static Dictionary<string, object> Values { get { if (values == null) Reload(); return values; } }

		internal static void Reload()
		{
			values = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				int sp = line.IndexOf(' '), eq = line.IndexOf('=');
				if (sp < 0 || eq < sp) continue;
				string type = line.Substring(0, sp), key = Uri.UnescapeDataString(line.Substring(sp + 1, eq - sp - 1)), v = Uri.UnescapeDataString(line.Substring(eq + 1));
				if (type == "i") values[key] = int.Parse(v);
				else if (type == "f") values[key] = float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
				else values[key] = v;
			}
		}
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Values.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + " " + Uri.EscapeDataString(p.Key) + "="
				+ Uri.EscapeDataString(Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture))).ToArray());
		}
		/// <summary>
		/// Unlike Unity, which keeps changes in memory until Save or quit, every Set here rewrites
		/// the whole file at once.
		/// </summary>
		static void Set(string key, object v) { Values[key] = v; Save(); }
		static T Get<T>(string key, T def) { object v; return Values.TryGetValue(key, out v) && v is T ? (T)v : def; }
		public static void SetInt(string key, int v) { Set(key, v); }
		public static void SetFloat(string key, float v) { Set(key, v); }
		public static void SetString(string key, string v) { Set(key, v); }
		public static int GetInt(string key, int def = 0) { return Get(key, def); }
		public static float GetFloat(string key, float def = 0) { return Get(key, def); }
		public static string GetString(string key, string def = "") { return Get(key, def); }
	}

	public enum RuntimePlatform { IPhonePlayer = 8, LinuxPlayer = 13 }

	public static class Application
	{
		public static int loadedLevel;
		public static string loadedLevelName = "";
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string bundleIdentifier = "com.game.shooter";
		/// Not in Unity: set by Quit, so the host knows the player asked to quit.
		public static bool quitRequested;

		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".zombie-shooter");
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static string dataPath { get { return Environment.GetEnvironmentVariable("DATA_PATH") ?? AppDomain.CurrentDomain.BaseDirectory; } }
		public static AsyncOperation LoadLevelAsync(int index) { return new AsyncOperation(index); }
		public static AsyncOperation LoadLevelAsync(string name) { return new AsyncOperation(Engine.LevelIndex(name)); }
		public static void Quit() { quitRequested = true; Engine.Quit(); }
		/// <summary>
		/// Empty body: Unity hands the URL to the system browser, while here nothing happens.
		/// </summary>
		public static void OpenURL(string url) { }
		internal static void Reset() { quitRequested = false; loadedLevel = 0; loadedLevelName = ""; }
	}

	/// A level loading over a few frames; at 0.9 it waits for allowSceneActivation.
	public class AsyncOperation : YieldInstruction
	{
		internal static readonly List<AsyncOperation> all = new List<AsyncOperation>();
		readonly int level;
		public float progress;
		public bool isDone;
		public bool allowSceneActivation = true;
		internal AsyncOperation(int level) { this.level = level; all.Add(this); }
		internal static void StepAll()
		{
			foreach (AsyncOperation op in all.ToArray())
			{
				if (op.progress < 0.9f) { op.progress = Math.Min(0.9f, op.progress + 0.3f); continue; }
				if (!op.allowSceneActivation) continue;
				all.Remove(op);
				Engine.RequestLoad(op.level);
				op.progress = 1f;
				op.isDone = true;
			}
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed values: Unity reports the real screen or window size, while these stay 1280 by 720
		/// unless code assigns them.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	public enum DeviceType { Desktop = 3 }
	public enum GraphicsDeviceType { Null = 4 }

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier = Environment.MachineName + "-" + Environment.UserName;
		public static string deviceModel = "PC";
		public static DeviceType deviceType = DeviceType.Desktop;
		public static string graphicsDeviceName = "Null Device";
		public static GraphicsDeviceType graphicsDeviceType = GraphicsDeviceType.Null;
		public static string graphicsDeviceVendor = "none";
		public static string graphicsDeviceVersion = "NULL 1.0";
		public static int graphicsMemorySize = 512;
		public static string operatingSystem = Environment.OSVersion.ToString();
		public static int processorCount = Environment.ProcessorCount;
		public static string processorType = Environment.Is64BitProcess ? "x86_64" : "x86";
		public static int systemMemorySize = 4096;
	}

	public static class QualitySettings
	{
		static int level = 3;
		public static string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = Mathf.Clamp(index, 0, names.Length - 1); }
	}

	public enum CursorLockMode { None }
	public static class Cursor
	{
		public static bool visible = true;
		public static CursorLockMode lockState;
	}

	public static class Debug
	{
		/// Not in Unity: whether Log writes to the console (the setting UNITY_LOG=1); errors always do.
		public static bool logToConsole = Environment.GetEnvironmentVariable("UNITY_LOG") == "1";
		public static void Log(object message) { if (logToConsole) Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Console.Error.WriteLine("Exception: " + e); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	/// Resources: objects the host registers under a path, else text files under dataPath/Resources.
	public static class Resources
	{
		public static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			Object o;
			if (registered.TryGetValue(path, out o) && type.IsInstanceOfType(o)) return o;
			string full = Path.Combine(Application.dataPath, "Resources", path.Replace('/', Path.DirectorySeparatorChar));
			string dir = Path.GetDirectoryName(full);
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
			// Only text assets come from files here, under any extension; Unity's Resources can
			// load any asset type.
			if (file != null && type.IsAssignableFrom(typeof(TextAsset))) return new TextAsset { text = File.ReadAllText(file), name = Path.GetFileNameWithoutExtension(file) };
			return null;
		}
		/// <summary>
		/// Returns null, unlike Unity, which returns an AsyncOperation that callers may yield on.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return null; }
	}

	/// The real HTTP request, made when the WWW is created (on a phone offline it ends with an error).
	public class WWW : IDisposable
	{
		public readonly string url;
		public string error;
		public byte[] bytes = new byte[0];
		public bool isDone;
		public float progress;
		public WWW(string url) : this(url, null) { }
		/// <summary>
		/// Unlike Unity's WWW, the request runs to the end inside the constructor and blocks the
		/// caller, so isDone is already true when it returns.
		/// </summary>
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			try
			{
				var req = (HttpWebRequest)WebRequest.Create(url);
				req.Timeout = 5000;
				if (form != null) { req.Method = "POST"; using (Stream s = req.GetRequestStream()) s.Write(form.data, 0, form.data.Length); }
				using (var resp = (HttpWebResponse)req.GetResponse())
				using (var ms = new MemoryStream())
				{
					resp.GetResponseStream().CopyTo(ms);
					bytes = ms.ToArray();
				}
			}
			catch (Exception e) { error = e.Message; }
			isDone = true;
			progress = 1;
		}
		/// <summary>
		/// Ignores the version and keeps no cache, unlike Unity, which serves a cached copy for the
		/// same version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public void Dispose() { }
	}

	public class WWWForm
	{
		readonly List<string> fields = new List<string>();
		/// <summary>
		/// With no AddField here, fields stays empty, so the posted body is always empty, unlike
		/// Unity's WWWForm.
		/// </summary>
		public byte[] data { get { return System.Text.Encoding.UTF8.GetBytes(string.Join("&", fields.ToArray())); } }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float h) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
	}
}
