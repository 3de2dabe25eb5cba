// Stands in for the Android expansion-file (OBB) downloader plugin.
using System.IO;
using UnityEngine;

/// <summary>
/// This machine is not an Android device: there is no external storage to hold expansion files,
/// so GetExpansionFilePath gives null and FetchOBB has no store to fetch from. The OBB paths are
/// looked for as main.*.obb and patch.*.obb in the folder given.
/// </summary>
public static class GooglePlayDownloader
{
	public static bool RunningOnAndroid()
	{
		return false;
	}

	public static string GetExpansionFilePath()
	{
		return null;
	}

	public static string GetMainOBBPath(string expansionFilePath)
	{
		return FindObb(expansionFilePath, "main.");
	}

	public static string GetPatchOBBPath(string expansionFilePath)
	{
		return FindObb(expansionFilePath, "patch.");
	}

	public static void FetchOBB()
	{
		Debug.Log("No expansion file store on this machine");
	}

	static string FindObb(string folder, string prefix)
	{
		if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
			return null;
		foreach (string file in Directory.GetFiles(folder, prefix + "*.obb"))
			return file;
		return null;
	}
}
