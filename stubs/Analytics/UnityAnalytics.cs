// Stands in for the cloud analytics service (UnityEngine.Cloud.Analytics).
namespace UnityEngine.Cloud.Analytics
{
	/// <summary>
	/// Nothing is sent anywhere: starting does nothing.
	/// </summary>
	public static class UnityAnalytics
	{
		public static void StartSDK(string projectId)
		{
		}
	}
}
