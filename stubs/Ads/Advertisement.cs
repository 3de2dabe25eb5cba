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
	/// test sets another). While a test sets HoldForTests, a shown ad stays on screen until the
	/// test calls EndShowForTests.
	/// </summary>
	public static class Advertisement
	{
		public static ShowResult NextResult = ShowResult.Finished;
		public static bool HoldForTests;
		static ShowOptions showing;

		public static bool isShowing
		{
			get { return showing != null; }
		}

		public static void EndShowForTests()
		{
			ShowOptions options = showing;
			showing = null;
			if (options != null && options.resultCallback != null)
				options.resultCallback(NextResult);
		}

		public static bool isSupported
		{
			get { return true; }
		}

		public static void Initialize(string gameId, bool testMode = false)
		{
		}

		public static bool IsReady(string placementId = null)
		{
			return true;
		}

		public static void Show(string placementId = null, ShowOptions options = null)
		{
			if (HoldForTests)
			{
				showing = options ?? new ShowOptions();
				return;
			}
			if (options != null && options.resultCallback != null)
				options.resultCallback(NextResult);
		}
	}
}
