using UnityEngine;
using System.Collections;


[ExecuteInEditMode]
public class ObbFileLoaderSystem : MonoBehaviour
{
	#region Instance

	/// <summary>
	/// Set in Awake to the most recent instance; because of ExecuteInEditMode this also happens in
	/// the editor.
	/// </summary>
	public static ObbFileLoaderSystem Instance { get; private set; }

	public static bool isLoaded = false;

	#endregion

	#region Unity

	private void Awake ()
	{
		Instance = this;
	}

	#endregion

	#region Fields
	private string _expPath;
	
	private bool _downloadStarted;
	private bool _useObb;


	#endregion

	#region Methods

	public void StartDownloadObb ()
	{
		if(!_useObb)
		{
			isLoaded = true;
			return;
		}

		if(!GooglePlayDownloader.RunningOnAndroid () || isLoaded)
		{
			isLoaded = true;
			return;
		}

		_expPath = GooglePlayDownloader.GetExpansionFilePath ();
		// With no storage path, isLoaded stays false and nothing is retried.
		if (_expPath == null)
		{
			Debug.Log ("External storage is not available!");
		}
		else
		{
			string mainPath = GooglePlayDownloader.GetMainOBBPath (_expPath);
			string patchPath = GooglePlayDownloader.GetPatchOBBPath (_expPath);
			
			// A download is requested only when the main or patch file is missing; the main file is
			// loaded either way.
			if (mainPath == null || patchPath == null)
			{
				GooglePlayDownloader.FetchOBB ();
			}
			StartCoroutine (LoadData ());
		}
		
	}


	private IEnumerator LoadData ()
	{
		string mainPath;
		
		do
		{
			yield return new WaitForSeconds (0.5f);
			
			mainPath = GooglePlayDownloader.GetMainOBBPath (_expPath);
			
		}
		while (mainPath == null);
		
		// _downloadStarted stops a second LoadData run from opening the file again.
		if (!_downloadStarted)
		{
			_downloadStarted = true;
			
			//call www fromOBB using recommended utiliy method
			string uri =  "file://" + mainPath;
			WWW www = WWW.LoadFromCacheOrDownload(uri, 0);
			yield return www;
			
			if (www.error != null)
			{
				Debug.Log ("Error " + www.error);
			}
			else
			{
				isLoaded = true;
			}
		}
	}

	#endregion
}
