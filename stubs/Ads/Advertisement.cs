// Stands in for the rewarded video ads service (UnityEngine.Advertisements).
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	/// <summary>
	/// Ads are supported and ready; showing one ends at once with NextResult (Finished unless a
	/// test sets another).
	/// </summary>
	public static class Advertisement
	{
		public static ShowResult NextResult = ShowResult.Finished;
		public static string GameId;

		public static bool isSupported
		{
			get { return true; }
		}

		public static void Initialize(string gameId, bool testMode = false)
		{
			GameId = gameId;
		}

		public static bool IsReady(string placementId = null)
		{
			return true;
		}

		public static void Show(string placementId = null, ShowOptions options = null)
		{
			if (options != null && options.resultCallback != null)
				options.resultCallback(NextResult);
		}
	}
}
