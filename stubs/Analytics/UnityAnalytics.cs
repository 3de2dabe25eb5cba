// Stands in for the cloud analytics service (UnityEngine.Cloud.Analytics).
namespace UnityEngine.Cloud.Analytics
{
	/// <summary>
	/// Nothing is sent anywhere: starting only keeps the project id.
	/// </summary>
	public static class UnityAnalytics
	{
		public static string ProjectId;

		public static void StartSDK(string projectId)
		{
			ProjectId = projectId;
		}
	}
}
