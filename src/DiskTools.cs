/*
 * Builds save file paths under Unity's persistentDataPath and reads text assets bundled under
 * Resources/XML. LoadFile and SaveFile add the directory to the file name and pass the full path
 * to SaveAndLoadData.
 */
using UnityEngine;
using System;
using System.IO;

public class DiskTools
{
	public static void Init()
	{
		if (!Directory.Exists(GeneratedContentDirectory))
		{
			Directory.CreateDirectory(GeneratedContentDirectory);
		}
	}
	
	public static string AppDataPath
	{
		get
		{
			// The trailing slash lets GetFileSystemPath join names by plain concatenation.
			return Application.persistentDataPath + "/";
		}
	}
	
	public static string GeneratedContentDirectory
	{
		get{ return AppDataPath; }
	}
	
	public static string LoadTextFileFromResources (string fileName)
	{
		// Returns string.Empty after logging an error when no TextAsset exists at that path.
		TextAsset textAsset  = (TextAsset)Resources.Load("XML/" + fileName);
		
		if (textAsset == null)
		{
			Debug.LogError("Dialogue not found: " + fileName);
			return string.Empty;
		}
		
		return textAsset.text;
	}
	public static T LoadFile<T>(string fileName)
	{    
		return SaveAndLoadData.Load<T>(GetFileSystemPath(fileName));
	}
	
	public static void SaveFile(System.Object obj, string fileName)
	{	
		SaveAndLoadData.Save(obj, GetFileSystemPath(fileName));
	}
	
	private const string WindowsPersistentDataPath = "D:/JellyStory/";
	
	private static string GetFileSystemPath(string fileName)
	{
		return GeneratedContentDirectory + fileName;
	}
}
